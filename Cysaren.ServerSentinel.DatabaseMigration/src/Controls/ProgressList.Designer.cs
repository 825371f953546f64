namespace Cysaren.ServerSentinel.DatabaseMigration.Controls
{
	partial class ProgressList
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.objectListView = new BrightIdeasSoftware.ObjectListView();
			this.descriptionColumn = new BrightIdeasSoftware.OLVColumn();
			this.stateColumn = new BrightIdeasSoftware.OLVColumn();
			((System.ComponentModel.ISupportInitialize)(this.objectListView)).BeginInit();
			this.SuspendLayout();
			// 
			// objectListView
			// 
			this.objectListView.AllColumns.Add(this.descriptionColumn);
			this.objectListView.AllColumns.Add(this.stateColumn);
			this.objectListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.objectListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.descriptionColumn,
            this.stateColumn});
			this.objectListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.objectListView.Enabled = false;
			this.objectListView.HasCollapsibleGroups = false;
			this.objectListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.objectListView.HeaderUsesThemes = false;
			this.objectListView.IsSearchOnSortColumn = false;
			this.objectListView.LabelWrap = false;
			this.objectListView.Location = new System.Drawing.Point(0, 0);
			this.objectListView.MultiSelect = false;
			this.objectListView.Name = "objectListView";
			this.objectListView.OwnerDraw = true;
			this.objectListView.ShowGroups = false;
			this.objectListView.ShowHeaderInAllViews = false;
			this.objectListView.ShowImagesOnSubItems = true;
			this.objectListView.Size = new System.Drawing.Size(435, 345);
			this.objectListView.SortGroupItemsByPrimaryColumn = false;
			this.objectListView.TabIndex = 0;
			this.objectListView.UseCompatibleStateImageBehavior = false;
			this.objectListView.UseOverlays = false;
			this.objectListView.View = System.Windows.Forms.View.Details;
			// 
			// descriptionColumn
			// 
			this.descriptionColumn.AspectName = "Description";
			this.descriptionColumn.FillsFreeSpace = true;
			this.descriptionColumn.IsEditable = false;
			this.descriptionColumn.MinimumWidth = 100;
			this.descriptionColumn.Text = "Schritt";
			this.descriptionColumn.Width = 150;
			// 
			// stateColumn
			// 
			this.stateColumn.IsEditable = false;
			this.stateColumn.Text = "Status";
			this.stateColumn.Width = 25;
			// 
			// ProgressList
			// 
			this.Controls.Add(this.objectListView);
			this.Name = "ProgressList";
			this.Size = new System.Drawing.Size(435, 345);
			((System.ComponentModel.ISupportInitialize)(this.objectListView)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private BrightIdeasSoftware.ObjectListView objectListView;
		private BrightIdeasSoftware.OLVColumn descriptionColumn;
		private BrightIdeasSoftware.OLVColumn stateColumn;
	}
}
