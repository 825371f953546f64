/*
 * Checks a TCP service by connecting to the configured remote IP and port, then optionally sending
 * a text command and reading the reply. Check is the entry point. It writes the connection
 * details, error code and reply into the sensor's data. That data object is created by
 * CreateSensorData and read back through the TCPSensorData cast. The default condition fires
 * whenever the resulting status is not OK and sends mail through the configured default action.
 * MigrateSchema adds the reply column to the database, and the column-definition classes expose
 * TCP data fields to the list view.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Xml.Serialization;
using Cysaren.DataModel;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Sensors.Net;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.ListView;
using Cysaren.TemplateEngine;
using NHibernate;
using NHibernate.Mapping.Attributes;
using NHibernate.SqlTypes;
using Action=Cysaren.ServerSentinel.Core.Actions.Action;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    using Resources = Cysaren.ServerSentinel.Core.Properties.Resources;

    [SentinelObject(Group = SensorGroupEnum.Network, HelpUrl = "Sensors_TcpSensor.html")]
    [SensorEditor(typeof(EditTCPSensor))]
    [Key(1, Column = "SocketSensor_Id")]
    [JoinedSubclass(0, ExtendsType = typeof(SocketSensor))]
    public class TCPSensor : SocketSensor, IProvideInitialSetup
    {
        private string m_Command;
        public virtual string Command
        {
            get { return m_Command; }
            set { m_Command = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public virtual TCPSensorData TCPSensorData
        {
            // The cast works because CreateSensorData returns a TCPSensorData; any other
            // SensorData type here would throw InvalidCastException.
            get { return (TCPSensorData) SensorData; }
        }

        public TCPSensor()
        {
            //  Nothing yet
        }

        public override SensorData CreateSensorData()
        {
            return new TCPSensorData();
        }

        public override Condition CreateDefaultCondition()
        {
            ConditionRelation lCondition = new ConditionRelation();
            lCondition.Name = Condition.DefaultConditionName;
            // The format is filled with the sensor's Name and runtime type name, so a subclass
            // reports its own type name rather than TCPSensor.
            lCondition.Description = string.Format(Condition.DefaultConditionDescription, Name, GetType().Name);

            lCondition.PropertyName = "Status";
            lCondition.Operator = ConditionOperator.NOT_EQUAL;
            // Status is compared as a string against "OK", so any other status, such as the ERROR
            // returned by a failed connect, satisfies the condition.
            lCondition.Value = SensorStatus.OK.ToString();

            //  Associate default action, to send an email
            lCondition.AssociatedActions.Add((Action)Configuration.DefaultConfiguration.DefaultMailAction);
            return lCondition;
        }

        #region IProcessSensor Members

        [TemplateEngineSource("Information", "Sensor")]
        [TemplateEngineToolStripIcon("sensor_http_16")]
        public override string Information
        {
            get
            {
                // Placeholder 0 takes the remote IP, or the unspecified text when it is null, and
                // placeholder 1 takes the port.
                return string.Format(Resources.TcpSensorInformation,
                                     /* 0 */ RemoteIp ?? Resources.CommonUnspecifiedValue,
                                     /* 1 */
                                     RemotePort.ToString() ?? Resources.CommonUnspecifiedValue);
            }
        }

        public override CheckResult Check()
        {
            NetworkStream clientStream;
            byte[] buffer;
            string serverResponse;
            int count;

            using (var client = new TcpClient())
            {
                try
                {
                    // Connect blocks until the connection is made or a SocketException is thrown.
                    client.Connect(RemoteIp, RemotePort);
                }
                catch (SocketException lSocketException)
                {
                    // The socket error code is kept in the sensor data so the failure cause is
                    // stored; a successful connect resets it to 0 below.
                    TCPSensorData.ErrorCode = lSocketException.ErrorCode;

                    // A refused connection gets its own message, while every other socket error
                    // gets the generic one; both report ERROR.
                    return new CheckResult(
                        lSocketException.SocketErrorCode == SocketError.ConnectionRefused
                            ? Resources.ConnectionWasRefused
                            : Resources.UnableToConnectToTheServer, lSocketException, SensorStatus.ERROR);
                }

                if (!client.Connected)
                {
                    return new CheckResult(Resources.UnableToConnectToTheServer, SensorStatus.ERROR);
                }

                // These are the client's values at connect time; the 10-second read timeout set
                // later on the stream is not reflected here.
                TCPSensorData.ReceiveBufferSize = client.ReceiveBufferSize;
                TCPSensorData.ReceiveTimeout = client.ReceiveTimeout;

                TCPSensorData.ErrorCode = 0;

                // Endpoints are checked for null before the cast to IPEndPoint, which holds for a
                // TcpClient connected over IP.
                if (client.Client.RemoteEndPoint != null)
                {
                    TCPSensorData.RemoteIp = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
                    TCPSensorData.RemotePort = ((IPEndPoint)client.Client.RemoteEndPoint).Port;
                }

                if (client.Client.LocalEndPoint != null)
                {
                    TCPSensorData.LocalIP = ((IPEndPoint)client.Client.LocalEndPoint).Address.ToString();
                    TCPSensorData.LocalPort = ((IPEndPoint)client.Client.LocalEndPoint).Port;
                }

                // With no command, a successful connection alone counts as OK.
                if (string.IsNullOrEmpty(Command))
                {
                    //  Nothing to do, mark as OK if the client was able to connect
                    return new CheckResult(SensorStatus.OK);
                }
                else
                {
                    clientStream = client.GetStream();
                    // If the server sends nothing within 10000 ms, Read throws an IOException,
                    // which is not caught here and leaves Check.
                    clientStream.ReadTimeout = 10000;
                    // Encoding.ASCII replaces characters outside ASCII with '?', so such commands
                    // are not sent verbatim.
                    buffer = System.Text.Encoding.ASCII.GetBytes(Command);

                    #region Write

                    clientStream.Write(buffer, 0, buffer.Length);

                    #endregion

                    #region Read

                    //
                    // Read the response from server
                    //
                    buffer = new byte[256]; //  Reset buffer

                    serverResponse = string.Empty;
                    // A single Read returns only what has arrived, up to 256 bytes. A 300-byte
                    // reply stores at most its first 256 bytes, and a closed connection returns 0,
                    // leaving the response empty.
                    count = clientStream.Read(buffer, 0, buffer.Length);
                    serverResponse += System.Text.Encoding.ASCII.GetString(buffer, 0, count);

                    //  Store it here for debugging
                    TCPSensorData.Response = serverResponse;
                    #endregion

                    //  Command submitted and response received
                    return new CheckResult(SensorStatus.OK);
                }
            }
        }

        #endregion

        #region IProvideInitialSetup Members

        /// <summary>
        /// Adds a 1024-character Response column to the SensorData table only if it is not already
        /// there.
        /// </summary>
        [Description("Migrates the database schema to the most current version")]
        public static void MigrateSchema(DataModel.DbSettings.IConfigureNHibernate pIConfigureNHibernate, ISession pSession)
        {
            //  Declare and set new columns
            pIConfigureNHibernate.CreateIfNotExists(pSession, "SensorData", "Response", new SqlType(DbType.String, 1024));
        }

        #endregion
    }

    public class TcpColumnDefinition : BaseColumnDefinition
    {
        /// <summary>
        /// Columns deriving from this read their values from TCPSensorData.
        /// </summary>
        public override Type SensorDataType { get { return typeof(TCPSensorData); } }
    }

    /// <summary>
    /// Displays the receive timeout, taking the list view's leftover width and grouping rows by
    /// time ranges under the Aspect group.
    /// </summary>
    public class ReceiveTimeoutDefinition : TcpColumnDefinition
    {
        public override bool FillsFreeSpace { get { return true; } }
        public override SensorListViewGroup GroupOptions { get { return SensorListViewGroup.Aspect; } }
        public override Type GroupingDataType { get { return typeof(TimeGroup); } }
    }
}
