/*
 * A sensor editor control for SNMP that adds nothing visible over EditExtendedSensor: its designer
 * code only applies the form's resources and font scaling, and its one method passes the validity
 * flag unchanged to the base class.
 */
namespace Cysaren.DataModel.Sensors.Snmp.Controls
{
    using System.ComponentModel;
    using System.Windows.Forms;

    using Cysaren.DataModel.Editors;

    public class EditSensorSnmp : EditExtendedSensor
    {
        #region Fields

        private IContainer components;

        #endregion
        #region Methods

        /// <summary>
        /// Public entry point that forwards the flag straight to the base implementation; no
        /// SNMP-specific checks are made here.
        /// </summary>
        public void CheckSettingsValid(bool pValid)
        {
            base.CheckSettingsValid(pValid);
        }

        #endregion
        #region Constructors

        public EditSensorSnmp()
        {
            // Applies the "$this" resources between SuspendLayout and ResumeLayout, so the layout
            // runs once with the final settings.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorSnmp));
            this.SuspendLayout();
            // 
            // resources
            // 
            resources.ApplyResources(this, "$this");
            // 
            // EditSensorSnmp
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "EditSensorSnmp";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
