/*
 * A user control that finds its hosting OidView through its parent control. It keeps its own
 * minimum and maximum sizes, which default to 100x100 and 1000x1000.
 */
namespace Cysaren.DataModel.Sensors.Snmp.Controls
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class UserControlOidView : UserControl
    {
        #region Fields

        private OidView m_Main;

        private IContainer components;

        private Size m_MaxSize = new Size(1000, 1000);
        private Size m_MinSize = new Size(100, 100);

        #endregion
        #region Constructors

        public UserControlOidView()
        {
            InitializeComponent();
        }

        #endregion
        #region Properties

        /// <summary>
        /// The value is stored in this class's own field and the base property is not called. Reads
        /// return that field, 1000x1000 until it is set.
        /// </summary>
        public override Size MaximumSize
        {
            get { return m_MaxSize; }
            set
            {
                m_MaxSize = new Size(value.Width, value.Height);
            }
        }

        public override Size MinimumSize
        {
            get { return m_MinSize; }
            set
            {
                m_MinSize = new Size(value.Width, value.Height);
            }
        }

        /// <summary>
        /// Resolves the owning dialog when it is first read, if Parent is an OidView. A null result
        /// is not cached, so the lookup runs again on later reads. A found dialog is kept even if
        /// the control is moved to another parent. An explicit assignment replaces it, and
        /// assigning null brings the lookup back.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual OidView Main
        {
            get
            {
                if (m_Main == null)
                {
                    m_Main = Parent as OidView;
                }

                return m_Main;
            }
            set
            {
                m_Main = value;
            }
        }

        #endregion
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlOidView));
            this.SuspendLayout();
            // 
            // resources
            // 
            resources.ApplyResources(this, "$this");
            // 
            // UserControlOidView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UserControlOidView";
            this.ResumeLayout(false);
        }
    }
}
