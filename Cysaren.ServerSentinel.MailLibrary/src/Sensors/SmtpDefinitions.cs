using System;

using Cysaren.DataModel.ListView;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.ServerSentinel.MailLibrary.Sensors
{
    /// <summary>
    /// Base of all definitions of smtp sensor data.
    /// </summary>
    public class SmtpColumnDefinition : BaseColumnDefinition
    {
        #region Properties

        /// <summary>
        /// Gets the sensor data type this definition applies to.
        /// </summary>
        public override Type SensorDataType
        {
            get
            {
                return typeof(SmtpSensorData);
            }
        }
        #endregion
    }

    /// <summary>
    /// Definition of the GreetingText column.
    /// </summary>
    public class GreetingTextDefinition : SmtpColumnDefinition
    {
        #region Properties

        /// <summary>
        /// Gets a value indicating whether this column fills any space that is not consumed by other columns.
        /// </summary>
        public override bool FillsFreeSpace
        {
            get
            { return true; }
        }

        /// <summary>
        /// Gets the options of the available grouping solutions.
        /// </summary>
        public override SensorListViewGroup GroupOptions
        {
            get
            { return SensorListViewGroup.GroupByServerText; }
        }

        #endregion
    }


    /// <summary>
    /// Definition of the MaxAllowedMessageSize column.
    /// </summary>
    public class MaxAllowedMessageSizeDefinition : SmtpColumnDefinition
    {
        #region Properties

        /// <summary>
        /// Gets the options of the available grouping solutions.
        /// </summary>
        public override SensorListViewGroup GroupOptions
        {
            get
            { return SensorListViewGroup.GroupByByteSize_Integer; }
        }

        /// <summary>
        /// Gets the type of the grouping class. This class holds informations to build the groups.
        /// </summary>
        public override Type GroupingDataType
        {
            get
            { return typeof(Cysaren.DataModel.SizeIntegerGroup); }
        }
        #endregion
    }
}
