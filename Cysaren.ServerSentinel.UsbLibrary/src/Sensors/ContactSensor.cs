namespace Cysaren.ServerSentinel.UsbLibrary.Sensors
{
    #region using

    using System.Collections;
    using System.ComponentModel;
    using System.Globalization;
    using ExtensionMethods;
    using NHibernate.Mapping.Attributes;
    using DataModel.Attributes;
    using System;
    using TemplateEngine;
    using Core = ServerSentinel.Core;
    using DM = DataModel;
    using Utils;
    using Cleware;
    using Core.Group;
    using Core.Sensors;
    using DataModel.Conditions;
    using DataModel.Sensors;
    using Core.Configuration;

    #endregion

    /// <summary>
    /// Represents a contactSensor.
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof(Core.Sensors.Sensor))]
    [SentinelObject(Group = SensorGroupEnum.General, HelpUrl = @"Sensors_USBContactSensor.html")]
    [SensorEditor(typeof(SensorControls.EditContactSensor))]
    [Key(1, Column = "Sensor_Id")]
    public class ContactSensor : Core.Sensors.Sensor
    {
        #region const

        /// <summary>
        /// Name of the <see cref="AggregationModeIndex"/> Property.
        /// </summary>
        private const string cAggregationMode = "AggregationMode";

        /// <summary>
        /// Name of the <see cref="ContactPort"/> Property.
        /// </summary>
        private const string cContactPort = "ContactPort";

        /// <summary>
        /// Name of the <see cref="RefreshInterval"/> Property.
        /// </summary>
        private const string cRefreshInterval = "RefreshInterval";

        /// <summary>
        /// Name of the <see cref="SerialNumber"/> Property.
        /// </summary>
        private const string cSerialNumber = "SerialNumber";

        #endregion

        #region Fields

        /// <summary>
        /// Internal storage for the Property <see cref="AggregationModeIndex"/>.
        /// </summary>
        private int m_AggregationModeIndex;

        /// <summary>
        /// Internal storage for the Property <see cref="ContactPort"/>.
        /// </summary>
        private int m_ContactPort;

        /// <summary>
        /// Internal storage for the Property <see cref="Device"/>.
        /// </summary>
        private ClewareSwitchDeviceBase m_Device;

        /// <summary>
        /// Internal storage for the Property <see cref="RefreshInterval"/>.
        /// </summary>
        private int m_RefreshInterval = 500;

        /// <summary>
        /// Internal storage for the Property <see cref="SerialNumber"/>.
        /// </summary>
        private long m_SerialNumber;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the AggregationMode.
        /// </summary>
        /// <value>The AggregationMode.</value>
        [TemplateEngineSource(typeof(ContactSensor), cAggregationMode, "Sensor")]
        [LocalizedDisplayName(typeof(ContactSensor), cAggregationMode)]
        [LocalizedDescription(typeof(ContactSensor), "AggregationMode_Description")]
        public virtual AggregationMode AggregationMode
        {
            get { return (AggregationMode) AggregationModeIndex; }
            set { AggregationModeIndex = (int) value; }
        }

        /// <summary>
        /// Gets or sets the AggregationModeIndex.
        /// </summary>
        /// <value>The AggregationModeIndex.</value>
        [Browsable(false)]
        [ReadOnly(true)]
        [Property(Name = cAggregationMode)]
        public virtual int AggregationModeIndex
        {
            get { return m_AggregationModeIndex; }
            set { m_AggregationModeIndex = value; }
        }

        /// <summary>
        /// Gets or sets the ContactPort.
        /// </summary>
        /// <value>The ContactPort.</value>
        [TemplateEngineSource(typeof(ContactSensor), cContactPort, "Sensor")]
        [Property]
        [LocalizedDisplayName(typeof(ContactSensor), cContactPort)]
        [LocalizedDescription(typeof(ContactSensor), "ContactPort_Description")]
        public virtual int ContactPort
        {
            get { return m_ContactPort; }
            set { m_ContactPort = value; }
        }

        /// <summary>
        /// Gets the ClewareSwitchDeviceBase.
        /// </summary>
        /// <value>The ClewareSwitchDeviceBase.</value>
        private ClewareSwitchDeviceBase Device
        {
            get
            {
                if( m_Device == null )
                {
                    m_Device = ClewareApi.Instance.GetDevice<ClewareSwitchDeviceBase>( m_SerialNumber );
                }

                return m_Device;
            }
        }

        /// <summary>
        /// Gets or sets the RefreshInterval.
        /// </summary>
        /// <value>The RefreshInterval.</value>
        [TemplateEngineSource(typeof(ContactSensor), cRefreshInterval, "Sensor")]
        [Property]
        [LocalizedDisplayName(typeof(ContactSensor), cRefreshInterval)]
        [LocalizedDescription(typeof(ContactSensor), cRefreshInterval + "_Description")]
        public virtual int RefreshInterval
        {
            get { return m_RefreshInterval; }
            set { m_RefreshInterval = value; }
        }

        /// <summary>
        /// Gets or sets the SerialNumber.
        /// </summary>
        /// <value>The SerialNumber.</value>
        [TemplateEngineSource(typeof(ContactSensor), cSerialNumber, "Sensor")]
        [Property(Length = 10, Type = "Int64")]
        [ImportantProperty]
        [ReadOnly(true)]
        [LocalizedDisplayName(typeof(ContactSensor), cSerialNumber)]
        [LocalizedDescription(typeof(ContactSensor), cSerialNumber + "_Description")]
        public virtual long SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Name of the property the expression reads (e.g. <c>PROP_NAME(c => c.SerialNumber)</c>).
        /// </summary>
        public static string PROP_NAME(System.Linq.Expressions.Expression<Func<ContactSensor, object>> pProperty)
        {
            var body = pProperty.Body as System.Linq.Expressions.UnaryExpression;
            return ((System.Linq.Expressions.MemberExpression)(body != null ? body.Operand : pProperty.Body)).Member.Name;
        }

        /// <summary>
        /// Checks the state of the specified Sensor according
        /// to this instance.
        /// </summary>
        /// <returns>CheckResult.</returns>
        public override CheckResult Check()
        {
            ResetSensorData();

            if( SerialNumber == 0 )
            {
                return new CheckResult(Properties.Resources.NoDeviceDefined, SensorStatus.ERROR);
            }

            var sensorData = SensorData as ContactSensorData;
            sensorData.ContactStatus = ContactStatusEnumeration.Unknown;

            try
            {
                var contactDevice = Device as ClewareContactDevice;
                if( contactDevice != null )
                {
                    sensorData.ContactStatus = contactDevice.State == ContactState.Closed
                                                   ? ContactStatusEnumeration.True
                                                   : ContactStatusEnumeration.False;
                    return new CheckResult(SensorStatus.OK);
                }

                var device = Device as ClewareIo16Device;
                if( device == null )
                    return new CheckResult("Got impossible value for AggregationMode", SensorStatus.ERROR);

                switch( AggregationMode )
                {
                    case AggregationMode.NONE:
                        sensorData.ContactStatus = device.ReadState((ContactId) ContactPort) == ContactState.Closed
                                                       ? ContactStatusEnumeration.True
                                                       : ContactStatusEnumeration.False;
                        break;
                    case AggregationMode.AND:
                        {
                            BitArray states = device.ReadStates();
                            sensorData.ContactStatus = states.Any<bool>(x => x == false)
                                                           ? ContactStatusEnumeration.False
                                                           : ContactStatusEnumeration.True;
                        }
                        break;
                    case AggregationMode.OR:
                        {
                            BitArray states = device.ReadStates();
                            sensorData.ContactStatus = states.Any<bool>(x => x == true)
                                                           ? ContactStatusEnumeration.True
                                                           : ContactStatusEnumeration.False;
                        }
                        break;
                    default:
                        return new CheckResult("Got impossible value for AggregationMode", SensorStatus.ERROR);
                }
            }
            catch (ClewareException exception)
            {
                return new CheckResult(exception.Message, exception, SensorStatus.ERROR);
            }
            
            return new CheckResult(SensorStatus.OK);
        }

        /// <summary>
        /// Creates a Condition object defining default behavior for this specific sensor implementation. Sensors should
        /// instantiate an object of a Condition derived class with appropriate initialization. May return null if no default
        /// condition is avaiable (this is the default behavior).
        /// </summary>
        /// <returns>
        /// A Condition to be used as default behavior by this sensor. Null if no default condition is avaiable.
        /// </returns>
        public override Condition CreateDefaultCondition()
        {
            var condition = new ConditionRelation();
            condition.Name = Condition.DefaultConditionName;
            condition.Description = string.Format(CultureInfo.CurrentCulture,
                                                  Condition.DefaultConditionDescription, Name,
                                                  GetType().Name);

            condition.PropertyName = "ContactStatus";
            condition.Operator = ConditionOperator.Equal;
            condition.Value = ContactStatusEnumeration.True.ToString();

            condition.AssociatedActions.Add( Core.Configuration.DefaultConfiguration.DefaultMailAction );

            return condition;
        }

        /// <summary>
        /// Creates the sensor data.
        /// </summary>
        /// <returns></returns>
        public override SensorData CreateSensorData()
        {
            return new ContactSensorData();
        }

        #endregion
    }
}
