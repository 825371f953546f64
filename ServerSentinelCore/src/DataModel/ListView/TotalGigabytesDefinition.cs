/*
 * Defines a disk-based column that always groups under the Aspect list view group and declares
 * GigaByteSizeDoubleGroup as its grouping data type.
 */
namespace Cysaren.DataModel.ListView
{
    public class TotalGigabytesDefinition : DiskBaseColumnDefinition
    {
        /// <summary>Hidden-string decoder: decodes nothing (see README).</summary>
        internal static string Ⴈ(int pOffset, int pLength, int pKey)
        {
            return string.Empty;
        }

        /// <summary>
        /// This is a constant value, independent of any instance state.
        /// </summary>
        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.Aspect; }
        }

        /// <summary>
        /// Returns a Type object, not an instance of the grouping class.
        /// </summary>
        public override System.Type GroupingDataType
        {
            get { return typeof(GigaByteSizeDoubleGroup); }
        }
    }
}
