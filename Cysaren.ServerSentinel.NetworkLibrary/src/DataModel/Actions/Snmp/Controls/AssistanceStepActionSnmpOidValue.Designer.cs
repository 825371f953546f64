namespace Cysaren.DataModel.Actions.Snmp.Controls
{
    partial class AssistanceStepActionSnmpOidValue
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepActionSnmpOidValue));
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.labelError = new System.Windows.Forms.Label();
            this.labelMessage = new System.Windows.Forms.Label();
            this.panelOid = new System.Windows.Forms.Panel();
            this.tableLayoutPanelCurOID = new System.Windows.Forms.TableLayoutPanel();
            this.labelName = new System.Windows.Forms.Label();
            this.labelOid = new System.Windows.Forms.Label();
            this.labelCurOid = new System.Windows.Forms.Label();
            this.panelNewValue = new System.Windows.Forms.Panel();
            this.tableLayoutPanelNewValue = new System.Windows.Forms.TableLayoutPanel();
            this.labelNewValue = new System.Windows.Forms.Label();
            this.textBoxNewValue = new System.Windows.Forms.TextBox();
            this.panelCurrentValue = new System.Windows.Forms.Panel();
            this.tableLayoutPanelCurrentValue = new System.Windows.Forms.TableLayoutPanel();
            this.labelCurrentValue = new System.Windows.Forms.Label();
            this.labelCurValue = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonPrev = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.pictureBoxMessage = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanelMain.SuspendLayout();
            this.panelOid.SuspendLayout();
            this.tableLayoutPanelCurOID.SuspendLayout();
            this.panelNewValue.SuspendLayout();
            this.tableLayoutPanelNewValue.SuspendLayout();
            this.panelCurrentValue.SuspendLayout();
            this.tableLayoutPanelCurrentValue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMessage)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            resources.ApplyResources(this.tableLayoutPanelMain, "tableLayoutPanelMain");
            this.tableLayoutPanelMain.Controls.Add(this.labelError, 4, 2);
            this.tableLayoutPanelMain.Controls.Add(this.labelMessage, 1, 2);
            this.tableLayoutPanelMain.Controls.Add(this.panelOid, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.panelNewValue, 4, 1);
            this.tableLayoutPanelMain.Controls.Add(this.panelCurrentValue, 0, 1);
            this.tableLayoutPanelMain.Controls.Add(this.buttonOK, 3, 3);
            this.tableLayoutPanelMain.Controls.Add(this.buttonNext, 8, 3);
            this.tableLayoutPanelMain.Controls.Add(this.buttonRemove, 1, 3);
            this.tableLayoutPanelMain.Controls.Add(this.buttonPrev, 0, 3);
            this.tableLayoutPanelMain.Controls.Add(this.buttonAdd, 5, 3);
            this.tableLayoutPanelMain.Controls.Add(this.pictureBoxMessage, 0, 2);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            // 
            // labelError
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.labelError, 4);
            resources.ApplyResources(this.labelError, "labelError");
            this.labelError.ForeColor = System.Drawing.Color.Black;
            this.labelError.Name = "labelError";
            // 
            // labelMessage
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.labelMessage, 3);
            resources.ApplyResources(this.labelMessage, "labelMessage");
            this.labelMessage.ForeColor = System.Drawing.Color.DarkOrange;
            this.labelMessage.Name = "labelMessage";
            // 
            // panelOid
            // 
            this.panelOid.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panelOid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanelMain.SetColumnSpan(this.panelOid, 8);
            this.panelOid.Controls.Add(this.tableLayoutPanelCurOID);
            resources.ApplyResources(this.panelOid, "panelOid");
            this.panelOid.Name = "panelOid";
            // 
            // tableLayoutPanelCurOID
            // 
            resources.ApplyResources(this.tableLayoutPanelCurOID, "tableLayoutPanelCurOID");
            this.tableLayoutPanelCurOID.Controls.Add(this.labelName, 0, 0);
            this.tableLayoutPanelCurOID.Controls.Add(this.labelOid, 0, 0);
            this.tableLayoutPanelCurOID.Controls.Add(this.labelCurOid, 1, 0);
            this.tableLayoutPanelCurOID.Name = "tableLayoutPanelCurOID";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.BackColor = System.Drawing.Color.White;
            this.labelName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelName.Name = "labelName";
            // 
            // labelOid
            // 
            resources.ApplyResources(this.labelOid, "labelOid");
            this.labelOid.Name = "labelOid";
            // 
            // labelCurOid
            // 
            resources.ApplyResources(this.labelCurOid, "labelCurOid");
            this.labelCurOid.BackColor = System.Drawing.Color.White;
            this.labelCurOid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelCurOid.Name = "labelCurOid";
            // 
            // panelNewValue
            // 
            this.panelNewValue.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panelNewValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanelMain.SetColumnSpan(this.panelNewValue, 4);
            this.panelNewValue.Controls.Add(this.tableLayoutPanelNewValue);
            resources.ApplyResources(this.panelNewValue, "panelNewValue");
            this.panelNewValue.Name = "panelNewValue";
            // 
            // tableLayoutPanelNewValue
            // 
            resources.ApplyResources(this.tableLayoutPanelNewValue, "tableLayoutPanelNewValue");
            this.tableLayoutPanelNewValue.Controls.Add(this.labelNewValue, 0, 0);
            this.tableLayoutPanelNewValue.Controls.Add(this.textBoxNewValue, 0, 1);
            this.tableLayoutPanelNewValue.Name = "tableLayoutPanelNewValue";
            // 
            // labelNewValue
            // 
            resources.ApplyResources(this.labelNewValue, "labelNewValue");
            this.labelNewValue.Name = "labelNewValue";
            // 
            // textBoxNewValue
            // 
            resources.ApplyResources(this.textBoxNewValue, "textBoxNewValue");
            this.textBoxNewValue.Name = "textBoxNewValue";
            this.textBoxNewValue.TextChanged += new System.EventHandler(this.textBoxNewValue_TextChanged);
            // 
            // panelCurrentValue
            // 
            this.panelCurrentValue.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panelCurrentValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanelMain.SetColumnSpan(this.panelCurrentValue, 4);
            this.panelCurrentValue.Controls.Add(this.tableLayoutPanelCurrentValue);
            resources.ApplyResources(this.panelCurrentValue, "panelCurrentValue");
            this.panelCurrentValue.Name = "panelCurrentValue";
            // 
            // tableLayoutPanelCurrentValue
            // 
            resources.ApplyResources(this.tableLayoutPanelCurrentValue, "tableLayoutPanelCurrentValue");
            this.tableLayoutPanelCurrentValue.Controls.Add(this.labelCurrentValue, 0, 0);
            this.tableLayoutPanelCurrentValue.Controls.Add(this.labelCurValue, 0, 1);
            this.tableLayoutPanelCurrentValue.Name = "tableLayoutPanelCurrentValue";
            // 
            // labelCurrentValue
            // 
            this.tableLayoutPanelCurrentValue.SetColumnSpan(this.labelCurrentValue, 3);
            resources.ApplyResources(this.labelCurrentValue, "labelCurrentValue");
            this.labelCurrentValue.Name = "labelCurrentValue";
            // 
            // labelCurValue
            // 
            this.labelCurValue.BackColor = System.Drawing.Color.White;
            this.labelCurValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.labelCurValue, "labelCurValue");
            this.labelCurValue.Name = "labelCurValue";
            // 
            // buttonOK
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.buttonOK, 2);
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Image = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.find;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Text = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.CheckItem;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.OnButtonOKClick);
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.Image = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.ArrrowRight;
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.OnButtonNextClick);
            // 
            // buttonRemove
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.buttonRemove, 2);
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.Image = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.delete;
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.OnButtonRemoveClick);
            // 
            // buttonPrev
            // 
            resources.ApplyResources(this.buttonPrev, "buttonPrev");
            this.buttonPrev.Image = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.ArrrowLeft;
            this.buttonPrev.Name = "buttonPrev";
            this.buttonPrev.UseVisualStyleBackColor = true;
            this.buttonPrev.Click += new System.EventHandler(this.OnButtonPrevClick);
            // 
            // buttonAdd
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.buttonAdd, 2);
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Image = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.add;
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.OnButtonAddClick);
            // 
            // pictureBoxMessage
            // 
            resources.ApplyResources(this.pictureBoxMessage, "pictureBoxMessage");
            this.pictureBoxMessage.Image = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.Error;
            this.pictureBoxMessage.InitialImage = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.Error;
            this.pictureBoxMessage.Name = "pictureBoxMessage";
            this.pictureBoxMessage.TabStop = false;
            // 
            // AssistanceStepActionSnmpOidValue
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "AssistanceStepActionSnmpOidValue";
            this.Load += new System.EventHandler(this.OnAssistanceStepActionSnmpOidValueLoad);
            this.VisibleChanged += new System.EventHandler(this.OnAssistanceStepActionSnmpOidValueVisibleChanged);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.panelOid.ResumeLayout(false);
            this.tableLayoutPanelCurOID.ResumeLayout(false);
            this.panelNewValue.ResumeLayout(false);
            this.tableLayoutPanelNewValue.ResumeLayout(false);
            this.tableLayoutPanelNewValue.PerformLayout();
            this.panelCurrentValue.ResumeLayout(false);
            this.tableLayoutPanelCurrentValue.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMessage)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label labelError;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.Label labelCurrentValue;
        private System.Windows.Forms.PictureBox pictureBoxMessage;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonPrev;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Panel panelNewValue;
        private System.Windows.Forms.TextBox textBoxNewValue;
        private System.Windows.Forms.Label labelNewValue;
        private System.Windows.Forms.Panel panelCurrentValue;
        private System.Windows.Forms.Label labelCurValue;
        private System.Windows.Forms.Label labelCurOid;
        private System.Windows.Forms.Label labelOid;
        private System.Windows.Forms.Panel panelOid;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCurOID;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelNewValue;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCurrentValue;
        private System.Windows.Forms.Label labelName;
    }
}
