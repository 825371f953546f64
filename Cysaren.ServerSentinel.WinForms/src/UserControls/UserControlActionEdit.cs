using Cysaren.ServerSentinel.Core.Actions;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
	/// <summary>
	/// User control to edit the configurable data in an <see cref="Jam.ServerSentinel.Core.Actions.Action"/> object.
	/// </summary>
	public class UserControlActionEdit: UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PropertyGrid propertyGrid1;

		/// <summary>
		/// Property to set the <see cref="Action"/> object to edit in this control.
		/// </summary>
		public Action SelectedAction
		{
			get
			{
				return (Action) propertyGrid1.SelectedObject;
			}
			set
			{
				propertyGrid1.SelectedObject = value;
			}
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public UserControlActionEdit()
		{
			// This method required by the Windows Form Designer.
			InitializeComponent();
			propertyGrid1.PropertyValueChanged += OnPropertyGridPropertyValueChanged;
		}

		private void OnPropertyGridPropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			if (null == SelectedAction) return;
			SelectedAction.CheckForValidSettings();
		}

		/// <summary>
		/// The clean up code.
		/// </summary>
		/// <param name="disposing">Allows the base class to dispose of managed resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method is required by the Windows Form Designer.
		/// Do not modify its contents with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlActionEdit));
			propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.SuspendLayout();
			resources.ApplyResources(propertyGrid1, "propertyGrid1");
			propertyGrid1.Name = "propertyGrid1";
			propertyGrid1.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
			propertyGrid1.ToolbarVisible = false;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(propertyGrid1);
			this.Name = "UserControlActionEdit";
			this.ResumeLayout(false);
		}
	}
}
