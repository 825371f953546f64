using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.GUI.controls.Condition
{
    partial class DateTimeInput
    {
        private IContainer components;
        private Cysaren.Forms.EnumComboBox enumComboBoxTime;
        private NumericUpDown numericUpDownValue;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DateTimeInput));

            this.numericUpDownValue = new NumericUpDown();
            this.enumComboBoxTime = new Cysaren.Forms.EnumComboBox();
            ((ISupportInitialize)(this.numericUpDownValue)).BeginInit();
            this.SuspendLayout();
            // numericUpDownValue
            resources.ApplyResources(this.numericUpDownValue, "numericUpDownValue");
            this.numericUpDownValue.Name = "numericUpDownValue";
            this.numericUpDownValue.Leave += new EventHandler(OnNumericUpDownValueLeave);
            // enumComboBoxTime
            resources.ApplyResources(this.enumComboBoxTime, "enumComboBoxTime");
            this.enumComboBoxTime.DropDownStyle = ComboBoxStyle.DropDownList;
            this.enumComboBoxTime.DropDownWidthAutoAdjust = false;
            this.enumComboBoxTime.EnumType = typeof(Cysaren.DataModel.TimeSpanUnit);
            this.enumComboBoxTime.FormattingEnabled = true;
            this.enumComboBoxTime.Name = "enumComboBoxTime";
            this.enumComboBoxTime.RemoteResource = null;
            this.enumComboBoxTime.SelectedEnumAsText = null;
            // DateTimeInput
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.numericUpDownValue);
            this.Controls.Add(this.enumComboBoxTime);
            this.Name = "DateTimeInput";
            ((ISupportInitialize)(this.numericUpDownValue)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
