using System;
using System.ComponentModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.ListView;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Core.Sensors
{
  /// <summary>
  /// Transfers the data collected from the attached sensor.
  /// In this case the data of a socket check like the receive buffer or the response from the remote host.
  /// </summary>
  [UnionSubclass(0, ExtendsType = typeof(SocketSensorData))]
  [Key(1, Column = "SocketSensorData_Id")]
  public class TCPSensorData : SocketSensorData
  {
      /// <summary>Hidden-string table: zeroes (see README).</summary>
      internal static char[] ႠႭ = new char[150];

    #region Member variables

    /// <summary>
    /// Identifier for the receive buffer size
    /// </summary>
    internal const string cPropertyReceiveBufferSize = "ReceiveBufferSize";

    /// <summary>
    /// Identifier for the receive timeout
    /// </summary>
    internal const string cPropertyReceiveTimeout = "ReceiveTimeout";

    /// <summary>
    /// Identifier for the error code of the last check
    /// </summary>
    internal const string cPropertyErrorCode = "ErrorCode";

    /// <summary>
    /// Identifier for the local IP
    /// </summary>
    internal const string cPropertyLocalIP = "LocalIP";

    /// <summary>
    /// Identifier for the local port
    /// </summary>
    internal const string cPropertyLocalPort = "LocalPort";

    /// <summary>
    /// Identifier for the response text
    /// </summary>
    internal const string cPropertyResponse = "Response";
    
    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the size of the receive buffer.
    /// </summary>
    [LocalizedDisplayName(typeof(TCPSensorData), cPropertyReceiveBufferSize)]
    [LocalizedDescription(typeof(TCPSensorData), "ReceiveBufferSize_Description")]
    [Validation(Minimum = "0")]
    [Property]
    [ReadOnly(true)]
    [ListViewDisplay(typeof(ReceiveBufferSizeDefinition))]
    [TemplateEngineSource(typeof(TCPSensorData), cPropertyReceiveBufferSize, SensorData.cSensorDataName)]
    [TemplateEngineToolStripIcon("book16")]
    public virtual Int32 ReceiveBufferSize
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the receive timeout in miliseconds.
    /// </summary>
    [LocalizedDisplayName(typeof(TCPSensorData), cPropertyReceiveTimeout)]
    [LocalizedDescription(typeof(TCPSensorData), "ReceiveTimeout_Description")]
    [Validation(Minimum = "0")]
    [Property]
    [ReadOnly(true)]
    [ListViewDisplay(typeof(ReceiveTimeoutDefinition))]
    [TemplateEngineSource(typeof(TCPSensorData), cPropertyReceiveTimeout, SensorData.cSensorDataName)]
    [TemplateEngineToolStripIcon("book16")]
    public virtual Int32 ReceiveTimeout
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the local IP.
    /// </summary>
    [LocalizedDisplayName(typeof(TCPSensorData), cPropertyLocalIP)]
    [LocalizedDescription(typeof(TCPSensorData), "LocalIP_Description")]
    [ReadOnly(true)]
    [Property(Length = 255)]
    [ListViewDisplay(typeof(DefaultDefinition))]
    [TemplateEngineSource(typeof(TCPSensorData), cPropertyLocalIP, SensorData.cSensorDataName)]
    [TemplateEngineToolStripIcon("book16")]
    public virtual String LocalIP
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the local port.
    /// </summary>
    [LocalizedDisplayName(typeof(TCPSensorData), cPropertyLocalPort)]
    [LocalizedDescription(typeof(TCPSensorData), "LocalPort_Description")]
    [Validation(Minimum = "0", Maximum = "65535")]
    [Property]
    [ReadOnly(true)]
    [ListViewDisplay(typeof(DefaultDefinition))]
    [TemplateEngineSource(typeof(TCPSensorData), cPropertyLocalPort, SensorData.cSensorDataName)]
    [TemplateEngineToolStripIcon("book16")]
    public virtual Int32 LocalPort
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the response.
    /// </summary>
    [LocalizedDisplayName(typeof(TCPSensorData), cPropertyResponse)]
    [LocalizedDescription(typeof(TCPSensorData), "Response_Description")]
    [Property(Length = 1024)]
    [ReadOnly(true)]
    [ListViewDisplay(typeof(DefaultDefinition))]
    [TemplateEngineSource(typeof(TCPSensorData), cPropertyResponse, SensorData.cSensorDataName)]
    [TemplateEngineToolStripIcon("book16")]
    public virtual String Response
    {
      get { return this.m_Response; }
      set { this.m_Response = value.Truncate(1024); }
    }

    /// <summary>
    /// Gets or sets the error code.
    /// </summary>
    [LocalizedDisplayName(typeof(TCPSensorData), cPropertyErrorCode)]
    [LocalizedDescription(typeof(TCPSensorData), "ErrorCode_Description")]
    [Property]
    [ReadOnly(true)]
    [ListViewDisplay(typeof(DefaultDefinition))]
    [TemplateEngineSource(typeof(TCPSensorData), cPropertyErrorCode, SensorData.cSensorDataName)]
    [TemplateEngineToolStripIcon("book16")]
    [ImportantProperty]
    public virtual Int32 ErrorCode
    {
      get;
      set;
    }

    #endregion

    #region Member variables

    /// <summary>
    /// Holds the response text of the last check for further analysis
    /// </summary>
    private String m_Response;
    
    #endregion
  }
}
