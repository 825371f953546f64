using System.Windows.Forms;
using System.Drawing;
using Cysaren.ServerSentinel.GUI.Components;

namespace Cysaren.ServerSentinel.GUI.HelperForms
{
	partial class TypeCreationDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TypeCreationDialog));
			this.buttonCreate = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.instanceFactoryListView = new Cysaren.ServerSentinel.GUI.Components.InstanceFactoryListView(this.components);
			this.sentinelHelpProvider = new DataModel.SentinelHelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.instanceFactoryListView)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonCreate
			// 
			resources.ApplyResources(this.buttonCreate, "buttonCreate");
			this.sentinelHelpProvider.SetHelpNavigator(this.buttonCreate, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("buttonCreate.HelpNavigator"))));
			this.buttonCreate.Image = Properties.Resources.CreateNewAction;
			this.buttonCreate.Name = "buttonCreate";
			this.sentinelHelpProvider.SetShowHelp(this.buttonCreate, ((bool)(resources.GetObject("buttonCreate.ShowHelp"))));
			this.buttonCreate.UseVisualStyleBackColor = true;
			this.buttonCreate.Click += new System.EventHandler(this.OnButtonCreateClick);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.sentinelHelpProvider.SetHelpNavigator(this.buttonCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("buttonCancel.HelpNavigator"))));
			this.buttonCancel.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.close16;
			this.buttonCancel.Name = "buttonCancel";
			this.sentinelHelpProvider.SetShowHelp(this.buttonCancel, ((bool)(resources.GetObject("buttonCancel.ShowHelp"))));
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			resources.ApplyResources(this.imageList1, "imageList1");
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// instanceFactoryListView
			// 
			resources.ApplyResources(this.instanceFactoryListView, "instanceFactoryListView");
			this.instanceFactoryListView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.sentinelHelpProvider.SetHelpNavigator(this.instanceFactoryListView, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("instanceFactoryListView.HelpNavigator"))));
			this.instanceFactoryListView.Name = "instanceFactoryListView";
			this.instanceFactoryListView.ShowHeaderInAllViews = false;
			this.sentinelHelpProvider.SetShowHelp(this.instanceFactoryListView, ((bool)(resources.GetObject("instanceFactoryListView.ShowHelp"))));
			this.instanceFactoryListView.SortGroupItemsByPrimaryColumn = false;
			this.instanceFactoryListView.UseOverlays = false;
			this.instanceFactoryListView.DoubleClick += new System.EventHandler(this.OnListViewDoubleClick);
			this.instanceFactoryListView.SelectedIndexChanged += new System.EventHandler(this.OnListViewSelectedIndexChanged);
			// 
			// sentinelHelpProvider
			// 
			resources.ApplyResources(this.sentinelHelpProvider, "sentinelHelpProvider");
			// 
			// TypeCreationDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AcceptButton = this.buttonCreate;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.instanceFactoryListView);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonCreate);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.sentinelHelpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.sentinelHelpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.KeyPreview = true;
			this.Name = "TypeCreationDialog";
			this.sentinelHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.VisibleChanged += new System.EventHandler(this.OnTypeCreationDialogVisibleChanged);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TypeCreationDialog_KeyDown);
			this.Resize += new System.EventHandler(this.OnTypeCreationDialogResize);
			((System.ComponentModel.ISupportInitialize)(this.instanceFactoryListView)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
		private Button buttonCreate;
		private Button buttonCancel;
		private InstanceFactoryListView instanceFactoryListView;
		private ImageList imageList1;
		private DataModel.SentinelHelpProvider sentinelHelpProvider;
	}
}
