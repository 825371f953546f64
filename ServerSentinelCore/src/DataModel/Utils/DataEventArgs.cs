using System;

namespace Cysaren.DataModel.Utils
{
    /// <summary>
    /// Event arguments that carry one data item.
    /// </summary>
    public class DataEventArgs<T> : EventArgs
    {
        public DataEventArgs(T pData)
        {
            this.Data = pData;
        }

        public T Data { get; private set; }
    }
}
