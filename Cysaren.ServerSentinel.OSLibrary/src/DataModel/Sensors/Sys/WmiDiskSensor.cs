/*
 * Monitors one logical disk by reading its free and total space over WMI. Check opens a WmiSession
 * with the inherited host and credentials, and queries Win32_LogicalDisk for the disk whose Name
 * matches DiskName. It writes FreeSpace and Size into the WmiDiskSensorData object that
 * CreateSensorData supplies. Every failure is mapped to a CheckResult of WARNING or ERROR. The
 * default condition compares SpaceFree with a fixed byte threshold, and DiskType is persisted
 * through an integer column.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.Sockets;
using System.Xml.Serialization;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Utils;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.ServerSentinel.OSLibrary.sensorcontrols;
using Cysaren.ServerSentinel.OSLibrary.Sensors;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors.Sys;
using Cysaren.ServerSentinel.OSLibrary.Properties;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;
using Action = Cysaren.ServerSentinel.Core.Actions.Action;

namespace Cysaren.DataModel.Sensors.Sys
{
    /// <summary>
    /// This sensor checks a given logical Disk for capacity problems. The sensor checks the 
    /// Name, FreeSpace and Size WMI properties of the Win32_LogicalDisk class.
    /// </summary>
    [Obsolete("Use DiskSensor instead.")]
    [SentinelObject(HelpUrl = @"Sensors_DiskspaceSensor.html", Hide = true)]
    [SensorEditor(typeof (EditSensorWmiDisk))]
    [JoinedSubclass(ExtendsType = typeof (WmiSensor))]
    [NHibernate.Mapping.Attributes.Key(1, Column = "WmiSensor_Id")]
    public class WmiDiskSensor : WmiSensor, IProvideInitialSetup
    {
        /// <summary>
        /// These are the names under which DiskName and DiskUncPath are published to the template
        /// engine in the "Sensor" source.
        /// </summary>
        private const string cDiskName = "DiskName";

        private const string cDiskUncPath = "DiskUncPath";

        #region Fields

        //-----------------------------------------------------------------------------------------------------------
        private string m_DiskName;

        #endregion

        #region Properties

        //-----------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Specifies the disk to monitor. The configured value can be used
        /// in mails with expressions like ${Sensor.DiskName}.
        /// </summary>
        [Property(Length = 255)]
        [TemplateEngineSource(cDiskName, "Sensor")]
        [Category(@"4 WmiDiskSensor")]
        [ImportantProperty]
        [Description("The name of the Disk to monitor")]
        public virtual string DiskName
        {
            get { return m_DiskName; }
            // The value is cut to 255 characters, which matches the Length of the mapped column.
            set { m_DiskName = value.Truncate(255); }
        }


        /// <summary>
        /// ALL is the default until DiskType is set.
        /// </summary>
        private DriveType m_DriveType = DriveType.ALL;
        [Description("A specific DriveType to monitor")]
        [Category(@"4 WmiDiskSensor")]
        public virtual DriveType DiskType
        {
            get { return m_DriveType; }
            set { m_DriveType = value; }
        }

        /// <summary>
        /// The enum is persisted as an int in the column DiskType. XML serialization carries
        /// DiskType itself, because this property is ignored there.
        /// </summary>
        [Property(Column = "DiskType")]
        [XmlIgnore]
        [Browsable(false)]
        [Visibility(Visibility.HideEverywhere)]
        public virtual int DiskTypeInt
        {
            get { return (int) DiskType; }
            // The cast does not check that the stored int is a defined DriveType member.
            set { DiskType = (DriveType) value; }
        }
        public override long CheckIntervalDefaultMillis
        {
            get
            {
                // 60 × 60 × 1000 = 3 600 000 milliseconds.
                return 3600000;     // one hour
            }
        }

        /// <summary>
        /// This property returns the UNC path if <see cref="DiskName"/> and <see cref="WmiSensor.UncHost"/> are
        /// specifed.
        /// </summary>
        [TemplateEngineSource(cDiskUncPath, "Sensor")]
        [XmlIgnore]
        [Visibility(Visibility.HideEverywhere)]
        public virtual string DiskUncPath
        {
            get {
                if (string.IsNullOrEmpty(DiskName)) return string.Empty;
                // With UncHost "\\srv" and DiskName "C:" on Windows, this yields "\\srv\C$\": the
                // colon becomes '$' and a trailing separator is added.
                if (!string.IsNullOrEmpty(UncHost)) return UncHost + Path.DirectorySeparatorChar + DiskName.Replace(':', '$') +
                                                           Path.DirectorySeparatorChar;
                return string.Empty;
            }
        }
        #endregion

        #region Constructors

        //-----------------------------------------------------------------------------------------------------------

        public WmiDiskSensor()
        {
            ManagementPath = "\\root\\CIMV2";
            Query = "SELECT * FROM Win32_LogicalDisk";
        }

        #endregion

        #region Methods

        //-----------------------------------------------------------------------------------------------------------

        public override void SetupInitialValues()
        {
            base.SetupInitialValues();

            // This runs after the base defaults, so the disk name is set on top of them.
            DiskName = @"C:";
        }

        /// <summary>
        /// Creates the default condition for sensor <see cref="WmiDiskSensor"/>. Set <c>Operator=Less</c> and 
        /// <c>Value=2048000000</c> so the condition is met if disk free space is less than 2 Gigabyte. 
        /// </summary>
        /// <returns>The default condition object</returns>
        public override Condition CreateDefaultCondition()
        {
            // The relation is met when SpaceFree is below Value. Met conditions trigger the
            // default mail action.
            ConditionRelation defaultCondition = new ConditionRelation();
            defaultCondition.Name = Resources.CommonDefaultConditionNameWmiDiskSensor;
            defaultCondition.PropertyName = @"SpaceFree";                                    // c.f WmiDiskSensorData
            defaultCondition.Operator = ConditionOperator.Less;
            defaultCondition.Value = @"2048000000";     // 2 GB (NOT GiB)
            defaultCondition.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);

            return defaultCondition;
        }

        /// <summary>
        /// This method returns a <see cref="WmiDiskSensorData"/> object
        /// </summary>
        /// <returns>A new instance of <see cref="WmiDiskSensorData"/></returns>
        public override SensorData CreateSensorData()
        {
            return new WmiDiskSensorData();
        }

        public override CheckResult Check()
        {
            // This relies on SensorData being the object returned by CreateSensorData. Any other
            // type makes sensorData null.
            WmiDiskSensorData sensorData = SensorData as WmiDiskSensorData;

            #region main method: check
            
            try
            {
                // A name ending in Strings.cColon is cut to its first two characters; any other
                // name is used unchanged for the comparison with the WMI Name.
                string disk = DiskName.EndsWith(Strings.cColon, StringComparison.CurrentCultureIgnoreCase)
                                  ? DiskName.Substring(0, 2)
                                  : DiskName;

                // UncHostCleared is used rather than UncHost, so the session gets the host in the
                // form WmiSession expects.
                var session = new WmiSession(UncHostCleared, Username, PasswordPlain, Domain);

                // Only FreeSpace and Size are projected. Name must equal disk exactly, and
                // FirstOrDefault yields null when no disk matches.
                var localDisks =
                    session.Query<Win32_LogicalDisk>()
                           .Select(ld => ld.FreeSpace, ld => ld.Size)
                           .Where(ld => ld.Name == disk)
                           .FirstOrDefault();

                // A missing disk is reported as WARNING, not ERROR, and sensorData keeps whatever
                // values it held before.
                if (localDisks == null)
                {
                    return new CheckResult(Resources.ConfiguredDiskWasNotFoundOnTheHost,
                                           SensorStatus.WARNING);
                }
                // Both WMI values are converted to long before they are stored.
                sensorData.SpaceFree = Convert.ToInt64(localDisks.FreeSpace);
                sensorData.SpaceTotal = Convert.ToInt64(localDisks.Size);
            }
            catch (SocketException x)
            {
                // A network failure returns ERROR with the socket's own message.
                return new CheckResult(x.Message, SensorStatus.ERROR);
            }
            catch (UnauthorizedAccessException)
            {
                // A rejected login is reported as WARNING with a fixed resource text.
                return new CheckResult(Resources.UnableToLoginOnTheHost, SensorStatus.WARNING);
            }
            catch (ManagementException x)
            {
                // The WMI error code and the exception are kept on the sensor data, so they remain
                // available after the result is returned.
                sensorData.Status = x.ErrorCode.ToString();
                sensorData.SevereException = x;

                return new CheckResult(Resources.ErrorWmiDiskSensorCheck, SensorStatus.ERROR);

            }

            #endregion main method: check


            // This is reached only after both space values have been stored.
            return new CheckResult(SensorStatus.OK);
        }

        #endregion
    }
}
