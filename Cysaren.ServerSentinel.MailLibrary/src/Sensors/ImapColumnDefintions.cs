using System;
using Cysaren.DataModel;
using Cysaren.DataModel.ListView;

namespace Cysaren.ServerSentinel.MailLibrary.Sensors
{
  /// <summary>
  /// Base column definition for the IMAP sensor data
  /// </summary>
  public class ImapColumnDefinition : BaseColumnDefinition
  {
    #region PropertyOverrides

    /// <summary>
    /// Gets the type of the sensor data.
    /// The type has to be derived from SensorData otherwise an NotSupportedException will be thrown
    /// </summary>
    /// <value>The type of the sensor data.</value>
    public override Type SensorDataType
    {
      get { return typeof(ImapSensorData); }
    }
    #endregion
  }

  /// <summary>
  /// MessagesTotalSizeDefinition implements the displayint for the MessagesTotalSize property
  /// </summary>
  public class MessagesTotalSizeDefinition : ImapColumnDefinition
  {
    #region PropertyOverrides

    /// <summary>
    /// Gets an int value indicating, whether the member of the SensorListViewGroup enumeration<br/>
    /// and determins whether the column is visible in the columnchooser. This can be field based.
    /// </summary>
    /// <value>The group options.</value>
    public override SensorListViewGroup GroupOptions
    {
      get { return SensorListViewGroup.All; }
    }

    /// <summary>
    /// Gets the type of the grouping data.
    /// The type has to be derived from GroupingBaseData otherwise an NotSupportedException will be thrown
    /// </summary>
    /// <value>The type of the sensor data.</value>
    public override Type GroupingDataType
    {
      get { return typeof(SizeLongGroup); }
    }

    #endregion
  }

  /// <summary>
  /// MessagesCountUnseenDefinition implements the displayint for the MessagesCountUnseen property
  /// </summary>
  public class MessagesCountUnseenDefinition : ImapColumnDefinition
  {
    #region PropertyOverrides

    /// <summary>
    /// Gets an int value indicating, whether the member of the SensorListViewGroup enumeration<br/>
    /// and determins whether the column is visible in the columnchooser. This can be field based.
    /// </summary>
    /// <value>The group options.</value>
    public override SensorListViewGroup GroupOptions
    {
      get { return SensorListViewGroup.All; }
    }

    /// <summary>
    /// Gets the type of the grouping data.
    /// The type has to be derived from GroupingBaseData otherwise an NotSupportedException will be thrown
    /// </summary>
    /// <value>The type of the sensor data.</value>
    public override Type GroupingDataType
    {
      get { return typeof(CountLongGroup); }
    }

    #endregion
  }

  /// <summary>
  /// FolderMaxMessagesDefinition implements the displayint for the FolderMaxMessages property
  /// </summary>
  public class FolderMaxMessagesDefinition : ImapColumnDefinition
  {
    #region PropertyOverrides

    /// <summary>
    /// Gets an int value indicating, whether the member of the SensorListViewGroup enumeration<br/>
    /// and determins whether the column is visible in the columnchooser. This can be field based.
    /// </summary>
    /// <value>The group options.</value>
    public override SensorListViewGroup GroupOptions
    {
      get { return SensorListViewGroup.All; }
    }

    /// <summary>
    /// Gets the type of the grouping data.
    /// The type has to be derived from GroupingBaseData otherwise an NotSupportedException will be thrown
    /// </summary>
    /// <value>The type of the sensor data.</value>
    public override Type GroupingDataType
    {
      get { return typeof(CountLongGroup); }
    }

    #endregion
  }

  /// <summary>
  /// FolderMaxStorageDefinition implements the displayint for the FolderMaxStorage property
  /// </summary>
  public class FolderMaxStorageDefinition : ImapColumnDefinition
  {
    #region PropertyOverrides

    /// <summary>
    /// Gets an int value indicating, whether the member of the SensorListViewGroup enumeration<br/>
    /// and determins whether the column is visible in the columnchooser. This can be field based.
    /// </summary>
    /// <value>The group options.</value>
    public override SensorListViewGroup GroupOptions
    {
      get { return SensorListViewGroup.All; }
    }

    /// <summary>
    /// Gets the type of the grouping data.
    /// The type has to be derived from GroupingBaseData otherwise an NotSupportedException will be thrown
    /// </summary>
    /// <value>The type of the sensor data.</value>
    public override Type GroupingDataType
    {
      get { return typeof(SizeLongGroup); }
    }

    #endregion
  }

  /// <summary>
  /// FolderMessagesDefinition implements the displayint for the FolderMessages property
  /// </summary>
  public class FolderMessagesDefinition : ImapColumnDefinition
  {
    #region PropertyOverrides

    public override bool FillsFreeSpace
    {
      get { return true; }
    }

    /// <summary>
    /// Gets an int value indicating, whether the member of the SensorListViewGroup enumeration<br/>
    /// and determins whether the column is visible in the columnchooser. This can be field based.
    /// </summary>
    /// <value>The group options.</value>
    public override SensorListViewGroup GroupOptions
    {
      get { return SensorListViewGroup.All; }
    }

    /// <summary>
    /// Gets the type of the grouping data.
    /// The type has to be derived from GroupingBaseData otherwise an NotSupportedException will be thrown
    /// </summary>
    /// <value>The type of the sensor data.</value>
    public override Type GroupingDataType
    {
      get { return typeof(CountLongGroup); }
    }

    #endregion
  }

  /// <summary>
  /// FolderStorageDefinition implements the displayint for the FolderStorage property
  /// </summary>
  public class FolderStorageDefinition : ImapColumnDefinition
  {
    #region PropertyOverrides

    /// <summary>
    /// Gets an int value indicating, whether the member of the SensorListViewGroup enumeration<br/>
    /// and determins whether the column is visible in the columnchooser. This can be field based.
    /// </summary>
    /// <value>The group options.</value>
    public override SensorListViewGroup GroupOptions
    {
      get { return SensorListViewGroup.All; }
    }

    /// <summary>
    /// Gets the type of the grouping data.
    /// The type has to be derived from GroupingBaseData otherwise an NotSupportedException will be thrown
    /// </summary>
    /// <value>The type of the sensor data.</value>
    public override Type GroupingDataType
    {
      get { return typeof(SizeLongGroup); }
    }

    #endregion
  }
}
