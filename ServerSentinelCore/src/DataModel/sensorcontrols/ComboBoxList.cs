/*
 * Binds the combo box to a List<T> through DataSource, and an assigned null becomes an empty list.
 * UpdateItems unbinds before clearing, since Items cannot be changed while DataSource is set.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cysaren.DataModel.sensorcontrols
{
    public class ComboBoxList<T> : ComboBox
    {
        public ComboBoxList()
            : base() 
        { 
        }

        public List<T> List
        {
            get
            {
                // Throws InvalidCastException if DataSource holds another type.
                return (List<T>)this.DataSource;
            }
            set
            {
                if (value != null)
                {
                    this.DataSource = value;
                }
                else
                {
                    this.DataSource = new List<T>();
                }
            }
        }

        public virtual void UpdateItems(List<T> pList)
        {
            this.DataSource = null;
            this.Items.Clear();
            this.List = pList;
        }
    }
}
