using System;
using System.ComponentModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.ListView;
using Cysaren.ExtensionMethods;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Core.Sensors
{
  /// <summary>
  /// Transfers the data collected from the attached sensor.
  /// In this case the data about with what remote host the check will be performed.
  /// </summary>
  [UnionSubclass(0, ExtendsType = typeof(NetworkSensorData))]
  [Key(1, Column = "NetworkSensorData_Id")]
  public abstract class SocketSensorData : NetworkSensorData
  {
    #region Member variables

    /// <summary>
    /// Holds the Property name for the RemoteHost property
    /// </summary>
    private const String cPropertyRemoteHost = "RemoteIP";

    /// <summary>
    /// Holds the Property name for the RemotePort property
    /// </summary>
    private const String cPropertyRemotePort = "RemotePort";
    
    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the remote host.
    /// </summary>
    [LocalizedDisplayName(typeof(SocketSensorData), cPropertyRemoteHost)]
    [LocalizedDescription(typeof(SocketSensorData), "RemoteIP_Description")]
    [Property(Length = 1024)]
    [ReadOnly(true)]
    [ListViewDisplay(typeof(DefaultDefinition))]
    public virtual String RemoteIp
    {
      get { return this.m_RemoteIp; }
      set { this.m_RemoteIp = value.Truncate(1024); }
    }

    /// <summary>
    /// Gets or sets the remote port.
    /// </summary>
    [LocalizedDisplayName(typeof(SocketSensorData), cPropertyRemotePort)]
    [LocalizedDescription(typeof(SocketSensorData), "RemotePort_Description")]
    [Property]
    [Validation(Minimum = "0", Maximum = "65535")]
    [ReadOnly(true)]
    [ListViewDisplay(typeof(DefaultDefinition))]
    public virtual Int32 RemotePort
    {
      get;
      set;
    }

    #endregion

    #region Member variables

    /// <summary>
    /// Holds the IP address of the remote device being queried
    /// </summary>
    private String m_RemoteIp;

    #endregion
  }
}
