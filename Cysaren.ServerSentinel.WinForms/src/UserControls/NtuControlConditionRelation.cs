/*
 * Edits a relational condition in a WinForms user control: a combo box picks the comparison
 * operator, and a panel hosts a value editor that ConditionGUIHelper builds for the type of the
 * selected property. When the property or the operator changes, AnalyzeType narrows the operator
 * list to what fits the type, disposes the old editor and builds a new one whose changes are
 * written back to ConditionToEdit.Value. Changes raised by the condition flow the other way,
 * through OnConditionPropertyChanged, into the combo and the editor. Two flags keep these
 * directions apart: SuppresControlEvents stops UpdateStateOfControls, and
 * SuppressConditionPropertyChanged stops the condition's events from being fed back into the
 * controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Utils;
using Cysaren.Forms;
using Cysaren.DataModel.UserControls;
using Cysaren.Utils;
using Cysaren.ServerSentinel.GUI.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ExtensionMethods;


namespace Cysaren.ServerSentinel.GUI.UserControls
{
    /// <summary>
    /// Comparison and relational condition between sensor-data.
    /// </summary>
    public class NtuControlConditionRelation : NtuControlCondition
    {
        #region Property

        /// <summary>
        /// The relation-condition to edit.
        /// </summary>
        new public ConditionRelation ConditionToEdit
        {
            get
            {
                return (ConditionRelation)base.ConditionToEdit;
            }
            set
            {
                // The handler is detached from the previous condition before switching, so a
                // condition replaced here no longer drives this control; the base value is cleared
                // before the new one is stored.
                if (base.ConditionToEdit != null)
                {
                    base.ConditionToEdit.PropertyChangedEvents -= ConditionPropertyChanged;
                    base.ConditionToEdit = null;
                }
                base.ConditionToEdit = value;
                // The handler is attached only to a non-null value, so assigning null leaves the
                // control detached from any condition.
                if (base.ConditionToEdit != null)
                    base.ConditionToEdit.PropertyChangedEvents += ConditionPropertyChanged;
            }
        }

        private string m_Value;
        /// <summary>
        /// Gets Sets the value that is used in the comparison.
        /// </summary>
        public string Value
        {
            get { return m_Value; }
            set
            {
                m_Value = value;
            }
        }

        #endregion

        /// <summary>
        /// The control used to edit the value of the condition.
        /// </summary>
        private Control m_TypeControl;

        private IContainer components;
        private Panel panelForValueControl;
        private ConditionOperatorEnumComboBox comboComparison;
        private ToolTip toolTipConditionRelation;
        private RemoteResource remoteResourceOperators;
        private RemoteResource remoteResourceSensorEdit;
        private RemoteResource remoteResourceBoolean;


        /// <summary>
        /// Default-constructor.
        /// </summary>
        public NtuControlConditionRelation()
            : base()
        {
            // Initializes the components.
            InitializeComponent();

            // Sets the tooltip title.
            toolTipConditionRelation.ToolTipTitle = Resources.BalloonTooltipPropertyInformation;
        }

        /// <summary>
        /// This control will contain an controlcondition.
        /// </summary>
        /// <param name="pCondition"></param>
        public NtuControlConditionRelation(Condition pCondition) : this()
        {
            // Sets the control in suppress mode so it will
            // figures out how it type their childs contains.
            SuppresControlEvents = true;
            // The as-cast yields null for a condition that is not a ConditionRelation, which
            // leaves the control with no condition attached. While SuppresControlEvents is true,
            // UpdateStateOfControls returns at once, so this assignment does not rebuild the
            // controls before the flag is cleared again.
            ConditionToEdit = pCondition as ConditionRelation;
            SuppresControlEvents = false;
        }


        #region Protected Override Methods

        /// <summary>
        /// Analyzes the type and creates controls.
        /// </summary>
        /// <param name="pDataType"> The type to analyze. </param>
        protected override void AnalyzeType(Type pDataType)
        {
            // The operator filter is refreshed before the value editor is rebuilt, so the combo
            // only offers operators that suit the new type.
            base.AnalyzeType(pDataType);
            UpdateFiltersOfComparisonComboBox();
            // Layout is suspended while the editor is swapped; the finally block resumes it, also
            // on the early return when no property is selected.
            panelForValueControl.SuspendLayout();
            try
            {
                // Remove the existing (old) control.
                if (m_TypeControl != null)
                {
                    // The old editor is taken out of the panel, its tooltip is cleared and it is
                    // disposed, so each rebuild leaves at most one editor in the panel.
                    panelForValueControl.Controls.Remove(m_TypeControl);
                    toolTipConditionRelation.SetToolTip(m_TypeControl, null);
                    m_TypeControl.Dispose();
                    m_TypeControl = null;
                }
                // With no selected property the method returns with an empty panel, and the
                // options button keeps its previous visibility.
                if (SelectedPropertyType == null)
                {
                    return;
                }
                ConditionToEdit.RemoveAllEvents();
                // create a new control.
                m_TypeControl = ConditionGUIHelper.AnalyzeType(SelectedPropertyType, ConditionToEdit,
                    new EventHandler(OnTypeControlValueChanged), remoteResourceBoolean, SelectedPropertyInfo, false);

                // Only a NumberTextBox editor gets input validation, and only for Equal, NotEqual,
                // LargerThan and SmallerThan: with Operator = LargerThan validation is on, and
                // with any other operator it is off. OnComparisonSelectedIndexChanged repeats this
                // switch.
                NumberTextBox tNumberTextBox = m_TypeControl as NumberTextBox;
                if (tNumberTextBox != null)
                {
                    switch (ConditionToEdit.Operator)
                    {
                        case ConditionOperator.Equal:
                        case ConditionOperator.NotEqual:
                        case ConditionOperator.LargerThan:
                        case ConditionOperator.SmallerThan:
                            tNumberTextBox.ValidateInput = true;
                            break;
                        default:
                            tNumberTextBox.ValidateInput = false;
                            break;
                    }
                }

                // Set the dock type for the new control and add it.
                if (m_TypeControl != null)
                {
                  m_TypeControl.Dock = DockStyle.Fill;
                  toolTipConditionRelation.SetToolTip(m_TypeControl, Resources.SelectTheValueUsedToEvaluateTheCondition);
                  panelForValueControl.Controls.Add(m_TypeControl);
                }
                ConditionOptionsButton.Visible = true;
            }
            finally
            {
                panelForValueControl.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Handles the KeyDown event of the textbox.
        /// Checks if the user only enters a legal
        /// character.
        /// </summary>
        /// <param name="pSender"> Caller-object. </param>
        /// <param name="pArgs"> EventData. </param>
        private void OnTextBoxKeyDown(object pSender, KeyEventArgs pArgs)
        {
            // For a numeric property type, a key that RegexHelper does not accept as numeric is
            // dropped through SuppressKeyPress and never reaches the text box; for other types
            // every key passes.
            if (SelectedPropertyInfo.PropertyType.IsNumeric())
            {
                if (!RegexHelper.IsKeyNumeric(pArgs.KeyCode))
                {
                    pArgs.SuppressKeyPress = true;
                }
            }
        }


        /// <summary>
        /// Chooses which operators comboComparison offers. The checks run in order and the first
        /// match wins, so a property with DualPropertyAttribute gets the DualProperty filter
        /// whatever its type. Example: an int? property without the attribute is unwrapped to int,
        /// fails the string, exception-message, DateTime, Enum and bool checks, and gets Numeric; a
        /// type that matches nothing gets None.
        /// </summary>
        private void UpdateFiltersOfComparisonComboBox()
        {
            Type tType = SelectedPropertyType;
            if (tType == null)
                return;
            if (tType.IsGenericType)
            {
                // Nullable<T> is unwrapped to T, so DateTime? and bool? are filtered like DateTime
                // and bool.
                if (tType.GetGenericTypeDefinition() == typeof(Nullable<>))
                    tType = tType.GetGenericArguments()[0];
            }


            DualPropertyAttribute tDualPropertyAttribute = SelectedPropertyInfo.GetAttribute<DualPropertyAttribute>();
            if (tDualPropertyAttribute != null)
            {
                comboComparison.ConditionFilter = ConditionFilter.DualProperty;
                return;
            }
            if (typeof(string).IsAssignableFrom(tType))
            {
                comboComparison.ConditionFilter = ConditionFilter.All;
                return;
            }
            if (typeof(SensorCheckExceptionMessage).IsAssignableFrom(tType))
            {
                comboComparison.ConditionFilter = ConditionFilter.All;
                return;
            }
            if (typeof(DateTime).IsAssignableFrom(tType))
            {
                comboComparison.ConditionFilter = ConditionFilter.DateTime;
                return;
            }
            // typeof(Enum).IsAssignableFrom is true for every enum type, so all enums share the
            // equality-only filter with bool.
            if (typeof(Enum).IsAssignableFrom(tType))
            {
                comboComparison.ConditionFilter = ConditionFilter.OnlyBinaryEqual;
                return;
            }
            if (typeof(bool).IsAssignableFrom(tType))
            {
                comboComparison.ConditionFilter = ConditionFilter.OnlyBinaryEqual;
                return;
            }
            if (tType.IsNumeric())
            {
                comboComparison.ConditionFilter = ConditionFilter.Numeric;
                return;
            }
            // Any other type.
            comboComparison.ConditionFilter = ConditionFilter.None;
        }

        /// <summary>
        /// Sets the specified new value-text in the
        /// control used to edit a sensor-condition value.
        /// </summary>
        /// <param name="pNewValue"> The new text. </param>
        private void SetValue(String pNewValue)
        {
            // Writes the given text into the current editor. It relies on m_TypeControl having
            // been built for SelectedPropertyType by AnalyzeType.
            ConditionGUIHelper.SetValue(pNewValue, m_TypeControl, SelectedPropertyType, RemoteResource, remoteResourceBoolean);
        }

        /// <summary>
        /// Updates controls from the properties in the
        /// object that is passed to the UserControl.
        /// </summary>
        protected override void UpdateStateOfControls()
        {
            // Skipped entirely while SuppresControlEvents is set. Otherwise the editor is rebuilt
            // before the operator and value are loaded, because SetValue writes into whichever
            // m_TypeControl is current.
            if (SuppresControlEvents)
                return;
                base.UpdateStateOfControls();
                AnalyzeType(SelectedPropertyType);
                comboComparison.SelectedEnum = ConditionToEdit.Operator;
            SetValue(ConditionToEdit.Value);
        }

        /// <summary>
        /// Used when the used condition fires an event (data has changed).
        /// Updates the controls (related to data) in this object.
        /// </summary>
        /// <param name="pSender"> The caller-object. </param>
        /// <param name="pArgs"> EventData. </param>
        protected override void OnConditionPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            // Events are ignored while this control is already updating or writing the operator
            // itself, before the window handle exists, and when they arrive off the UI thread;
            // those are dropped rather than marshalled.
            if (SuppressConditionPropertyChanged)
                return;
            if (!this.IsHandleCreated)
                return;
            if (this.InvokeRequired)
                return;
            // The flag stays set while the controls are updated, so any condition event raised
            // during these updates is ignored instead of re-entering this method.
            SuppressConditionPropertyChanged = true;
            base.OnConditionPropertyChanged(pSender, pArgs);
            switch (pArgs.PropertyName)
            {
                // A new property name or value only reloads the editor text; an operator change
                // also moves the combo to the new operator. Other property names cause no update
                // here.
                case "PropertyName":
                case "Value":
                    SetValue(ConditionToEdit.Value);
                    break;
                case "Operator":
                    // Update the combo-controls to the new operator.
                    comboComparison.SelectedEnum = ConditionToEdit.Operator;
                    SetValue(ConditionToEdit.Value);
                    break;
                default:
                    break;
            }
            SuppressConditionPropertyChanged = false;
        }

        /// <summary>
        /// Handles the OnTypeControlValueChanged from the
        /// control created by AnalyzeType().
        /// </summary>
        /// <param name="pSender"> Caller-object. </param>
        /// <param name="pArgs"> EventData. </param>
        private void OnTypeControlValueChanged(object pSender, EventArgs pArgs)
        {
            // Without a condition, editor changes are not stored. Otherwise the helper reads the
            // editor's current content as text, and that text becomes the condition's value.
            if (ConditionToEdit == null)
                return;
            String tNewText = ConditionGUIHelper.OnTypeControlValueChanged(m_TypeControl);
            ConditionToEdit.Value = tNewText;
        }
        #endregion



        #region Public Methods
        /// <summary>
        /// Creates dynamically a new condition. UiControl must be used as a list item! (require datatype!).
        /// </summary>
        public void CreateCondition()
        {
            // Builds the editor for Datatype and then refreshes all controls; unless
            // SuppresControlEvents is set, UpdateStateOfControls runs AnalyzeType again, this time
            // for SelectedPropertyType.
            AnalyzeType(this.Datatype);
            UpdateStateOfControls();
        }
        #endregion

        #region Protected virtual methods

        /// <summary>
        /// Triggered when the selected PropertyName is changed.
        /// </summary>
        /// <param name="pSender"> Caller-Object. </param>
        /// <param name="pArgs"> EventArgs. </param>
        protected override void OnPropertyNameSelectedIndexChanged(object pSender, EventArgs pArgs)
        {
            // Ignored while Initializing. After the editor is rebuilt for the new property, its
            // content is written to ConditionToEdit.Value at once, so the condition does not keep
            // a value entered for the previous property; the base handler runs last.
            if (Initializing)
                return;
            AnalyzeType(this.Datatype);
            OnTypeControlValueChanged(this, new EventArgs());
            base.OnPropertyNameSelectedIndexChanged(pSender, pArgs);
        }



        /// <summary>
        /// Handles the event when the user switch comparison-type.
        /// </summary>
        /// <param name="pSender"> Caller. </param>
        /// <param name="pArgs"> EventData. </param>
        private void OnComparisonSelectedIndexChanged(object pSender, EventArgs pArgs)
        {

            if (Initializing)
                return;

            if (ConditionToEdit != null)
            {
                // The operator is written with SuppressConditionPropertyChanged set, so the
                // resulting Operator event is not fed back into the combo the user is changing.
                SuppressConditionPropertyChanged = true;
                ConditionToEdit.Operator = (ConditionOperator)comboComparison.SelectedEnum;
                SuppressConditionPropertyChanged = false;

                // An editor is built only if none exists yet; an existing editor is kept across
                // operator changes.
                if (m_TypeControl == null)
                {
                    AnalyzeType(this.SelectedPropertyType);
                }
            }
            OnSelectedComparisonTypeChanged();

            // For properties without DualPropertyAttribute the method ends here, and the
            // NumberTextBox validation keeps the state set when the editor was built; only dual
            // properties have it re-evaluated for the new operator.
            DualPropertyAttribute tDualPropertyAttribute = SelectedPropertyInfo.GetAttribute<DualPropertyAttribute>();
            if (tDualPropertyAttribute == null)
                return;

            NumberTextBox tNumberTextBox = m_TypeControl as NumberTextBox;
            if (tNumberTextBox != null)
            {
                switch (ConditionToEdit.Operator)
                {
                    case ConditionOperator.Equal:
                    case ConditionOperator.NotEqual:
                    case ConditionOperator.LargerThan:
                    case ConditionOperator.SmallerThan:
                        tNumberTextBox.ValidateInput = true;
                        break;
                    default:
                        tNumberTextBox.ValidateInput = false;
                        break;
                }
            }
        }
        #endregion

        private void OnRemoteResourceOperatorsRemoteAssembly(object pSender, RemoteResource.RemoteAssemblyEventArgs pArgs)
        {
            // Supplies the assembly that contains Sensor as the source of the strings;
            // InitializeComponent attaches this one handler to all three RemoteResource
            // components.
            pArgs.RemoteAssembly = typeof(Sensor).Assembly;
        }

        /// <summary>
        /// Releases the used resources.
        /// </summary>
        /// <param name="disposing"> True if managed resources should be disposed. </param>
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip, so disposing it releases the tooltip; the child
            // controls, including the current value editor in the panel, are disposed by the base
            // Control disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Creates the combo, the value panel, the tooltip and three RemoteResource components,
        /// loads layout and texts from this control's resources, and wires
        /// comboComparison.SelectedIndexChanged to OnComparisonSelectedIndexChanged. All three
        /// RemoteResource components use the same resource base name and the same assembly handler.
        /// The combo reads its operator texts through remoteResourceOperators, while
        /// remoteResourceBoolean is passed to ConditionGUIHelper in AnalyzeType and SetValue.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NtuControlConditionRelation));
            this.panelForValueControl = new System.Windows.Forms.Panel();
            this.comboComparison = new Cysaren.DataModel.UserControls.ConditionOperatorEnumComboBox();
            this.remoteResourceOperators = new Cysaren.Utils.RemoteResource();
            this.remoteResourceSensorEdit = new Cysaren.Utils.RemoteResource();
            this.remoteResourceBoolean = new Cysaren.Utils.RemoteResource();
            this.toolTipConditionRelation = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // panelForValueControl
            // 
            resources.ApplyResources(this.panelForValueControl, "panelForValueControl");
            this.panelForValueControl.Name = "panelForValueControl";
            this.toolTipConditionRelation.SetToolTip(this.panelForValueControl, resources.GetString("panelForValueControl.ToolTip"));
            // 
            // comboComparison
            // 
            resources.ApplyResources(this.comboComparison, "comboComparison");
            this.comboComparison.ConditionFilter = Cysaren.DataModel.UserControls.ConditionFilter.None;
            this.comboComparison.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboComparison.FormattingEnabled = true;
            this.comboComparison.Items.AddRange(new object[] {
            resources.GetString("comboComparison.Items"),
            resources.GetString("comboComparison.Items1"),
            resources.GetString("comboComparison.Items2"),
            resources.GetString("comboComparison.Items3"),
            resources.GetString("comboComparison.Items4"),
            resources.GetString("comboComparison.Items5"),
            resources.GetString("comboComparison.Items6"),
            resources.GetString("comboComparison.Items7"),
            resources.GetString("comboComparison.Items8"),
            resources.GetString("comboComparison.Items9"),
            resources.GetString("comboComparison.Items10"),
            resources.GetString("comboComparison.Items11")});
            this.comboComparison.Name = "comboComparison";
            this.comboComparison.RemoteResource = this.remoteResourceOperators;
            this.comboComparison.SelectedEnumAsText = null;
            this.toolTipConditionRelation.SetToolTip(this.comboComparison, resources.GetString("comboComparison.ToolTip"));
            this.comboComparison.SelectedIndexChanged += new System.EventHandler(this.OnComparisonSelectedIndexChanged);
            // 
            // remoteResourceOperators
            // 
            this.remoteResourceOperators.StringResourceBasename = "Jam.ServerSentinel.Core.Properties.Resources";
            this.remoteResourceOperators.RemoteAssembly += new System.EventHandler<Cysaren.Utils.RemoteResource.RemoteAssemblyEventArgs>(this.OnRemoteResourceOperatorsRemoteAssembly);
            // 
            // remoteResourceSensorEdit
            // 
            this.remoteResourceSensorEdit.StringResourceBasename = "Jam.ServerSentinel.Core.Properties.Resources";
            this.remoteResourceSensorEdit.RemoteAssembly += new System.EventHandler<Cysaren.Utils.RemoteResource.RemoteAssemblyEventArgs>(this.OnRemoteResourceOperatorsRemoteAssembly);
            // 
            // remoteResourceBoolean
            // 
            this.remoteResourceBoolean.StringResourceBasename = "Jam.ServerSentinel.Core.Properties.Resources";
            this.remoteResourceBoolean.RemoteAssembly += new System.EventHandler<Cysaren.Utils.RemoteResource.RemoteAssemblyEventArgs>(this.OnRemoteResourceOperatorsRemoteAssembly);
            // 
            // toolTipConditionRelation
            // 
            this.toolTipConditionRelation.IsBalloon = true;
            this.toolTipConditionRelation.ShowAlways = true;
            this.toolTipConditionRelation.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // NtuControlConditionRelation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboComparison);
            this.Controls.Add(this.panelForValueControl);
            this.MinimumSize = new System.Drawing.Size(0, 0);
            this.Name = "NtuControlConditionRelation";
            this.Controls.SetChildIndex(this.panelForValueControl, 0);
            this.Controls.SetChildIndex(this.comboComparison, 0);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
