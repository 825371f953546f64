using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.ServerSentinel.OSLibrary.Sensors;

namespace Cysaren.SensorLibrary.SensorControls
{
	public class EditSensorWmiTemperature : EditSensorWmi
	{
		// Section: Designer
		private System.ComponentModel.IContainer components = null;

		public EditSensorWmiTemperature()
		{
			InitializeComponent();

			TextBoxObjectQuery.Enabled = TextBoxManagementPath.Enabled = false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	#region Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(EditSensorWmiTemperature));
			this.SuspendLayout();
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Name = "EditSensorWmiTemperature";
			this.ResumeLayout(false);
		}
	#endregion	// Designer generated code
	}
}
