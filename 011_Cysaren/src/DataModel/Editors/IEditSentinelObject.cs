using System.Windows.Forms;

namespace Cysaren.DataModel.Editors
{
    /// <summary>
    /// An editor of a sentinel object (sensor, condition, action): the object it edits and the controls it shows.
    /// </summary>
    public interface IEditSentinelObject<T>
    {
        T SentinelObject { get; set; }

        Control[] SentinelControls { get; }
    }
}
