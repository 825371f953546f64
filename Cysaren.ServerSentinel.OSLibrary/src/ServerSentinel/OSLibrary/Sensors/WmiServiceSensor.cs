/*
 * Monitors one Windows service through WMI, and is stored with NHibernate as a joined subclass of
 * WmiSensor. Check resets the sensor data and opens a WmiSession with the configured host and
 * credentials. It queries Win32_Service for the entry whose Name equals ServiceName and copies its
 * columns into the WmiServiceSensorData object made by CreateSensorData. For a started service it
 * reuses the same session for WmiProcessSensor's process and CPU queries. It then returns a
 * CheckResult whose status a default condition compares against OK to decide whether to send the
 * default mail action.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;

using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.sensorcontrols;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.ServerSentinel.OSLibrary.Actions;
using Cysaren.ServerSentinel.OSLibrary.Properties;
using Cysaren.ServerSentinel.OSLibrary.Sensors;
using Cysaren.SensorLibrary.SensorControls;
using Cysaren.TemplateEngine;
using Cysaren.Utils;

using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.OSLibrary.Sensors
{
    using Resources = Cysaren.ServerSentinel.OSLibrary.Properties.Resources;

    /// <summary>
    /// The editor, the joined-subclass mapping keyed on WmiSensor_Id, and the group and help page
    /// used for this sensor type.
    /// </summary>
    [SensorEditor(typeof(EditSensorWmiService))]
    [JoinedSubclass(ExtendsType = typeof(WmiSensor))]
    [NHibernate.Mapping.Attributes.Key(1, Column = "WmiSensor_Id")]
    [SentinelObject(Group=Core.Group.SensorGroupEnum.Process , HelpUrl = "Sensors_ServiceSensor.html")]
    public class WmiServiceSensor : WmiSensor, IProvideInitialSetup, IListService
    {
        /// <summary>
        /// Used both as the resource key for the localized display name and as the template engine
        /// source name of ServiceName.
        /// </summary>
        private const string cServiceName = "ServiceName";
        /// <summary>
        /// Holds the WMI column name "StartMode", which ProcessProperties reads to fill StartMode.
        /// </summary>
        private const string cMethodPropertyProcessId = "StartMode";
        /// <summary>
        /// Query template in which {0} takes the selected columns and {1} the service name, placed
        /// inside single quotes.
        /// </summary>
        private const string cWmiQuery = "select {0} from Win32_Service Where Name = '{1}'";
        private string m_ProcessName;

        //*********************************************************************
        [ImportantProperty]
        [LocalizedDisplayName(typeof(WmiServiceSensor), cServiceName)]
        [LocalizedDescription(typeof(WmiServiceSensor), "ServiceName_Description")]
        [Property(Length=255)]
        [TemplateEngineSource(typeof(WmiServiceSensor), cServiceName, EnumTemplateEngineDomain.Sensor)]
        public virtual string ServiceName
        {
            get { return m_ProcessName; }
            set 
            { 
                // Truncation to 255 characters matches the mapped column Length. The change is
                // raised after storing, so listeners see the truncated value.
                m_ProcessName = value.Truncate(255); 
                OnPropertyChanged("ServiceName"); 
            }
        }

        //*********************************************************************
        [TemplateEngineSource("Information", EnumTemplateEngineDomain.Sensor)]
        public override string Information
        {
            get
            {
                // With no service name, Information falls back to Description, and a null
                // Description is formatted as an empty string.
                if(!String.IsNullOrEmpty(ServiceName))
                    return String.Format(CultureInfo.CurrentCulture, Properties.Resources.MonitorsThe0Service, ServiceName);
                else
                    return String.Format(CultureInfo.CurrentCulture, Properties.Resources.Monitors0, Description ?? String.Empty);
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="WmiServiceSensor"/> class.
        /// </summary>
        public WmiServiceSensor()
        {
            // Points the base WMI settings at the Win32_Service class with a select-all query.
            ManagementPath = "Win32_Service";
            Query = @"Select * From Win32_Service";
        }

        /// <summary>
        /// Gives the job the oportunity to setup default values for maximum user comfort.
        /// </summary>
        /// <remarks>
        /// This method will be called immeadiatly after creation of the instance \after the constructor and before user edit.
        /// </remarks>
        public override void SetupInitialValues()
        {
            base.SetupInitialValues();
            // The base defaults are applied first, and then ServiceName is overwritten with a
            // resource string.
            this.ServiceName = Properties.Resources.ShutdownAction; 
        }

        //*********************************************************************
        /// <summary>
        /// Create New Instance only!
        /// </summary>
        public override SensorData CreateSensorData()
        {
            // Check casts SensorData to WmiServiceSensorData, so this must keep returning that
            // type or the cast fails.
            return new WmiServiceSensorData();
        }

        //*********************************************************************
        public override Condition CreateDefaultCondition()
        {
            ConditionRelation condition = new ConditionRelation();
            condition.Name = Condition.DefaultConditionName;
            condition.Description = String.Format(CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, this.Name, this.GetType().Name);
            // The condition tests the property named by ProcessesComboBox.BindingMember. With
            // NotEqual against "OK", it fires for any other value, such as "WARNING" or "ERROR",
            // and triggers the default mail action.
            condition.PropertyName = ProcessesComboBox.BindingMember;

            //---
            condition.Operator = ConditionOperator.NotEqual;
            condition.Value = SensorStatus.OK.ToString();

            //---
            condition.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);
            return condition;
        }

        //*********************************************************************
        public override CheckResult Check()
        {
            // The reset happens before any early return or throw, so every exit path of Check
            // starts from reset sensor data.
            base.ResetSensorData();

            // A missing service name is a configuration error, so it is thrown as a
            // SensorCheckException rather than returned as a CheckResult.
            if (String.IsNullOrEmpty(ServiceName))
                throw new SensorCheckException(Properties.Resources.NoServiceSelected);

            Win32_Service service = null;
            QueryRawDataResult cpu;

            //--- Each sensor has a public property "SensorData", where the values are stored.
            // Before we can use this property, we must cast it to the concrete SensorData subclass we use here ...
            WmiServiceSensorData myData = (WmiServiceSensorData)this.SensorData;

            // Create a wmiSession ...
            WmiSession wmi = new WmiSession(this.UncHostCleared, this.Username, this.PasswordPlain, this.Domain);

            // Only socket and access failures are turned into results here. Any other exception,
            // such as an ArgumentException from Enum.Parse, leaves Check.
            try
            {
                // Execute a query on the session ...
                service = wmi.Query<Win32_Service>()
                    .Select(p=>p.DisplayName, 
                            p=>p.Name,
                            p=>p.PathName,
                            p=>p.ProcessId,
                            p=>p.Started,
                            p=>p.StartMode,
                            p=>p.State)
                    .Where(p => p.Name == ServiceName)
                    .FirstOrDefault();

                // No matching service on the host is reported as ERROR, and no sensor fields
                // beyond the reset are filled.
                if (service == null)
                {
                    return new CheckResult(Properties.Resources.ServiceIsNotInstalledOnTheHost, SensorStatus.ERROR);
                }

                myData.DisplayName = service.DisplayName;
                myData.Name = service.Name;
                myData.Path = service.PathName;
                myData.ProcessId = Convert.ToInt32(service.ProcessId);                
                myData.Started = service.Started;
                // Enum.Parse is case-sensitive here and throws ArgumentException when the WMI text
                // names no ServiceStartMode member.
                myData.StartMode = (ServiceStartMode)Enum.Parse(typeof(ServiceStartMode), service.StartMode);
            }
            catch (SocketException ex)
            {
                // A network failure is reported as WARNING carrying the socket message, while a
                // rejected login becomes ERROR.
                return new CheckResult(ex.Message, SensorStatus.WARNING);
            }
            catch (UnauthorizedAccessException)
            {
                return new CheckResult(Properties.Resources.UnableToLoginOnTheHost, SensorStatus.ERROR);
            }

            // Here service is non-null, because the null case returned inside the try.
            myData.State = service.State;

            // A service that is not started returns WARNING here, so the process and CPU queries
            // run only for started services.
            if(!myData.Started)
                return new CheckResult(Properties.Resources.ServiceIsNotStartet, SensorStatus.WARNING);


            // QueryProcess fills the process fields of myData from the service's process id.
            // QueryCpuLoad returns the load and private bytes, which are copied next.
            WmiProcessSensor.QueryProcess(myData.ProcessId, myData, wmi);
            cpu = WmiProcessSensor.QueryCpuLoad(myData.ProcessId, wmi);

            myData.CpuLoad = cpu.CpuLoad;
            myData.MemoryUsagePrivateBytes = cpu.PrivateBytes;

            // OK is reached only after the service was found, is started and both process queries
            // returned.
            return new CheckResult(SensorStatus.OK);
        }

        //**********************************************************
        private static WmiServiceSensorData ProcessProperties(WmiServiceSensorData pSensorData, System.Management.ManagementObject pItem)
        {
            // Callers may pass null and must use the returned object, which is then a fresh
            // instance.
            if (pSensorData == null)
                pSensorData = new WmiServiceSensorData();

            pSensorData.State = (ServiceState)Enum.Parse(typeof(ServiceState), ((string)pItem["State"]).Replace(Properties.Resources.ShutdownAction, ProcessesComboBox.BindingMember));
            // Missing WMI values for PathName, caption and name become empty strings instead of
            // null.
            pSensorData.Path = pItem["PathName"] != null ? pItem["PathName"].ToString() : String.Empty;

            object caption = pItem[WmiProcessSensor.cPropertyWMIName];
            pSensorData.DisplayName = caption != null ? caption.ToString() : String.Empty;

            object name = pItem[WmiProcessSensor.cPropertyName];
            pSensorData.Name = name != null ? name.ToString() : String.Empty;

            bool started = false;
            object cpuTimeCandidate = pItem["Started"];
            // If the text does not parse as a boolean, Started keeps its previous value.
            if (Boolean.TryParse(cpuTimeCandidate.ToString(), out started))
            {
                pSensorData.Started = started;
            }

            object processId = pItem[cMethodPropertyProcessId];
            // StartMode is set only when the column is present, so a null value leaves it
            // unchanged.
            if (processId != null)
            {
                ServiceStartMode mode = (ServiceStartMode)Enum.Parse(typeof(ServiceStartMode), processId.ToString());
                pSensorData.StartMode = mode;
            }

            // Convert.ToInt32 returns 0 for a null value, and the invariant culture keeps parsing
            // independent of the machine's locale.
            pSensorData.ProcessId = Convert.ToInt32(pItem["ProcessId"], CultureInfo.InvariantCulture.NumberFormat);

            return pSensorData;
        }
    }
}
