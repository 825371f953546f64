/*
 * Shows named items in a combo box, with display text looked up by name in an optional
 * RemoteResource or, without one, the name itself. AddItem and SelectItem build items the same
 * way, and GetSelectedValue returns the name of the selected item.
 */
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace Cysaren.DataModel.Components
{
    [ToolboxBitmap(typeof(ComboBox))]
    public class LocalizableComboBox : ComboBox
    {
        private Cysaren.Utils.RemoteResource m_RemoteResource;

        public Cysaren.Utils.RemoteResource RemoteResource
        {
            get { return m_RemoteResource; }
            set { m_RemoteResource = value; }
        }

        public LocalizableComboBox()
            : base()
        {
        }

        public void AddItem(string pName)
        {
            LocalizableComboBoxItem item = new LocalizableComboBoxItem(pName);
			if (RemoteResource != null)
			{
				item.DisplayName = RemoteResource.GetString(item.Name);
			}
			else
				item.DisplayName = item.Name;
            this.Items.Add(item);
        }

        public void SelectItem(string pName)
        {
			// A new item object is assigned, so selection depends on how LocalizableComboBoxItem
			// compares with the items already in the list.
			LocalizableComboBoxItem item = new LocalizableComboBoxItem(pName);
			if (RemoteResource != null)
			{
				item.DisplayName = RemoteResource.GetString(item.Name);
			}
			else
				item.DisplayName = item.Name;
            this.SelectedItem = item;
        }

        protected virtual string GetSelectedValue()
        {
            if (SelectedItem is LocalizableComboBoxItem) 
            {
                return ((LocalizableComboBoxItem)SelectedItem).Name;
            }
            // Reached when nothing is selected or the selected item is of another type.
            return null;
        }
	}
}
