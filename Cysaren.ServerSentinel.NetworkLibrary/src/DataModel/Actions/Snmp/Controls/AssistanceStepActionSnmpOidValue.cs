/*
 * A wizard step that edits the list of SNMP OID entries held by the ActionSnmp of its parent
 * assistance form. The List property reads and writes ActionSnmp.ActionOIDList directly, and
 * Position indexes the entry on screen. Prev and Next move Position, and FillTextBoxes then shows
 * that entry, querying its current value over SNMP the first time. The text box writes NewValue
 * into the current entry. The OK button tests writability by writing a test value, reading it back
 * and restoring the original. AssistanceParent must be set before Load, because almost every
 * member goes through the AssistanceForm cast.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cysaren.ExtensionMethods;
using Cysaren.DataModel.Snmp;
using Cysaren.ServerSentinel.NetworkLibrary.Actions;
using Cysaren.ServerSentinel.NetworkLibrary.Properties;

namespace Cysaren.DataModel.Actions.Snmp.Controls
{
    public partial class AssistanceStepActionSnmpOidValue : AssistanceStepContainer
    {
        #region Member variables

        /// <summary>
        /// Index into List of the entry being shown. Nothing here bounds-checks it, so each caller
        /// clamps it, and it becomes -1 after the last entry is removed.
        /// </summary>
        int m_Position;

        #endregion

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string SubTitle
        {
            get
            {
                return Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.ActionThirdStep;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AssistanceFormActionSnmp AssistanceForm
        {
            // Casts on every access, so a parent of any other type throws InvalidCastException.
            // The parameterless constructor leaves the parent unset, so it must be assigned before
            // use.
            get { return (AssistanceFormActionSnmp)AssistanceParent; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ActionSnmp ActionSnmp
        {
            get { return AssistanceForm.ActionSnmp; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public override object EditObject
        {
            get
            {
                return base.EditObject;
            }
            set
            {
                base.EditObject = value;

                ActionSnmp lActionSnmp = value as ActionSnmp;
            }
        }


        /// <summary>
        /// Always true, so this step never stops the wizard from moving on.
        /// </summary>
        public override bool ValidToGoOn
        {
            get
            {
                return true;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IList<SnmpSensor_ActionOidSet> List
        {
            get { return ActionSnmp.ActionOIDList; }
            // Null or empty input is stored as is, with Remove and OK disabled. Other input is
            // merged by UpdateList, which stores a new list built from it.
            set
            {
                if (value == null)
                {
                    buttonRemove.Enabled = false;
                    buttonOK.Enabled = false;
                    ActionSnmp.ActionOIDList = value;
                    return;
                }
                if (value.Count == 0)
                {
                    buttonRemove.Enabled = false;
                    buttonOK.Enabled = false;
                    ActionSnmp.ActionOIDList = value;
                    return;
                }

                buttonRemove.Enabled = true;
                buttonOK.Enabled = true;
                UpdateList(value);
            }
        }

        #endregion

        #region Construction

        public AssistanceStepActionSnmpOidValue()
            : base()
        { 
            InitializeComponent();
        }

        public AssistanceStepActionSnmpOidValue(AssistanceFormActionSnmp pForm)
            : this()
        {
            AssistanceParent = pForm;
        }

        #endregion

        #region Public methods

        protected void OnKeyEnterRequiredForInput(AssistanceStepContainer pUserControl, EventArgs pArgs)
        {
            base.OnKeyEnterRequiredForInput(pUserControl, pArgs);
        }

        protected  void OnKeyEnterNoMoreRequired(AssistanceStepContainer pUserControl, EventArgs pArgs)
        {
            base.OnKeyEnterNoMoreRequired(pUserControl, pArgs);
        }
        #endregion

        #region Eventhandling Methods

        /// <summary>
        /// Requests a list refresh on first load and again each time the step becomes visible, but
        /// not when it is hidden.
        /// </summary>
        private void OnAssistanceStepActionSnmpOidValueLoad(object pSender, EventArgs pArgs)
        {
            AssistanceForm.ActionSnmp.UpdateList();
        }

        private void OnAssistanceStepActionSnmpOidValueVisibleChanged(object pSender, EventArgs pArgs)
        {
            if (Visible)
            {
                AssistanceForm.ActionSnmp.UpdateList();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Linear search that returns the index of the first entry whose Oid equals pOid, or -1 for
        /// a null or empty list or no match. With duplicate OIDs only the first is found.
        /// </summary>
        private static Int32 Exists(IList<SnmpSensor_ActionOidSet> pList, String pOid)
        {
            if (pList == null)
                return -1;
            if (pList.Count == 0)
                return -1;
            for (Int32 li = 0; li < pList.Count; li++)
            {
                SnmpSensor_ActionOidSet lItem = pList[li];
                if (lItem.Oid.Equals(pOid))
                {
                    return li;
                }
            }
            return -1;
        }

        /// <summary>
        /// Rebuilds the stored list from pList in pList's order. Lookups run against the
        /// still-current List, so the replacement at the end must stay after the loop.
        /// </summary>
        private void UpdateList(IList<SnmpSensor_ActionOidSet> pList)
        {
            if (pList == null)
            {
                return;
            }
            if (pList.Count == 0)
            {
                return;
            }
            List<SnmpSensor_ActionOidSet> lOidSet = new List<SnmpSensor_ActionOidSet>();
            foreach (SnmpSensor_ActionOidSet lItem in pList)
            {
                // An entry whose Oid is already in the current List gets that entry's NewValue
                // assigned before it is added, so typed values carry across a refresh.
                Int32 lExists = AssistanceStepActionSnmpOidValue.Exists(List, lItem.Oid);
                if (lExists == -1)
                {
                    lOidSet.Add(lItem);
                    continue;
                }
                SnmpSensor_ActionOidSet lNewItem = lItem;
                lNewItem.NewValue = List[lExists].NewValue;
                lOidSet.Add(lItem);
            }
            ActionSnmp.ActionOIDList = lOidSet;
        }

        private void SetValue(String pValue)
        {
            // Empty text is ignored, so clearing the box keeps the previous NewValue. This also
            // stops FillTextBoxes from indexing an empty list when it blanks the box and fires
            // TextChanged.
            if (string.IsNullOrEmpty(pValue))
                return;
            List[Position].NewValue = pValue;
        }

        #endregion

        #region Public setter und Getter

        public void AddNewItem(SnmpSensor_ActionOidSet pItem)
        {
            if (pItem == null)
                return;
                ActionSnmp.AddItemToList(pItem);
        }

        public void SetList()
        {
            InitView();
        }

        /// <summary>
        /// Resets to the first entry. For an empty list Position stays 0, and both navigation
        /// buttons end up disabled.
        /// </summary>
        private void InitView()
        {
            Position = 0;
            AdaptButton();
            FillTextBoxes();
            if (List.Count > 0)
            {
                buttonRemove.Enabled = true;
                return;
            }
            buttonRemove.Enabled = false;
        }

        /// <summary>
        /// Entries already marked OK or NOK are left alone, so each entry is probed at most until
        /// it settles. Exceptions from the SNMP calls are not caught here; OnButtonOKClick reports
        /// them.
        /// </summary>
        public void CheckOid(SnmpSensor_ActionOidSet pItem)
        {
            String originalValue = string.Empty;
            SnmpSensor_ActionOidSet lset;

            originalValue = pItem.Value;
            if (pItem.Accessibility != OidAccessState.NOK)
            {
                if (pItem.Accessibility != OidAccessState.OK)
                {
                    SnmpMethods.SetValue(ActionSnmp, pItem.Oid, Resources.SetTestValue, pItem.DataType);
                    lset = SnmpMethods.GetValueByOid(ActionSnmp, pItem.Oid);

                    // Success needs the reply for the same OID carrying exactly the test value.
                    // Only then is the original value written back.
                    if (lset.Oid.Equals(pItem.Oid) && lset.Value != null && lset.Value.Equals(Resources.SetTestValue))
                    {
                        List[Position].Accessibility = OidAccessState.OK;
                        SnmpMethods.SetValue(ActionSnmp, pItem.Oid, originalValue, pItem.DataType);
                        AdaptMessage();
                        return;
                    }
                    pItem.Accessibility = OidAccessState.NOK;
                    AdaptMessage();
                }
            }
        }

        /// <summary>
        /// Everything is cleared first, so an empty list or an entry without an Oid shows blank
        /// fields.
        /// </summary>
        private void FillTextBoxes()
        {
            String lOid = string.Empty;
            String lName = string.Empty;
            String lValue = string.Empty;
            SnmpSensor_ActionOidSet lset;


            if (List.Count == 0)
            {
                textBoxNewValue.Enabled = false;
            }
            else
            {
                textBoxNewValue.Enabled = true;
            }

            lValue = string.Empty;
            lOid = string.Empty;
            textBoxNewValue.Text = string.Empty;
            labelCurValue.Text = string.Empty;
            labelCurOid.Text = string.Empty;
            labelError.Text = string.Empty;
            AdaptMessage();
            if (List.Count == 0)
            {
                return;
            }

            lOid = List[Position].Oid;
            lValue = List[Position].Value;

            if (string.IsNullOrEmpty(lOid))
            {
                return;
            }

            // labelName receives the OID and labelCurOid the display name, which is the entry's
            // Name or, when that is empty, a MIB lookup of the OID.
            labelName.Text = List[Position].Oid;
            lName = List[Position].Name;

            if (string.IsNullOrEmpty(lName))
            {
                lName = Cysaren.DataModel.Sensors.Snmp.MIBAccess.GetNameByOid(List[Position].Oid);
            }
            labelCurOid.Text = lName;

            // The current value is fetched only when none is cached and is then stored on the
            // entry, so revisiting it skips the query. An SnmpException leaves the value blank,
            // and a null reply returns before the new-value box is filled.
            if (String.IsNullOrEmpty(lValue))
            {
                try
                {
                    lset = SnmpMethods.GetValueByOid(ActionSnmp, lOid);
                    if (lset == null)
                        return;

                    lValue = lset.Value;
                    List[Position].Value = lValue;
                }
                catch (SnmpException)
                { }
            }
            // Setting Text fires TextChanged, which writes the same NewValue back through
            // SetValue.
            textBoxNewValue.Text = List[Position].NewValue;
            labelCurValue.Text = lValue;
        }

        /// <summary>
        /// The checks run in order, so the first matching state wins. Any other state leaves the
        /// previous icon and text in place.
        /// </summary>
        private void AdaptMessage()
        {
            if (List == null)
            {
                labelMessage.Visible = false;
                pictureBoxMessage.Visible = false;
                return;
            }
            if (List.Count == 0)
            {
                labelMessage.Visible = false;
                pictureBoxMessage.Visible = false;
                return;
            }
            labelMessage.Visible = true;
            pictureBoxMessage.Visible = true;

            if (List[Position].Accessibility == OidAccessState.NOK)
            {
                SwitchToError(Resources.NotPossibleToRewrite);
                return;
            }
            if (List[Position].Accessibility == default(OidAccessState))
            {
                SwitchToInfo(Resources.ItemNotCheckedYet);
                return;
            }
            if (List[Position].Accessibility == OidAccessState.OK)
            {
                SwitchToOK(Resources.SensorStatusOK);
                return;
            }
            if (List[Position].Accessibility == OidAccessState.ProbablyOK)
            {
                SwitchToInfo(Resources.ItemNotCheckedYet);
                return;
            }
        }

        private void AdaptButton()
        {
            AdaptPrevButton();
            AdaptNextButton();
        }

        private void AdaptPrevButton()
        {
            if (List.Count == 0)
            {
                buttonPrev.Enabled = false;
                return;
            }
            if (Position == 0)
            {
                buttonPrev.Enabled = false;
                return;
            }
            buttonPrev.Enabled = true;
        }

        /// <summary>
        /// For an empty list Count - 1 is -1, so Position 0 disables Next. With 3 entries, Position
        /// 1 enables Next and Position 2 disables it.
        /// </summary>
        private void AdaptNextButton()
        {
            if (Position > List.Count - 1)
            {
                buttonNext.Enabled = false;
                return;
            }
            if (Position == List.Count - 1)
            {
                buttonNext.Enabled = false;
                return;
            }
            buttonNext.Enabled = true;
        }

        #endregion

        #region Eventhandler

        private void OnButtonNextClick(object pSender, EventArgs pArgs)
        {
            // Advances unless already on the last index, in which case Position is pinned there.
            // AdaptButton must run before FillTextBoxes so the buttons match the new Position.
            if (List.Count - 1 != Position)
            {
                Position++;
            }
            else
            {
                Position = List.Count - 1;
            }
            AdaptButton();
            FillTextBoxes();
        }

        private void OnButtonPrevClick(object pSender, EventArgs pArgs)
        {
            if (Position > 0)
            {
                Position--;
            }
            else
            {
                Position = 0;
            }
            AdaptButton();
            FillTextBoxes();
        }

        private void OnTextBoxFocusEnter(object pSender, EventArgs pArgs)
        {
            TextBox lTextBox = pSender as TextBox;
        }

        private void OnTextBoxFocusLeave(object pSender, EventArgs pArgs)
        {
        }

        /// <summary>
        /// The Count checks below are read after RemoveItemFromList. Removing index 2 of 3 leaves
        /// Count 2, and 2 &gt;= 1 moves Position to 1. Removing index 0 keeps Position 0, which now
        /// shows the former second entry.
        /// </summary>
        private void OnButtonRemoveClick(object pSender, EventArgs pArgs)
        {
            if (List.Count == 0)
                return;
            SnmpSensor_ActionOidSet lItem = List[Position];

            if (lItem == null)
                return;

            ActionSnmp.RemoveItemFromList(lItem);

            // Removing the only entry sets Position to -1. The empty-list guards in AdaptButton,
            // FillTextBoxes and AdaptMessage keep that index from being used.
            if (Position >= List.Count - 1)
            {
                Position = List.Count - 1;
            }
            AdaptButton();
            FillTextBoxes();
            if (List.Count == 0)
            {
                buttonRemove.Enabled = false;
                return;
            }
        }

        private void OnButtonAddClick(object pSender, EventArgs pArgs)
        {
            // The form is shown with this control passed as owner and is disposed when ShowForm
            // returns.
            using (FormCreateNewItem lForm = new FormCreateNewItem())
            {
                lForm.ShowForm(this);
            }
        }

        /// <summary>
        /// Any exception from the probe, SNMP errors included, is shown in labelError after the
        /// error prefix and switches the message to the error style.
        /// </summary>
        private void OnButtonOKClick(object pSender, EventArgs pArgs)
        {
            if (List == null)
                return;
            if (List.Count == 0)
                return;

            labelError.Text = string.Empty;
            try
            {
                CheckOid(List[Position]);
            }
            catch (Exception lEx)
            {
                labelError.Text = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.SensorStatusERROR + lEx.Message;
                SwitchToError(Resources.NotPossibleToRewrite);
            }
        }

        private void OnTextBoxNewValueTextChanged(object pSender, EventArgs pArgs)
        {
            SetValue(textBoxNewValue.Text);
        }

        /// <summary>
        /// Replaces the stored list with new entries that copy only NewValue, Oid and DataType.
        /// Value, Name and Accessibility start at the new object's defaults, so cached values and
        /// check results are dropped.
        /// </summary>
        public void CopyList()
        {
            if (List == null)
                return;
            if (List.Count == 0)
                return;

            IList<SnmpSensor_ActionOidSet> lSnmpList = new List<SnmpSensor_ActionOidSet>();
            foreach (SnmpSensor_ActionOidSet lItem in List)
            {
                SnmpSensor_ActionOidSet lNewItem = new SnmpSensor_ActionOidSet();
                lNewItem.NewValue = lItem.NewValue;
                lNewItem.Oid = lItem.Oid;
                lNewItem.DataType = lItem.DataType;
                lSnmpList.Add(lNewItem);
            }
            ActionSnmp.ActionOIDList = lSnmpList;
        }

        private void SetMessage(String pText)
        {
            labelMessage.Text = pText;
        }

        private void SetImage(Image pPicture)
        {
            // The picture is passed through the ResizeImage extension with 24 before it is shown.
            pictureBoxMessage.Image = pPicture.ResizeImage(24);
        }

        private void SetColor(Color pColor)
        {
            labelMessage.ForeColor = pColor;
        }

        /// <summary>
        /// Error style uses the Error icon and red text, info uses Warning and orange, and OK uses
        /// the OK icon and green. Each sets the image, then the color, then the text.
        /// </summary>
        public void SwitchToError(String pText)
        {
            SetImage(Resources.Error);
            SetColor(Color.Red);
            SetMessage(pText);
        }

        public void SwitchToInfo(String pText)
        {
            SetImage(Resources.Warning);
            SetColor(Color.Orange);
            SetMessage(pText);
        }

        public void SwitchToOK(String pText)
        {
            SetImage(Resources.OK);
            SetColor(Color.Green);
            SetMessage(pText);
        }

        #endregion

        /// <summary>
        /// Wired to the text box by the designer; every keystroke goes through SetValue into the
        /// current entry.
        /// </summary>
        private void textBoxNewValue_TextChanged(object sender, EventArgs e)
        {
            SetValue(textBoxNewValue.Text);
        }
    }
}
