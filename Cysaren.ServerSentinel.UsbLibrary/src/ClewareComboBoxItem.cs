/*
 * Wraps a device for a combobox; the display text is formatted once in the constructor from the
 * type string and serial number, and ToString returns it, so the text does not follow later
 * changes to TypeString.
 */
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.UsbLibrary.Cleware;
using Cysaren.ServerSentinel.UsbLibrary.Properties;

namespace Cysaren.ServerSentinel.UsbLibrary
{
    public class ClewareComboBoxItem
    {

        private readonly ClewareDevice m_Device;
        public ClewareDevice Device
        {
            get { return m_Device; }
        }

        private readonly string m_DisplayName;

        public ClewareComboBoxItem(ClewareDevice pDevice)
        {
            m_Device = pDevice;
            m_DisplayName = Properties.Resources.ComboSensorString.FormatString(pDevice.TypeString, pDevice.SerialNumber);
        }

        public override string ToString()
        {
            return m_DisplayName;
        }
    }
}
