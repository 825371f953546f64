/*
 * A WinForms control that builds one filter over sensor data: the user picks a property of the
 * data type, a comparison operator, and a value in an editor suited to that property's type. Each
 * edit is written into a SensorDataFilterObject, which is handed to
 * ConfiguredObjects.Instance.ProcessFilterObjects. The use-filter checkbox lives in the parent
 * control: it is read through CheckBoxState and set through UpdateCheckBox. When ConfiguredObjects
 * reports a processed sensor data filter, the control reloads its settings from that sensor, but
 * only when the sensor differs from the last one seen. The FilterObject.Suppress flag and
 * SuppressUpdating keep the control from processing the filter while its inputs are being
 * refilled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms.Design;

using Cysaren.ComponentModel;
using Cysaren.DataModel;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.UserControls;
using Cysaren.ExtensionMethods;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Model;
using Cysaren.Utils;
using Cysaren.DataModel.Utils;


namespace Cysaren.ServerSentinel.GUI.UserControls
{
	/// <summary>
	/// Handles the display and the input of settings for the filtering of objects. In ServerSentinel, the GUI for filtering
	/// of SensorData to be displayed.
	/// </summary>
	public class UserControlFilterObjects : UserControl, ISupportInitialize
	{
        #region Member definitions...
		
		/// <summary>
		/// Value editor built by AnalyzeType for the selected property's type. It is replaced and
		/// disposed whenever the property changes, read by OnTypeControlValueChanged and written by
		/// OnValueChanged.
		/// </summary>
		private Control m_TypeControl;
		/// <summary>
		/// Raised while the selection handlers write to the filter object; derived classes see it
		/// through SuppressPropertyChanged.
		/// </summary>
		private bool m_SuppressPropertyChanged = false;
		/// <summary>
		/// While true, OnTypeControlValueChanged stores the editor's value without processing the
		/// filter. OnComparisonSelectedIndexChanged holds it so that it can make a single
		/// ProcessFilterObjects call itself.
		/// </summary>
		private bool m_SuppressUpdating = false;
		private bool m_Initialized = false;
		/// <summary>
		/// Set between BeginInit and EndInit; while it is set, the property and operator selection
		/// handlers return at once.
		/// </summary>
		private bool m_Initializing = false;
		
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public event EventHandler SelectedPropertyNameChanged;
        /// <summary>
        /// Starts as an empty filter and is replaced with a fresh instance whenever a different
        /// sensor is loaded.
        /// </summary>
        private SensorDataFilterObject m_FilterObject = new SensorDataFilterObject();
        private RemoteResource m_RemoteResource;
        /// <summary>
        /// Owner that holds the use-filter checkbox. While it is null, CheckBoxState reads false
        /// and UpdateCheckBox does nothing.
        /// </summary>
        private UserControlFilterSensorData m_ParentUserControl = null;

        private System.ComponentModel.IContainer components;
        private TypeComboBox typeComboBox;
        private System.Windows.Forms.Panel panelForValueControl;
        private ConditionOperatorExcludedEnumComboBox comboComparison;
        private Cysaren.Utils.RemoteResource remoteResourceOperators;
        private Cysaren.Utils.RemoteResource remoteResourceSensorEdit;
        private Cysaren.Utils.RemoteResource remoteResourceBoolean;

        #endregion
		
        #region Propertys...
		
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public Type Datatype
		{
			get { return this.typeComboBox.Type; }
			set
			{
				// Setting the type refills the property list. AnalyzeType then fits the operator
				// list and the value editor to whichever property is now selected.
				this.typeComboBox.Type = value;
				this.AnalyzeType();
			}
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public Type SelectedPropertyType
		{
            get {
                // Returns null when no type or no property is selected; otherwise it resolves the
                // property by name through reflection on Datatype.
                if (this.Datatype == null)
                    return null;
                if (this.SelectedPropertyName == null)
                    return null;

                PropertyInfo pi;
                
                pi = this.Datatype.GetProperty(this.SelectedPropertyName);

                return pi.PropertyType;
            }
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        protected bool SuppressPropertyChanged
        {
            get { return this.m_SuppressPropertyChanged; }
            set { this.m_SuppressPropertyChanged = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        protected bool SuppressUpdating
        {
            get { return this.m_SuppressUpdating; }
            set { this.m_SuppressUpdating = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected bool Initialized { get { return this.m_Initialized; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected bool Initializing { get { return this.m_Initializing; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public string SelectedPropertyName
        {
            get { return this.typeComboBox.SelectedProperty; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual SensorDataFilterObject FilterObject
        {
            get { return this.m_FilterObject; }
            private set {
                // Replacing the filter also pushes its Active flag to the parent's checkbox.
                this.m_FilterObject = value;
                this.UpdateCheckBox(this.m_FilterObject.Active);
            }
        }

        /// <summary>
        /// Access tot the RemoteResource instance used for binding ToolTip and Texts of this control to text resources
        /// in an assembly.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RemoteResource RemoteResource
        {
            get { return this.m_RemoteResource; }
            set { this.m_RemoteResource = value; }
        }

        /// <summary>
        /// Access to the owner user control
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UserControlFilterSensorData ParentUserControl
        {
            get { return this.m_ParentUserControl; }
            set { this.m_ParentUserControl = value; }
        }

        /// <summary>
        /// Access tot the underlying PropertyInfo
        /// </summary>
        public PropertyInfo SelectedPropertyInfo
        {
            get
            {
                // Same lookup as SelectedPropertyType, but returns the PropertyInfo itself, which
                // ConditionGUIHelper receives when the editor is built.
                if (this.Datatype == null)
                    return null;
                if (this.SelectedPropertyName == null)
                    return null;
                else
                return this.Datatype.GetProperty(this.SelectedPropertyName);
            }
        }

        #endregion

        #region Constructors...
		
		public UserControlFilterObjects()
		{
			this.InitializeComponent();

            if (ConfiguredObjects.Instance != null)
            {
                // Subscribes so that a sensor's stored filter is shown when that sensor is loaded.
                // Dispose removes the same handler.
                ConfiguredObjects.Instance.SensorDataFilterProcessed += new EventHandler(this.OnSensorDataFilterProcessed);
            }
            
            // The constructor that takes an owner runs this one before setting ParentUserControl,
            // so CheckBoxState is false here. The filter therefore starts inactive, with all three
            // inputs disabled.
            this.FilterObject.Active = this.CheckBoxState;
            this.typeComboBox.Enabled = CheckBoxState;
            this.comboComparison.Enabled = CheckBoxState;
            this.panelForValueControl.Enabled = CheckBoxState;
		}

        public UserControlFilterObjects(UserControlFilterSensorData pUserControl)
            : this()
        {
            this.ParentUserControl = pUserControl;
        }

        #endregion
		
        #region Event handler...

        /// <summary>
        /// Mirrors changes to the shared filter settings on ConfiguredObjects into the controls,
        /// chosen by the changed property's name. An operator change also rebuilds the value editor
        /// through AnalyzeType.
        /// </summary>
        private void OnInstancePropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            switch (pArgs.PropertyName)
            {
                case SensorControlRegistry.ChangedIsFilterActive:
                    this.UpdateCheckBox(ConfiguredObjects.Instance.IsFilterActive);
                    break;

                case SensorControlRegistry.ChangedFilterProperty:
                    this.typeComboBox.SelectedProperty = ConfiguredObjects.Instance.FilterProperty;
                    break;

                case SensorControlRegistry.ChangedFilterOperator:
                    this.comboComparison.SelectedEnumAsText = ConfiguredObjects.Instance.FilterOperator;
                    this.AnalyzeType();
                    break;

                case SensorControlRegistry.ChangedFilterValue:
                    this.OnValueChanged(ConfiguredObjects.Instance.FilterValue);
                    break;

            }
        }

        /// <summary>
        /// Runs after ConfiguredObjects has processed a sensor data filter. The reload happens only
        /// when the sensor's Id differs from the last sensor's Id, so repeated events for the same
        /// sensor leave the current inputs untouched.
        /// </summary>
        internal void OnSensorDataFilterProcessed(object pSender, EventArgs pArgs)
        {
            Sensor sensor;
            sensor = ConfiguredObjects.Instance.SensorDataFilter;

            if (sensor == null)
                return;

            if (this.m_LastSensor == null || !this.m_LastSensor.Id.Equals (sensor.Id))
            {
                SortableBindingList<SensorData> list;
                list = ConfiguredObjects.Instance.SensorDataCollection;
                
                Type dataType;
                // With an empty collection, the type comes from a fresh sensor data object created
                // by the sensor, so the property list can still be filled.
                if (list.Count <= 0)
                    dataType = sensor.CreateSensorData().GetType();
                else
                    dataType = list[0].GetType();

                this.FilterObject = new SensorDataFilterObject();
                
                if (sensor.FilterActive)
                {
                    try
                    {
                        // Suppress stays set while the inputs are filled, so the selection
                        // handlers and UpdateFiltersOfComparisonComboBox return early instead of
                        // acting on a half-built filter. The stored settings are then copied in,
                        // and one refiltering is forced.
                        this.FilterObject.Suppress = true;
                        this.UpdateCheckBox(true);
                        this.typeComboBox.Type = dataType;
                        this.typeComboBox.SelectedProperty = sensor.FilterProperty;
                        this.AnalyzeType();
                        this.comboComparison.SelectedEnumAsText = sensor.FilterOperator.ToString();
                        this.FilterObject.Active = sensor.FilterActive;
                        this.FilterObject.Operator = sensor.FilterOperator;
                        this.FilterObject.Property = sensor.FilterProperty;
                        this.FilterObject.Value = sensor.FilterValue;
                        this.FilterObject.Suppress = false;

                        ConfiguredObjects.Instance.SensorDataForceRefiltering();
                    }
                    catch (Exception)
                    {
                        // If any restoring step throws, only the type is shown and the checkbox is
                        // cleared.
                        this.Datatype = dataType;
                        this.UpdateCheckBox(false);
                    }
                }
                else
                {
                    this.Datatype = dataType;
                    this.UpdateCheckBox(false);
                }
            }

            // Stored even when the sensor's filter is inactive, so the next event for the same
            // sensor skips the reload.
            this.m_LastSensor = sensor;
        }

		/// <summary>
		/// ISupportInitialize pair: the selection handlers ignore changes between BeginInit and
		/// EndInit, and EndInit marks the control as initialized.
		/// </summary>
		public void BeginInit()
		{
			this.m_Initializing = true;
		}

		public void EndInit()
		{
			this.m_Initializing = false;
			this.m_Initialized = true;
		}
		
		#endregion
		
		#region Methods...
		
		/// <summary>
		/// Limits the operator list to operators that fit the property type: string gives Text,
		/// DateTime gives DateTime, enums and bool give Enum, numeric types give Numeric, and
		/// anything else gives Default. For example, a bool property fails the string, DateTime and
		/// Enum checks and then lands on Enum through the bool branch. Nothing changes while
		/// Suppress is set or no property is selected.
		/// </summary>
		private void UpdateFiltersOfComparisonComboBox()
		{
			if (this.FilterObject.Suppress)
				return;
			
			Type propertyType = this.SelectedPropertyType;
			if (propertyType == null)
				return;
			
			if (typeof(string).IsAssignableFrom(propertyType))
				this.comboComparison.ConditionFilter = ConditionFilter.Text;
			else if (typeof(DateTime).IsAssignableFrom(propertyType))
				this.comboComparison.ConditionFilter = ConditionFilter.DateTime;
			else if (typeof(Enum).IsAssignableFrom(propertyType))
				this.comboComparison.ConditionFilter = ConditionFilter.Enum;
			else if (typeof(bool).IsAssignableFrom(propertyType))
				this.comboComparison.ConditionFilter = ConditionFilter.Enum;
			else if (propertyType.IsNumeric())
				this.comboComparison.ConditionFilter = ConditionFilter.Numeric;
			else
				this.comboComparison.ConditionFilter = ConditionFilter.Default;
		}
		
        /// <summary>
        /// Analyzes the selected property of the src class
        /// </summary>
		protected void AnalyzeType()
		{	
			// The operator list is refreshed first; if no property type can be resolved, the
			// current editor is left in place.
			UpdateFiltersOfComparisonComboBox();
			
			Type propertyType = this.SelectedPropertyType;
			if (propertyType == null)
				return;
			
			// Raised while the editor is swapped, so the selection handlers return early until the
			// new editor is in place.
			this.FilterObject.Suppress = true;
			
			this.panelForValueControl.SuspendLayout();
			// The old editor is removed and disposed first, so the panel holds only one value
			// editor.
			if (this.m_TypeControl != null)
			{
				this.panelForValueControl.Controls.Remove(this.m_TypeControl);
				this.m_TypeControl.Dispose();
			}
			
			// ConditionGUIHelper chooses the editor for the property type and wires that editor's
			// value-changed event to OnTypeControlValueChanged.
			this.m_TypeControl = ConditionGUIHelper.AnalyzeType(this.SelectedPropertyType, null, new EventHandler(this.OnTypeControlValueChanged), this.remoteResourceBoolean, this.SelectedPropertyInfo, true);
			this.m_TypeControl.Dock = DockStyle.Fill;
			this.m_TypeControl.TabIndex = 4;
			this.m_TypeControl.TabStop = true;
			
			// ValueType is set before the initial read below, so the new editor's starting value
			// is taken into the filter object.
			this.FilterObject.ValueType = propertyType;
			OnTypeControlValueChanged(null, null);
			this.panelForValueControl.Controls.Add(this.m_TypeControl);
			this.panelForValueControl.ResumeLayout(true);
			
			this.FilterObject.Suppress = false;
		}

        /// <summary>
        /// For any value type other than string, lets through only the keys that RegexHelper
        /// accepts as numeric.
        /// </summary>
        private void OnTextBoxKeyDown(object pSender, KeyEventArgs pArgs)
        {
            if (this.FilterObject.ValueType != null)
            {
                // if type not string -> is numeric
                if (this.FilterObject.ValueType != typeof(string))
                {
                    if (RegexHelper.IsKeyNumeric(pArgs.KeyCode))
                        pArgs.SuppressKeyPress = false;
                    else
                        pArgs.SuppressKeyPress = true;
                }
            }
        }

        /// <summary>
        /// Supplies the assembly that contains Sensor as the resource source; all three
        /// RemoteResource components use this handler.
        /// </summary>
        private void OnRemoteResourceOperatorsRemoteAssembly(object pSender, RemoteResource.RemoteAssemblyEventArgs pArgs)
        {
            pArgs.RemoteAssembly = typeof(Sensor).Assembly;
        }

        /// <summary>
        /// Takes the value of the type control into the filter object and, unless the SuppressUpdating property is set,
        /// passes the filter object to the ConfiguredObjects instance for filtering.
        /// </summary>
        private void OnTypeControlValueChanged(object pSender, EventArgs pArgs)
        {
            if (this.FilterObject == null)
                return;

            // A null or empty editor value leaves the previous filter value in place rather than
            // clearing it.
            string value = ConditionGUIHelper.OnTypeControlValueChanged(this.m_TypeControl);
            if (!string.IsNullOrEmpty(value))
                this.FilterObject.Value = value;

            if (this.SuppressUpdating)
                return;

            ConfiguredObjects.Instance.ProcessFilterObjects(this.FilterObject);
        }

        /// <summary>
        /// Writes a value into the current editor according to the editor's kind. The enum branch
        /// uses pValue; the other branches read FilterObject.Value. A boolean editor is set to true
        /// only when the stored text is exactly "True", and a date is parsed with the current
        /// culture.
        /// </summary>
        private void OnValueChanged(object pValue)
        {
            if (this.FilterObject == null)
                return;
            
            if (this.m_TypeControl is EnumComboBox)
            {
                EnumComboBox enumComboBox = this.m_TypeControl as EnumComboBox;
                enumComboBox.SelectedEnum = pValue;
                return;
            }

            if (this.m_TypeControl is BooleanComboBox)
            {
                BooleanComboBox booleanComboBox = this.m_TypeControl as BooleanComboBox;
                booleanComboBox.TrueSelected = this.FilterObject.Value.ToString().Equals("True");
                return;
            }

            if (this.m_TypeControl is DateTimePicker)
            {
                DateTimePicker dateTimePicker = this.m_TypeControl as DateTimePicker;
                dateTimePicker.Value = DateTime.Parse(this.FilterObject.Value.ToString(), System.Globalization.CultureInfo.CurrentCulture);
                return;
            }

            if (this.m_TypeControl is TextBox)
            {
                TextBox textBox = this.m_TypeControl as TextBox;
                textBox.Text = this.FilterObject.Value;
                return;
            }
        }

        /// <summary>
        /// Takes the selected field into the filter object and passes it on for filtering
        /// </summary>
        protected virtual void OnPropertyNameSelectedIndexChanged(object pSender, EventArgs pArgs)
        {
            // Returns early during initialization, when the selection equals the property already
            // in the filter, and while Suppress is set.
            if (this.Initializing)
                return;

            if (this.typeComboBox.SelectedProperty != null && this.typeComboBox.SelectedProperty.Equals(this.FilterObject.Property))
                return;

            if (this.FilterObject != null && this.FilterObject.Suppress)
                return;

            // Change events on ConfiguredObjects are held off while the property is stored and the
            // editor is rebuilt, then released before a single ProcessFilterObjects call.
            ConfiguredObjects.Instance.SuppresChangeEvent = true;
            
            if (this.FilterObject != null)
            {
                this.SuppressPropertyChanged = true;

                string propertyName = this.typeComboBox.SelectedProperty;
                if (propertyName != null)
                    this.FilterObject.Property = propertyName;

                this.SuppressPropertyChanged = false;
            }
            
            AnalyzeType();
            ConfiguredObjects.Instance.SuppresChangeEvent = false;
            ConfiguredObjects.Instance.ProcessFilterObjects(this.FilterObject);
        }

        private void OnComparisonSelectedIndexChanged(object pSender, EventArgs pArgs)
        {

            if (this.Initializing)
                return;

            // Choosing the operator that is already set does nothing.
            if (this.FilterObject.Operator == (ConditionOperator)this.comboComparison.SelectedEnum)
                return;

            // The value is cleared so that the read below refills it from the current editor;
            // SuppressUpdating keeps that read from processing the filter, leaving one
            // ProcessFilterObjects call.
            this.FilterObject.Value = null;

            if (this.FilterObject != null)
            {
                this.SuppressPropertyChanged = true;
                this.SuppressUpdating = true;
                this.FilterObject.Operator = (ConditionOperator)this.comboComparison.SelectedEnum;

                this.SuppressPropertyChanged = false;
            }

            this.OnTypeControlValueChanged(null, null);
            ConfiguredObjects.Instance.ProcessFilterObjects(this.FilterObject);

            this.SuppressUpdating = false;
        }

        protected void OnSelectedPropertyNameChanged()
        {
            if (SelectedPropertyNameChanged != null)
                SelectedPropertyNameChanged(this, new EventArgs());
        }

        /// <summary>
        /// Copies the parent's checkbox state into the filter and into
        /// ConfiguredObjects.IsFilterActive, then processes the filter. Unchecking also forces
        /// refiltering. Finally, the three inputs are enabled only while the box is checked.
        /// </summary>
        public void OnCheckBoxUseFilterCheckedChanged(object pSender, System.EventArgs pArgs)
        {
            this.FilterObject.Active = this.CheckBoxState;
            ConfiguredObjects.Instance.IsFilterActive = this.FilterObject.Active;
            ConfiguredObjects.Instance.ProcessFilterObjects(this.FilterObject);

            if (!this.CheckBoxState)
                ConfiguredObjects.Instance.SensorDataForceRefiltering();

            this.typeComboBox.Enabled = CheckBoxState;
            this.comboComparison.Enabled = CheckBoxState;
            this.panelForValueControl.Enabled = CheckBoxState;
        }

        /// <summary>
        /// Forwards the requested state to the parent's checkbox; it does nothing when there is no
        /// parent.
        /// </summary>
        private void UpdateCheckBox(bool pValue)
        {
            if (this.ParentUserControl != null)
                this.ParentUserControl.ActivateFilter(pValue);
        }

        private Sensor m_LastSensor;

        /// <summary>
        /// The parent's filter state, or false when there is no parent.
        /// </summary>
        private bool CheckBoxState
        {
            get
            {
                if (this.ParentUserControl != null)
                    return this.ParentUserControl.GetFilterState();
                return false;
            }
        }

        #endregion
		
		#region Control initialization...
		
		/// <summary>
		/// Unsubscribes from ConfiguredObjects.Instance so that the shared instance no longer calls
		/// into a disposed control. A new delegate for the same method and target removes the one
		/// added in the constructor.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) 
			{
				if (ConfiguredObjects.Instance != null)
					ConfiguredObjects.Instance.SensorDataFilterProcessed -= new EventHandler(this.OnSensorDataFilterProcessed);
				if (this.components != null)
					this.components.Dispose();
			}

			base.Dispose (disposing);
		}
		
		/// <summary>
		/// Builds the three inputs and three resource components, with text and layout taken from
		/// the resources. The comparison combo gets twelve resource strings as initial items, the
		/// selection events of both combos are wired to their handlers here, and all three
		/// RemoteResource components load from the assembly that contains Sensor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlFilterObjects));
            this.typeComboBox = new TypeComboBox();
            this.panelForValueControl = new System.Windows.Forms.Panel();
            this.comboComparison = new ConditionOperatorExcludedEnumComboBox();
            this.remoteResourceOperators = new Cysaren.Utils.RemoteResource();
            this.remoteResourceSensorEdit = new Cysaren.Utils.RemoteResource();
            this.remoteResourceBoolean = new Cysaren.Utils.RemoteResource();
            this.SuspendLayout();
            // 
            // typeComboBox
            // 
            this.typeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.typeComboBox, "typeComboBox");
            this.typeComboBox.Name = "typeComboBox";
            this.typeComboBox.PropertyFound = true;
            this.typeComboBox.ToolTipControl = null;
            this.typeComboBox.Type = null;
            this.typeComboBox.SelectedIndexChanged += new System.EventHandler(this.OnPropertyNameSelectedIndexChanged);
            // 
            // panelForValueControl
            // 
            resources.ApplyResources(this.panelForValueControl, "panelForValueControl");
            this.panelForValueControl.Name = "panelForValueControl";
            // 
            // comboComparison
            // 
            this.comboComparison.ConditionFilter = Cysaren.DataModel.UserControls.ConditionFilter.Default;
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
            resources.ApplyResources(this.comboComparison, "comboComparison");
            this.comboComparison.Name = "comboComparison";
            this.comboComparison.RemoteResource = this.remoteResourceOperators;
            this.comboComparison.SelectedEnumAsText = null;
            this.comboComparison.SelectedIndexChanged += new System.EventHandler(this.OnComparisonSelectedIndexChanged);
            // 
            // remoteResourceOperators
            // 
            this.remoteResourceOperators.StringResourceBasename = "Jam.ServerSentinel.Core.Sensors.Strings_de";
            this.remoteResourceOperators.RemoteAssembly += new System.EventHandler<Cysaren.Utils.RemoteResource.RemoteAssemblyEventArgs>(this.OnRemoteResourceOperatorsRemoteAssembly);
            // 
            // remoteResourceSensorEdit
            // 
            this.remoteResourceSensorEdit.StringResourceBasename = "Jam.DataModel.UserControls.ConditionEdit";
            this.remoteResourceSensorEdit.RemoteAssembly += new System.EventHandler<Cysaren.Utils.RemoteResource.RemoteAssemblyEventArgs>(this.OnRemoteResourceOperatorsRemoteAssembly);
            // 
            // remoteResourceBoolean
            // 
            this.remoteResourceBoolean.StringResourceBasename = "Jam.DataModel.UserControls.Strings_de";
            this.remoteResourceBoolean.RemoteAssembly += new System.EventHandler<Cysaren.Utils.RemoteResource.RemoteAssemblyEventArgs>(this.OnRemoteResourceOperatorsRemoteAssembly);
            // 
            // UserControlFilterObjects
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboComparison);
            this.Controls.Add(this.panelForValueControl);
            this.Controls.Add(this.typeComboBox);
            this.Name = "UserControlFilterObjects";
            this.ResumeLayout(false);

        }
		
		#endregion
    }
}
