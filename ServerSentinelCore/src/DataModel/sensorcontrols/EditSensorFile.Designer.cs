using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.Forms;

namespace Cysaren.DataModel.sensorcontrols
{
    public partial class EditSensorFile
    {
        private System.ComponentModel.IContainer components;
        private ExtendedPanel extendedPanelOptions;
        private System.Windows.Forms.GroupBox groupBoxPath;
        private Shell.PathEdit selectedPath;
        private System.Windows.Forms.CheckBox checkBoxPersistContent;

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorFile));
            var graphicPath = new System.Drawing.Drawing2D.GraphicsPath();
            var regionPath = new System.Drawing.Drawing2D.GraphicsPath();
            extendedPanelOptions = new ExtendedPanel();
            checkBoxPersistContent = new System.Windows.Forms.CheckBox();
            groupBoxPath = new System.Windows.Forms.GroupBox();
            selectedPath = new Shell.PathEdit();
            extendedPanelOptions.SuspendLayout();
            groupBoxPath.SuspendLayout();
            SuspendLayout();
            // 
            // extendedPanelOptions
            // 
            extendedPanelOptions.BorderColor = System.Drawing.Color.Gray;
            extendedPanelOptions.BufferPaintCornerStyle = CornerStyle.Round;
            extendedPanelOptions.CaptionColorOne = System.Drawing.Color.White;
            extendedPanelOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(100 + 100, 200 + 13, 200 + 47);
            extendedPanelOptions.CaptionFont = new System.Drawing.Font(Messages.EditSensorFile_0, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            extendedPanelOptions.CaptionSize = 20;
            resources.ApplyResources(extendedPanelOptions, Messages.EditSensorFile_3);
            extendedPanelOptions.CaptionTextColor = System.Drawing.Color.Black;
            extendedPanelOptions.Controls.Add(checkBoxPersistContent);
            extendedPanelOptions.Controls.Add(groupBoxPath);
            extendedPanelOptions.cornerSquare = 13;
            extendedPanelOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            extendedPanelOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicPath.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            extendedPanelOptions.graphicPath = graphicPath;
            extendedPanelOptions.Name = Messages.EditSensorFile_4;
            extendedPanelOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            regionPath.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            extendedPanelOptions.regionPath = regionPath;
            // 
            // checkBoxPersistContent
            // 
            resources.ApplyResources(checkBoxPersistContent, Messages.EditSensorFile_6);
            checkBoxPersistContent.Name = Messages.EditSensorFile_8;
            checkBoxPersistContent.UseVisualStyleBackColor = true;
            checkBoxPersistContent.CheckedChanged += new System.EventHandler(OnUserChangeThroughUIControl);
            // 
            // groupBoxPath
            // 
            resources.ApplyResources(groupBoxPath, Messages.EditSensorFile_10);
            groupBoxPath.Controls.Add(selectedPath);
            groupBoxPath.Name = Messages.EditSensorFile_mbKEwU;
            groupBoxPath.TabStop = false;
            // 
            // selectedPath
            // 
            resources.ApplyResources(selectedPath, Messages.EditSensorFile_14);
            selectedPath.Button.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject(Messages.EditSensorFile_16)));
            selectedPath.Button.Location = ((System.Drawing.Point)(resources.GetObject(Messages.EditSensorFile_18)));
            selectedPath.Button.Name = Messages.EditSensorFile_20;
            selectedPath.Button.Size = ((System.Drawing.Size)(resources.GetObject(Messages.EditSensorFile_22)));
            selectedPath.Button.TabIndex = (int)resources.GetObject(Messages.EditSensorFile_24);
            selectedPath.Button.Text = resources.GetString(Messages.EditSensorFile_26);
            selectedPath.DefaultExt = null;
            selectedPath.DialogTitle = null;
            selectedPath.FileFilter = null;
            selectedPath.FolderMode = false;
            selectedPath.Name = Messages.EditSensorFile_28;
            selectedPath.Path = Messages.EditSensorFile_30;
            selectedPath.ToolTip = Messages.EditSensorFile_RtaFnsLT;
            selectedPath.Change += new System.EventHandler(OnUserChangeThroughUIControl);
            // 
            // EditSensorFile
            // 
            resources.ApplyResources(this, Messages.EditSensorFile_qcQJxZy);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(extendedPanelOptions);
            Name = Messages.EditSensorFile_Name;
            Controls.SetChildIndex(extendedPanelOptions, 0);
            extendedPanelOptions.ResumeLayout(false);
            groupBoxPath.ResumeLayout(false);
            ResumeLayout(false);

        }
    }
}
