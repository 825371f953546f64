using System.Windows.Forms;
using Cysaren.DataModel.Interfaces;

namespace Cysaren.DataModel.Editors
{
    /// <summary>
    /// An editor of a sentinel object (sensor, condition, action): the object it edits and the controls it shows.
    /// </summary>
    public interface IEditSentinelObject<T> : INotifyValidSettings
    {
        T SentinelObject { get; set; }

        Control[] SentinelControls { get; }
    }
}
