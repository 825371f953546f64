/*
 * A WinForms user control for editing one condition record (ConditionSensorData). It offers an
 * active checkbox, a property picker over a reflected data type, and a vertical stack of
 * action-picker child controls. UpdateStateOfControls copies ConditionToEdit into the widgets, and
 * the change handlers write the widgets back into ConditionToEdit's Active, PropertyName and
 * AssociatedActions. RecreateActionList lays the action controls out in flowLayoutPanel1 and sizes
 * the control to fit, while SuppresControlEvents mutes syncing during a rebuild. Delete and move
 * requests are not acted on here but raised as events for the host, and BeginInit/EndInit mute
 * property-selection handling while initializing.
 */
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Reflection;
using Cysaren.DataModel.UserControls;
using Cysaren.ServerSentinel.GUI.Properties;
using Cysaren.DataModel.Conditions;
using System;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Utils;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Attributes;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.Utils;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Model;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.ServerSentinel.GUI.Components;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
    public class NtuControlCondition : UserControl, ISupportInitialize
    {
        RemoteResource m_RemoteResource;

        public RemoteResource RemoteResource
        {
            get
            {
                return m_RemoteResource;
            }
            set
            {
                m_RemoteResource = value;
            }
        }

        /// <summary>
        /// The record every editing path reads and writes; UpdateStateOfControls and ActionChanged
        /// dereference it without a null check, so it must be set before they run.
        /// </summary>
        public virtual ConditionSensorData ConditionToEdit
        {
            get; set;
        }

        /// <summary>
        /// Set to true only for the span of this control's own writes to ConditionToEdit.Active and
        /// ConditionToEdit.PropertyName.
        /// </summary>
        protected bool SuppressConditionPropertyChanged { get; set; }

        /// <summary>
        /// Creates one handler wrapping OnConditionPropertyChanged on first access and caches it,
        /// so every caller gets the same delegate instance.
        /// </summary>
        protected PropertyChangedEventHandler ConditionPropertyChanged
        {
            get
            {
                if(m_ConditionPropertyChanged == null)
                    m_ConditionPropertyChanged = new PropertyChangedEventHandler(OnConditionPropertyChanged);
                return m_ConditionPropertyChanged;
            }
        }
        PropertyChangedEventHandler m_ConditionPropertyChanged;

        public virtual Sensor SensorContext
        {
            get; set;
        }

        /// <summary>
        /// Passes through to typeComboBox1.Type, the reflected type whose properties the combo box
        /// lists; SelectedPropertyInfo and UpdateStateOfControls look names up on it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Type Datatype
        {
            get
            {
                return typeComboBox1.Type;
            }
            set
            {
                typeComboBox1.Type = value;
            }
        }

        /// <summary>
        /// Yields null when no type or no property is selected, and also when the name is not a
        /// public property of Datatype, since Type.GetProperty returns null then.
        /// </summary>
        public PropertyInfo SelectedPropertyInfo
        {
            get
            {
                if(Datatype == null)
                    return null;
                if(SelectedPropertyName == null)
                    return null;
                return Datatype.GetProperty(SelectedPropertyName);
            }
        }

        public string SelectedPropertyName
        {
            get
            {
                return typeComboBox1.SelectedProperty;
            }
        }

        /// <summary>
        /// Dereferences SelectedPropertyInfo directly, so it needs a type and a selected name that
        /// resolve to a property.
        /// </summary>
        public Type SelectedPropertyType
        {
            get { return SelectedPropertyInfo.PropertyType; }
        }

        public int SelectedPropertyNameIndex
        {
            get
            {
                return typeComboBox1.SelectedIndex;
            }
            set
            {
                typeComboBox1.SelectedIndex = value;
            }
        }

        protected CheckBox CheckBoxActive
        {
            get
            {
                return checkBoxActive;
            }
        }

        /// <summary>
        /// Created empty on first access; holds the action controls in display order, and the last
        /// entry gets different button states in RecreateActionList.
        /// </summary>
        public IList<NtuControlCreateAction> ActionControlList
        {
            get
            {
                if(m_ActionControlList == null)
                    m_ActionControlList = new List<NtuControlCreateAction>();
                return m_ActionControlList;
            }
        }
        IList<NtuControlCreateAction> m_ActionControlList;

        /// <summary>
        /// Pushes Active and PropertyName into the widgets. If the combo box cannot find the stored
        /// property name, it migrates the condition when possible. The migration rewrites the
        /// condition to the size property named by an AutomaticFormattedSizeAttribute on the stored
        /// property, scales the value and saves it. Finally it rebuilds the action controls from
        /// AssociatedActions.
        /// </summary>
        protected virtual void UpdateStateOfControls()
        {
            checkBoxActive.Checked = ConditionToEdit.Active;

            typeComboBox1.SelectedProperty = ConditionToEdit.PropertyName;

            if(!typeComboBox1.PropertyFound)
            {
                // Needs Datatype to be non-null here; a stored name that is not a property of it
                // ends the migration attempt silently.
                var prop = Datatype.GetProperty(ConditionToEdit.PropertyName);
                if(prop != null)
                {
                    var attrib = AutomaticFormattedSizeAttribute.FindListViewCodeGenerationAttribute(prop);
                    if(attrib != null)
                    {
                        var sizeProperty = Datatype.GetProperty(attrib.SizeProperty);
                        if(sizeProperty != null)
                        {
                            ConditionToEdit.PropertyName = sizeProperty.Name;

                            // The stored value is parsed in invariant culture and scaled, for
                            // example "1.5" with Multiplier 4 becomes 6. It is written back in the
                            // current culture, so separators may differ from the stored form; a
                            // non-numeric value throws FormatException.
                            var storedValue = double.Parse(ConditionToEdit.Value, CultureInfo.InvariantCulture);
                            var multiplier = attrib.Multiplier;
                            var scaledValue = storedValue * multiplier;
                            ConditionToEdit.Value = scaledValue.ToString(System.Globalization.CultureInfo.CurrentCulture);

                            // Persists the rewritten name and value at once in its own
                            // transaction, before the widgets are refreshed.
                            using(var session = WatchConfig.Instance.SessionFactory.OpenSession()) {
                                using(var transaction = session.BeginTransaction()) {
                                    session.SaveOrUpdate(ConditionToEdit);
                                    transaction.Commit();
                                }
                            }

                            checkBoxActive.Checked = ConditionToEdit.Active;

                            // Re-selects using the rewritten property name.
                            typeComboBox1.SelectedProperty = ConditionToEdit.PropertyName;
                        }
                    }
                }
            }

            // The rebuild runs with SuppresControlEvents set, so the explicit ActionChanged call
            // after it rewrites AssociatedActions once from the new controls, dropping any entry
            // whose control has no selection.
            RecreateActionList(ConditionToEdit.AssociatedActions);
            ActionChanged(null, null);
        }

        /// <summary>
        /// Starts with one empty action control so the panel is not empty; in design mode
        /// AddNewActionControl adds nothing.
        /// </summary>
        public NtuControlCondition()
        {
            InitializeComponent();
            toolTipPropertyDropDown.ToolTipTitle = Resources.BalloonTooltipPropertyInformation;

            AddNewActionControl();
        }

        /// <summary>
        /// Does nothing in this class; an override point taking the data type.
        /// </summary>
        protected virtual void AnalyzeType(Type dataType)
        {
        }

        /// <summary>
        /// Only Active is handled, mirrored into the checkbox; any other property name falls
        /// through the switch unchanged.
        /// </summary>
        protected virtual void OnConditionPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            switch(pArgs.PropertyName) {
                case nameof(Condition.Active):
                    CheckBoxActive.Checked = ConditionToEdit.Active;
                    break;
            }
        }

        /// <summary>
        /// Returns null in design mode, which callers such as RecreateActionList(pList)
        /// dereference. Each new control gets the configured actions available at creation, is
        /// hooked to ActionChanged, is appended, and then the whole panel is laid out again.
        /// </summary>
        public NtuControlCreateAction AddNewActionControl()
        {
            if(System.ComponentModel.LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return null;

            NtuControlCreateAction control = new NtuControlCreateAction(this);
            control.ActionsAvailable = ConfiguredObjects.Instance.AvailableActions;

            control.ActionChanged += ActionChanged;

            ActionControlList.Add(control);
            RecreateActionList();

            return control;
        }

        /// <summary>
        /// Lays out again and then resyncs AssociatedActions from the remaining controls.
        /// </summary>
        public void RemoveActionControl(NtuControlCreateAction pControl)
        {
            ActionControlList.Remove(pControl);

            RecreateActionList();
            ActionChanged(null, null);
        }

        /// <summary>
        /// Rebuilds AssociatedActions from scratch in control order, skipping controls without a
        /// selection. For example, three controls holding A, nothing and B give [A, B]. It returns
        /// early while SuppresControlEvents is set.
        /// </summary>
        private void ActionChanged(object pSender, EventArgs pArgs)
        {
            if(SuppresControlEvents)
                return;

            ConditionToEdit.AssociatedActions.Clear();
            foreach(NtuControlCreateAction a in ActionControlList) {
                if(a.SelectedAction == null)
                    continue;
                ConditionToEdit.AssociatedActions.Add(a.SelectedAction);
            }
        }

        /// <summary>
        /// Clears the panel and sums each child's height plus an 8-pixel gap; two 30-pixel controls
        /// give a height of 76, which the control's own Height follows. All children get one button
        /// state and the last gets another, so the list must hold at least one control when this
        /// runs.
        /// </summary>
        public void RecreateActionList()
        {
            flowLayoutPanel1.Controls.Clear();
            flowLayoutPanel1.Height = 0;
            Height = 0;
            foreach(NtuControlCreateAction i in ActionControlList) {
                flowLayoutPanel1.Height += i.Size.Height + 8;
                Height = flowLayoutPanel1.Height;
                i.EnableButtons(true, false);
                flowLayoutPanel1.Controls.Add(i);
            }

            //show add & remove action only on last action
            if(ActionControlList.Count == 1)
                ActionControlList[ActionControlList.Count - 1].EnableButtons(false, true);
            else
                ActionControlList[ActionControlList.Count - 1].EnableButtons(true, true);
        }

        bool m_SuppresControlEvents;

        public bool SuppresControlEvents
        {
            get { return m_SuppresControlEvents; }
            set { m_SuppresControlEvents = value; }
        }


        /// <summary>
        /// Old controls are unhooked before disposal, so they cannot write into ConditionToEdit
        /// afterwards. Setting SelectedAction on new controls happens under the suppression flag,
        /// so AssociatedActions is not rewritten mid-loop. An empty input list still yields one
        /// blank control.
        /// </summary>
        public void RecreateActionList(IList<Cysaren.ServerSentinel.Core.Actions.Action> pList)
        {
            SuppresControlEvents = true;
            foreach(NtuControlCreateAction old in ActionControlList) {
                old.ActionChanged -= ActionChanged;
                old.Dispose();
            }
            ActionControlList.Clear();
            foreach(Cysaren.ServerSentinel.Core.Actions.Action action in pList)
            {
                var actionControl = AddNewActionControl();
                actionControl.SelectedAction = action;
            }

            if(ActionControlList != null)
                if(ActionControlList.Count == 0)
                    AddNewActionControl();

            RecreateActionList();

            SuppresControlEvents = false;
        }

        /// <summary>
        /// The control does not delete itself; it only notifies the host, and the context menu's
        /// remove item raises the same event.
        /// </summary>
        private void OnButtonDeleteConditionClick(object pSender, EventArgs pArgs)
        {
            if(ClickedDeleteCondition != null)
                ClickedDeleteCondition(this, new EventArgs());
        }

        private void OnButtonMovedUpConditionClick(object pSender, EventArgs pArgs)
        {
            if(MovedUpCondition != null)
                MovedUpCondition(this, new EventArgs());
        }

        private void OnButtonMovedDownConditionClick(object pSender, EventArgs pArgs)
        {
            if(MovedDownCondition != null)
                MovedDownCondition(this, new EventArgs());
        }

        /// <summary>
        /// Only the first associated action is replaced, or the object is appended when the list is
        /// empty; later entries are left as they are.
        /// </summary>
        void OnActionCreatedCreated(object pSender, ActionCreationEventArgs pArgs)
        {
            if(ConditionToEdit == null)
                return;
            if(ConditionToEdit.AssociatedActions.Count > 0)
                ConditionToEdit.AssociatedActions[0] = pArgs.Object;
            else
                ConditionToEdit.AssociatedActions.Add(pArgs.Object);
        }

        /// <summary>
        /// Ignored during BeginInit/EndInit and while OnPropertyNameDropDown reloads the list. A
        /// null selection leaves the stored name unchanged, and the change event is raised even
        /// without a condition.
        /// </summary>
        protected virtual void OnPropertyNameSelectedIndexChanged(object pSender, EventArgs pArgs)
        {
            if(this.Initializing)
                return;

            if(ConditionToEdit != null)
            {
                SuppressConditionPropertyChanged = true;
                var name = typeComboBox1.SelectedProperty;
                if(name != null)
                    ConditionToEdit.PropertyName = name;
                SuppressConditionPropertyChanged = false;
            }

            OnSelectedPropertyNameChanged();
        }

        /// <summary>
        /// For sensor data implementing IGenerateSubClassInterface, runs SensorContext.Check()
        /// under a switched cursor and reloads the combo box from the runtime type of SensorData.
        /// It then restores the previous selection, with m_Initializing keeping the reload from
        /// writing PropertyName. Any exception, including one from a null SensorContext, is
        /// swallowed, and finally resets the flag and resumes layout.
        /// </summary>
        private void OnPropertyNameDropDown(object pSender, EventArgs pEventArgs)
        {
            object selectedItem = null;
            try {
                var sensorData = SensorContext.SensorData;
                if(sensorData is IGenerateSubClassInterface) {
                    selectedItem = typeComboBox1.SelectedItem;
                    SuspendLayout();
                    m_Initializing = true;
                    using(new CursorSwitch()) {
                        SensorContext.Check();
                        typeComboBox1.Type = SensorContext.SensorData.GetType();
                    }
                    typeComboBox1.SelectedItem = selectedItem;
                }
            }
            catch(SensorCheckException) {
            }
            catch(Exception) {
            }
            finally {
                m_Initializing = false;
                ResumeLayout();
            }
        }

        /// <summary>
        /// Writes the checkbox into the condition; with no condition set it does nothing.
        /// </summary>
        private void OnCheckBoxActiveCheckStateChanged(object pSender, EventArgs pArgs)
        {
            if(ConditionToEdit == null) return;
            SuppressConditionPropertyChanged = true;
            ConditionToEdit.Active = checkBoxActive.Checked;
            SuppressConditionPropertyChanged = false;
        }

        public event EventHandler SelectedPropertyNameChanged;

        public event EventHandler SelectedComparisonTypeChanged;

        public event EventHandler ClickedDeleteCondition;

        public event EventHandler MovedUpCondition;

        public event EventHandler MovedDownCondition;

        protected void OnSelectedPropertyNameChanged()
        {
            if(SelectedPropertyNameChanged != null)
                SelectedPropertyNameChanged(this, new EventArgs());
        }

        protected void OnSelectedComparisonTypeChanged()
        {
            if(SelectedComparisonTypeChanged != null)
                SelectedComparisonTypeChanged(this, new EventArgs());
        }

        /// <summary>
        /// m_Initialized becomes true at the first EndInit and is never reset; m_Initializing is
        /// also raised by the drop-down reload.
        /// </summary>
        bool m_Initialized;
        bool m_Initializing;

        protected bool Initialized
        {
            get { return m_Initialized; }
        }

        protected bool Initializing
        {
            get { return m_Initializing; }
        }

        /// <summary>
        /// Calls must pair with EndInit; until then OnPropertyNameSelectedIndexChanged returns
        /// early.
        /// </summary>
        public void BeginInit()
        {
            m_Initializing = true;
        }

        public void EndInit()
        {
            m_Initializing = false;
            m_Initialized = true;
        }

        /// <summary>
        /// Uses one shared editor instance: it assigns this condition, shows the dialog modally,
        /// then clears the reference after the dialog closes.
        /// </summary>
        private void OnButtonConditionPropertiesClick(object pSender, EventArgs pArgs)
        {
            ConditionEditor.Instance.Condition = ConditionToEdit;
            ConditionEditor.Instance.ShowDialog(this);
            ConditionEditor.Instance.Condition = null;
        }

        public Button ConditionOptionsButton
        {
            get { return buttonConditionProperties; }
        }

        private void OnToolStripMenuItemMoveUpClick(object pSender, EventArgs pArgs)
        {
            if(MovedUpCondition != null)
                MovedUpCondition(this, new EventArgs());
        }

        private void OnToolStripMenuItemMoveDownClick(object pSender, EventArgs pArgs)
        {
            if(MovedDownCondition != null)
                MovedDownCondition(this, new EventArgs());
        }

        private void OnToolStripMenuItemRemoveClick(object pSender, EventArgs pArgs)
        {
            if(ClickedDeleteCondition != null)
                ClickedDeleteCondition(this, new EventArgs());
        }

        /// <summary>
        /// Returns a SizeFormattingInput only when the property's TypeConverterAttribute names a
        /// converter that is a ByteUnitConverter. Its ValueChanged calls pValueChanged, as does
        /// SelectedIndexChanged in filter mode. A null property, no attribute, or any other
        /// converter yields null. The converter type name must resolve through Type.GetType.
        /// </summary>
        public static Control AddCustomControl(PropertyInfo pSelectedPropertyInfo, EventHandler pValueChanged, bool pFilterMode)
        {
            if(pSelectedPropertyInfo == null)
                return null;
            TypeConverterAttribute attrib = ReflectionUtils.GetAttribute<TypeConverterAttribute>(pSelectedPropertyInfo);
            if(attrib == null)
                return null;
            BaseFormattedTypeConverter converter = Activator.CreateInstance(Type.GetType(attrib.ConverterTypeName)) as BaseFormattedTypeConverter;
            if(converter == null)
                return null;
            ByteUnitConverter formattedTypeConverter = converter as ByteUnitConverter;
            if(formattedTypeConverter != null) {
                var control = new SizeFormattingInput();
                if(pFilterMode)
                    control.SelectedIndexChanged += pValueChanged.Invoke;
                control.ValueChanged += pValueChanged.Invoke;
                return control;
            }
            return null;
        }

        /// <summary>
        /// The components container owns the tooltip and context menu; child controls are released
        /// by base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child widgets, applies localized layout and text from the resource file, and
        /// wires the handlers above. The tooltip and context menu are registered in components so
        /// Dispose releases them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NtuControlCondition));
            this.checkBoxActive = new System.Windows.Forms.CheckBox();
            this.buttonConditionProperties = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.toolTipPropertyDropDown = new System.Windows.Forms.ToolTip(this.components);
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.contextMenuStripMoveUp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.typeComboBox1 = new Cysaren.DataModel.UserControls.TypeComboBox();
            this.contextMenuStripMoveUp.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxActive
            // 
            resources.ApplyResources(this.checkBoxActive, "checkBoxActive");
            this.checkBoxActive.Name = "checkBoxActive";
            this.toolTipPropertyDropDown.SetToolTip(this.checkBoxActive, resources.GetString("checkBoxActive.ToolTip"));
            this.checkBoxActive.UseVisualStyleBackColor = true;
            this.checkBoxActive.CheckStateChanged += new System.EventHandler(this.OnCheckBoxActiveCheckStateChanged);
            // 
            // buttonConditionProperties
            // 
            resources.ApplyResources(this.buttonConditionProperties, "buttonConditionProperties");
            this.buttonConditionProperties.Image = Resources.prop16;
            this.buttonConditionProperties.Name = "buttonConditionProperties";
            this.toolTipPropertyDropDown.SetToolTip(this.buttonConditionProperties, resources.GetString("buttonConditionProperties.ToolTip"));
            this.buttonConditionProperties.UseVisualStyleBackColor = true;
            this.buttonConditionProperties.Click += new System.EventHandler(this.OnButtonConditionPropertiesClick);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Image = Resources.delete_16;
            this.buttonDelete.Name = "buttonDelete";
            this.toolTipPropertyDropDown.SetToolTip(this.buttonDelete, resources.GetString("buttonDelete.ToolTip"));
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.OnButtonDeleteConditionClick);
            // 
            // toolTipPropertyDropDown
            // 
            this.toolTipPropertyDropDown.AutoPopDelay = 10000;
            this.toolTipPropertyDropDown.InitialDelay = 500;
            this.toolTipPropertyDropDown.IsBalloon = true;
            this.toolTipPropertyDropDown.ReshowDelay = 100;
            this.toolTipPropertyDropDown.ShowAlways = true;
            this.toolTipPropertyDropDown.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // contextMenuStripMoveUp
            // 
            resources.ApplyResources(this.contextMenuStripMoveUp, "contextMenuStripMoveUp");
            this.contextMenuStripMoveUp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripMenuItemMoveUp,
                this.toolStripMenuItemMoveDown,
                this.toolStripSeparator1,
                this.toolStripMenuItemRemove});
            this.contextMenuStripMoveUp.Name = "contextMenuStripMoveUp";
            // 
            // toolStripMenuItemMoveUp
            // 
            this.toolStripMenuItemMoveUp.Image = Resources.up32;
            this.toolStripMenuItemMoveUp.Name = "toolStripMenuItemMoveUp";
            resources.ApplyResources(this.toolStripMenuItemMoveUp, "toolStripMenuItemMoveUp");
            this.toolStripMenuItemMoveUp.Click += new System.EventHandler(this.OnToolStripMenuItemMoveUpClick);
            // 
            // toolStripMenuItemMoveDown
            // 
            this.toolStripMenuItemMoveDown.Image = Resources.down32;
            this.toolStripMenuItemMoveDown.Name = "toolStripMenuItemMoveDown";
            resources.ApplyResources(this.toolStripMenuItemMoveDown, "toolStripMenuItemMoveDown");
            this.toolStripMenuItemMoveDown.Click += new System.EventHandler(this.OnToolStripMenuItemMoveDownClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripMenuItemRemove
            // 
            this.toolStripMenuItemRemove.Image = Resources.delete_16;
            this.toolStripMenuItemRemove.Name = "toolStripMenuItemRemove";
            resources.ApplyResources(this.toolStripMenuItemRemove, "toolStripMenuItemRemove");
            this.toolStripMenuItemRemove.Click += new System.EventHandler(this.OnToolStripMenuItemRemoveClick);
            // 
            // typeComboBox1
            // 
            resources.ApplyResources(this.typeComboBox1, "typeComboBox1");
            this.typeComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeComboBox1.FormattingEnabled = true;
            this.typeComboBox1.Name = "typeComboBox1";
            this.typeComboBox1.PropertyFound = true;
            this.typeComboBox1.ToolTipControl = this.toolTipPropertyDropDown;
            this.typeComboBox1.Type = null;
            this.typeComboBox1.DropDown += new System.EventHandler(this.OnPropertyNameDropDown);
            this.typeComboBox1.SelectedIndexChanged += new System.EventHandler(this.OnPropertyNameSelectedIndexChanged);
            // 
            // NtuControlCondition
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.contextMenuStripMoveUp;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.buttonConditionProperties);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.typeComboBox1);
            this.Controls.Add(this.checkBoxActive);
            this.Name = "NtuControlCondition";
            this.contextMenuStripMoveUp.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox checkBoxActive;
        private Cysaren.DataModel.UserControls.TypeComboBox typeComboBox1;
        private System.Windows.Forms.Button buttonConditionProperties;
        private System.Windows.Forms.ToolTip toolTipPropertyDropDown;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripMoveUp;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMoveUp;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMoveDown;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRemove;
    }
}
