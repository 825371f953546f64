/*
 * Extends the sensor combo box with a leading "none" entry and the option to hide one sensor from
 * the list. Changing the none label or the excluded sensor rebuilds the items at once, and a null
 * selection is mapped to the none entry.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.DataModel.Interfaces;
using Cysaren.ServerSentinel.Core.Sensors;
using Timer = System.Windows.Forms.Timer;

namespace Cysaren.DataModel.UserControls
{
    public class SensorComboBoxExtended : SensorComboBox
    {
        private string m_NoneString = "<none>";
        [Localizable(true)]
        [Description("Set this property to alter the display name of the special entry 'none'")]
        public string NoneString {
            get { return m_NoneString; }
            // Rebuilds the items so a new label replaces the old one in the list right away.
            set { m_NoneString = value; UpdateItems(); }
        }

        private Sensor m_ExcludeSensor;
        public Sensor ExcludeSensor {
            get { return m_ExcludeSensor; }
            set { m_ExcludeSensor = value; UpdateItems(); }
        }
        public override Sensor SelectedSensor {
            get { return base.SelectedSensor; }
            set {
                // A null sensor has no matching list entry, so the none text itself is selected.
                if (value == null) base.SelectedItem = NoneString;
                else base.SelectedSensor = value;
            }
        }

        public SensorComboBoxExtended() {
            Sorted = true;
        }

        protected override bool ItemIsExcludedFromList(Sensor pItem) {
            if (ExcludeSensor == null) return base.ItemIsExcludedFromList(pItem);
            // Matching is by Id, so a different Sensor instance with the same Id is also hidden.
            if (pItem.Id == ExcludeSensor.Id) return true;
            return base.ItemIsExcludedFromList(pItem);
        }

        /// <summary>
        /// True whenever no sensor object is selected, which covers both the none entry and an
        /// empty selection.
        /// </summary>
        public bool NoneSelected { get {
            return SelectedObject == null;
        } }

        protected override void AddAllItems() {
            // The none entry goes in before any sensors are added by the base class.
            Items.Add(NoneString);
            base.AddAllItems();
        }

        /// <summary>
        /// Reports the single entry that AddAllItems places ahead of the sensors.
        /// </summary>
        protected override int PrependDelta {
            get {
                return 1;
            }
        }
    }

}
