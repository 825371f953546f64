using System;
using System.ComponentModel;
using System.Globalization;
using Cysaren.Net;

namespace Cysaren.Forms
{
    /// <summary>
    /// Combo box of serial baud rates; <see cref="BaudRateInt"/> is the selected rate in bits per second.
    /// Items may be numbers, their texts or <see cref="BaudRates"/> values; without items the box offers
    /// the <see cref="BaudRates"/>.
    /// </summary>
    public class BaudRateComboBox : CysarenComboBox
    {
        /// <summary>
        /// The selected rate as a <see cref="BaudRates"/> value.
        /// </summary>
        [DefaultValue(BaudRates.CBR_9600)]
        public BaudRates BaudRate
        {
            get { return (BaudRates)BaudRateInt; }
            set { BaudRateInt = (int)value; }
        }

        /// <summary>
        /// The selected rate in bits per second, 0 when none is selected. Setting a rate that is not
        /// offered clears the selection.
        /// </summary>
        [DefaultValue(0)]
        public int BaudRateInt
        {
            get { return SelectedItem == null ? 0 : ToRate(SelectedItem); }
            set
            {
                if (Items.Count == 0)
                {
                    foreach (BaudRates lRate in Enum.GetValues(typeof(BaudRates)))
                        Items.Add((int)lRate);
                }
                for (int i = 0; i < Items.Count; i++)
                {
                    if (ToRate(Items[i]) == value)
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
                SelectedIndex = -1;
            }
        }

        /// <summary>
        /// The rate of an item: the number itself, the digits of its text or of its enum name.
        /// </summary>
        private static int ToRate(object pItem)
        {
            if (pItem is int)
                return (int)pItem;
            string lText = pItem is Enum ? pItem.ToString() : Convert.ToString(pItem, CultureInfo.InvariantCulture);
            int lStart = lText.IndexOf('_') + 1;
            int lRate;
            return int.TryParse(lText.Substring(lStart), NumberStyles.Integer, CultureInfo.InvariantCulture, out lRate) ? lRate : 0;
        }
    }
}
