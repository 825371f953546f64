/*
 * Lets the user type a new object identifier in a modal dialog and hands it to the owning
 * AssistanceStepActionSnmpOidValue control. ShowForm stores that control, places the dialog beside
 * it and prefills the box. The OK handler then looks the identifier up through
 * SnmpMethods.GetValueByOid, using the control's ActionSnmp. A found entry is copied into a new
 * SnmpSensor_ActionOidSet and added. A missing one is added only after the user confirms. ShowForm
 * must run before OK is pressed, because the OK path reads UserControl.
 */
using System;
using System.Windows.Forms;
using Cysaren.DataModel.Snmp;
using Cysaren.DataModel.Sensors.Snmp;

namespace Cysaren.DataModel.Actions.Snmp.Controls
{
    public class FormCreateNewItem : Form
    {
        /// <summary>
        /// Placed in the input box each time the dialog opens, so the user edits from this prefix.
        /// </summary>
        private const string cPrefix = "1.3.6.1";
        private AssistanceStepActionSnmpOidValue m_UserControl;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonAbort;
        private System.Windows.Forms.TextBox textBoxOid;
        private System.Windows.Forms.Label labelMessage;

        public AssistanceStepActionSnmpOidValue UserControl
        {
            get { return m_UserControl; }
            set { m_UserControl = value; }
        }

        public FormCreateNewItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the target control before ShowDialog, because the handlers read UserControl. The
        /// box always ends up holding only the prefix. The call blocks until a handler calls Close.
        /// </summary>
        public void ShowForm(AssistanceStepActionSnmpOidValue pUserControl)
        {
            UserControl = pUserControl;
            Location = SnmpUtils.CalculatePosition(pUserControl, this);
            if (UserControl != null)
            {//New Item
                textBoxOid.Clear();
            }
            textBoxOid.Text = cPrefix;
            ShowDialog();
        }

        /// <summary>
        /// Returns false, leaving pItem unchanged, when no entry comes back or the entry has an
        /// empty Oid. Otherwise it copies the entry's details into pItem. Oid is not copied, so
        /// pItem keeps the text the user typed.
        /// </summary>
        private bool CheckOid(SnmpSensor_ActionOidSet pItem)
        {
            SnmpSensor_ActionOidSet mibitem = null;
            //get data for entry
            mibitem = Cysaren.DataModel.Snmp.SnmpMethods.GetValueByOid(UserControl.ActionSnmp, pItem.Oid);

            if (mibitem == null)
            {
                return false;
            }
            //item found
            if (string.IsNullOrEmpty(mibitem.Oid))
            {//no oid  
                return false;
            }
            pItem.Value = mibitem.Value;
            pItem.Accessibility = mibitem.Accessibility;
            pItem.Name = mibitem.Name;
            pItem.Description = mibitem.Description;
            pItem.NewValue = mibitem.NewValue;
            pItem.DataType = mibitem.DataType;
            return true;
        }

        /// <summary>
        /// An empty box does nothing and the dialog stays open. An exception from the lookup is
        /// swallowed and leaves resultOid false, so it is treated like a missing identifier.
        /// </summary>
        private void OnButtonOKClick(object pSender, EventArgs pArgs)
        {
            var oid = string.Empty;
            if (!string.IsNullOrEmpty(textBoxOid.Text))
            {
                oid = textBoxOid.Text;
                var newItemAction = new SnmpSensor_ActionOidSet();
                newItemAction.Oid = oid;
                var resultOid = false;
                try
                {
                    resultOid = CheckOid(newItemAction);
                }
                catch
                {
                }
                if (!resultOid)
                {//no Oid was found
                    //Ask to continue


                    string message = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.OIDNotFound1 + Environment.NewLine + Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.OIDNotFound2;

                    var dialogResult = MessageBox.Show(this, message, Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.SensorStatusWARNING, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    // Answering No leaves the dialog open, so the identifier can be edited and OK
                    // pressed again.
                    if (dialogResult == DialogResult.Yes)
                    {
                        // With no entry to copy from, only the access state and identifier are set
                        // before the item is added.
                        newItemAction.Accessibility = OidAccessState.OK;
                        newItemAction.Oid = oid;
                        UserControl.AddNewItem(newItemAction);
                        Close();
                    }
                }
                else
                {
                    UserControl.AddNewItem(newItemAction);
                    Close();
                }
            }
        }

        private void OnButtonAbortClick(object pSender, EventArgs pArgs)
        {
            Close();
        }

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
        /// AcceptButton makes Enter run the OK handler. CancelButton makes Escape press Abort.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCreateNewItem));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonAbort = new System.Windows.Forms.Button();
            this.textBoxOid = new System.Windows.Forms.TextBox();
            this.labelMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = false;
            this.buttonOK.Click += new System.EventHandler(this.OnButtonOKClick);
            // 
            // buttonAbort
            // 
            resources.ApplyResources(this.buttonAbort, "buttonAbort");
            this.buttonAbort.BackColor = System.Drawing.SystemColors.Control;
            this.buttonAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.UseVisualStyleBackColor = false;
            this.buttonAbort.Click += new System.EventHandler(this.OnButtonAbortClick);
            // 
            // textBoxOid
            // 
            resources.ApplyResources(this.textBoxOid, "textBoxOid");
            this.textBoxOid.Name = "textBoxOid";
            // 
            // labelMessage
            // 
            resources.ApplyResources(this.labelMessage, "labelMessage");
            this.labelMessage.Name = "labelMessage";
            // 
            // FormCreateNewItem
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.buttonAbort;
            this.ControlBox = false;
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.textBoxOid);
            this.Controls.Add(this.buttonAbort);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Name = "FormCreateNewItem";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
