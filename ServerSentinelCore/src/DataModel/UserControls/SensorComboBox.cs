/*
 * Wraps BaseComboBox for Sensor objects under sensor-specific names, exposing the selection and
 * the source list while the base class handles listing and selection.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Utils;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core.Sensors;
using Timer = System.Windows.Forms.Timer;

namespace Cysaren.DataModel.UserControls
{
  public class SensorComboBox: BaseComboBox<Sensor> {
         
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Sensor SelectedSensor {
            get { return SelectedObject; }
            set { SelectedObject = value; }
        }

        public IList<Sensor> SensorsAvailable {
            get { return AvailableObjects; }
            set { AvailableObjects = value; }
        }

        public SensorComboBox() {
            // The ComboBox sorts its entries alphabetically by display text.
            Sorted = true;
        }
         

    }

}
