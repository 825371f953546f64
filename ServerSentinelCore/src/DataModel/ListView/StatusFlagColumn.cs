namespace Cysaren.DataModel.ListView
{
    /// <summary>
    /// Definition of a column in a ListView.
    /// </summary>
    /// <remarks>
    /// <para>
    /// If you want sort by, or display a property that does not exist on your
    /// objects, or you want to display an icon depending on the cells
    /// value, you can subclass this class and override the AspectGetter.
    /// This is highly recommended WITHOUT using DataBinding as it
    /// allows the columns to be sorted by clicking on them.  If you
    /// use the standard DataBinding and want to sort by clicking,
    /// you need to implement a Comparer that matches the
    /// AspectGetter data, or you will get uncaught exceptions.
    /// </para>
    /// </remarks>
    public class StatusFlagColumn : BaseColumnDefinition
    {
        public override bool StatusFlagIcon
        {
            get { return true; }
        }
    }
}
