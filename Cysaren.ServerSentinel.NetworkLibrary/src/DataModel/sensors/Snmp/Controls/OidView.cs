/*
 * A dialog for browsing OIDs, holding a tree-walk panel, a details panel, a status icon and two
 * status labels. The constructor builds the controls, stores the editing form whose SnmpSensor is
 * exposed here, hands itself to both panels and then clears the status area. Building the tree
 * waits for the Shown event. Public status methods let callers set the icon and the message and
 * state labels. FillInfo, UpdateSelectedOid and the select-button properties forward to the
 * panels. Closing cancels any running walk and clears the static background-work flag.
 */
namespace Cysaren.DataModel.Sensors.Snmp.Controls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using log4net;

    using Cysaren.DataModel.TreeCreation;
    using Cysaren.DataModel.Snmp;
    using Cysaren.DataModel.Actions.Snmp.Controls;
    using Cysaren.ExtensionMethods;
    using Cysaren.ServerSentinel.NetworkLibrary.Properties;
    using Cysaren.ServerSentinel.NetworkLibrary.Sensors;

    public class OidView : Form
    {
        #region Fields

        private readonly static ILog logger = LogManager.GetLogger(typeof(OidView));
        /// <summary>
        /// The sensor editor that opened this dialog; it is set once by the constructor and is the
        /// only source of SnmpSensor.
        /// </summary>
        private EditSensorRequest m_SnmpForm;

        private System.ComponentModel.IContainer components;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private UserControlDetails userControlDetails;
        private UserControlTreeWalk userControlTreeWalk;
        private System.Windows.Forms.PictureBox pictureBoxStatus;
        private System.Windows.Forms.Label labelState;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.Label separatorLabel;

        #endregion
        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EditSensorRequest SnmpForm
        {
            get { return m_SnmpForm; }
            set { m_SnmpForm = value; }
        }

        /// <summary>
        /// Reads the sensor through SnmpForm and logs an error first when SnmpForm is null.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SnmpRequestSensor SnmpSensor
        {
            get
            {
                if (SnmpForm == null)
                {
                    logger.Error("SnmpSensor.get: ConfigForm is null");
                }

                return SnmpForm.SnmpSensor;
            }
        }

        #endregion
        #region Methods

        public void FillInfo(string pOid, TreeNodeType pNode)
        {
            userControlDetails.FillInfo(pOid, pNode);
        }

        /// <summary>
        /// Reads the mib db file and fills the treeview
        /// </summary>
        public OidView(EditSensorRequest pConfigForm)
        {
            // InitializeComponent must come first, because the two panels used below are created
            // there.
            InitializeComponent();
            // SnmpForm is stored before LoadMainView, so it is already set if the panels read it
            // during that call.
            SnmpForm = pConfigForm;

            userControlTreeWalk.LoadMainView(this);
            userControlDetails.LoadMainView(this);

            // Clears the designer's default Info image and empties both labels, so the dialog
            // opens with no status showing.
            SetVisibilityPictureBox(DisplayState.None);
            SetMessage(string.Empty, string.Empty, DisplayState.None);
        }

        public void UpdateSelectedOid()
        {
            userControlTreeWalk.UpdateSelectedOid();
        }

        private void OnOidViewShown(object pSender, EventArgs pArgs)
        {
            // The tree is built here instead of in the constructor, so it is only built once the
            // window is on screen.
            userControlTreeWalk.InitTree();
        }

        private void OnOidViewFormClosing(object pSender, FormClosingEventArgs pArgs)
        {
            // The walk is cancelled and the static DoBackgroundWork flag is cleared before the
            // form closes. The cursor is reset to the default and the status area is cleared.
            SensorTreeViewCreator.CancelWalk();
            SnmpUtils.DoBackgroundWork = false;
            this.Cursor = Cursors.Default;

            NoneMessage();
        }

        private void button1_Click_1(object pSender, EventArgs pArgs)
        {
            userControlTreeWalk.InitTree(true);
        }

        /// <summary>
        /// Maps a mode to a status image, each one passed through ResizeImage(24); None removes the
        /// image, and a mode with no branch here, such as Warning, leaves the current image in
        /// place.
        /// </summary>
        public void SetVisibilityPictureBox(DisplayState pMode)
        {
            if (pMode == DisplayState.None)
            {
                pictureBoxStatus.Image = null;
            }
            else if (pMode == DisplayState.Activity)
            {
                pictureBoxStatus.Image = Resources.Activity.ResizeImage(24);
            }
            else if (pMode == DisplayState.Error)
            {
                pictureBoxStatus.Image = Resources.Error.ResizeImage(24);
            }
            else if (pMode == DisplayState.Done)
            {
                pictureBoxStatus.Image = Resources.OK_Small.ResizeImage(24);
            }
            else if (pMode == DisplayState.Info)
            {
                pictureBoxStatus.Image = Resources.Info.ResizeImage(24);
            }
        }

        /// <summary>
        /// Warning and None show both strings as given, and Info shows only the message and blanks
        /// the state. Every other mode puts Resources.State in front of the state text, so Error
        /// with state "x" shows Resources.State followed by "x".
        /// </summary>
        public void SetMessage(string pMessage, string pState, DisplayState pMode)
        {
            if (pMode == DisplayState.Warning)
            {
                labelMessage.Text = pMessage;
                labelState.Text = pState;
            }
            else if (pMode == DisplayState.None)
            {
                labelMessage.Text = pMessage;
                labelState.Text = pState;
            }
            else if (pMode == DisplayState.Info)
            {
                labelMessage.Text = pMessage;
                labelState.Text = string.Empty;
            }
            else
            {
                labelMessage.Text = pMessage;
                labelState.Text = Resources.State + pState;
            }
        }

        /// <summary>
        /// Set Info Message for background working process 
        /// </summary>
        /// <param name="pMessage">string</param>
        public void SetInfoMessage(string pMessage)
        {
            SetMessage(pMessage, string.Empty, DisplayState.Info);
        }
        /// <summary>
        /// Set NoneMessage for background working process and happen picture box invisible
        /// </summary>
        public void NoneMessage()
        {
            SetVisibilityPictureBox(DisplayState.None);
            SetMessage(string.Empty, string.Empty, DisplayState.None);
        }
        /// <summary>
        /// Splits a combined "message;state" text: "Walking;Busy" sets message "Walking" and state
        /// "Busy". Text with no ';' or with more than one is ignored, and the labels keep their old
        /// values.
        /// </summary>
        public void SetMessage(string pMessage, DisplayState pMode)
        {
            string[] split = pMessage.Split(';');

            if (split.Length == 2)
            {
                SetMessage(split[0], split[1], pMode);
            }
        }

        #endregion
        #region Properties

        /// <summary>
        /// Hidden from the designer and the property grid; the value lives on the tree-walk panel,
        /// not on this form.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SelectButtonEnabled
        {
            get { return userControlTreeWalk.SelectButtonEnabled; }
            set { userControlTreeWalk.SelectButtonEnabled = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectButtonText
        {
            get { return userControlTreeWalk.SelectButtonText; }
            set { userControlTreeWalk.SelectButtonText = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// This method is required for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OidView));
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.pictureBoxStatus = new System.Windows.Forms.PictureBox();
            this.labelState = new System.Windows.Forms.Label();
            this.labelMessage = new System.Windows.Forms.Label();
            this.separatorLabel = new System.Windows.Forms.Label();
            this.userControlTreeWalk = new Cysaren.DataModel.Sensors.Snmp.Controls.UserControlTreeWalk();
            this.userControlDetails = new Cysaren.DataModel.Sensors.Snmp.Controls.UserControlDetails();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            // 
            // pictureBoxStatus
            // 
            resources.ApplyResources(this.pictureBoxStatus, "pictureBoxStatus");
            this.pictureBoxStatus.Image = global::Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.Info;
            this.pictureBoxStatus.Name = "pictureBoxStatus";
            this.pictureBoxStatus.TabStop = false;
            // 
            // labelState
            // 
            resources.ApplyResources(this.labelState, "labelState");
            this.labelState.AutoEllipsis = true;
            this.labelState.Name = "labelState";
            // 
            // labelMessage
            // 
            resources.ApplyResources(this.labelMessage, "labelMessage");
            this.labelMessage.AutoEllipsis = true;
            this.labelMessage.Name = "labelMessage";
            // 
            // separatorLabel
            // 
            resources.ApplyResources(this.separatorLabel, "separatorLabel");
            this.separatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.separatorLabel.Name = "separatorLabel";
            // 
            // userControlTreeWalk
            // 
            resources.ApplyResources(this.userControlTreeWalk, "userControlTreeWalk");
            this.userControlTreeWalk.Name = "userControlTreeWalk";
            // 
            // userControlDetails
            // 
            resources.ApplyResources(this.userControlDetails, "userControlDetails");
            this.userControlDetails.Name = "userControlDetails";
            // 
            // OidView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.separatorLabel);
            this.Controls.Add(this.labelState);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.pictureBoxStatus);
            this.Controls.Add(this.userControlTreeWalk);
            this.Controls.Add(this.userControlDetails);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Name = "OidView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnOidViewFormClosing);
            this.Shown += new System.EventHandler(this.OnOidViewShown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatus)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
