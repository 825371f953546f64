/*
 * Represents a Cleware contact device. The constructor sets the contact type and display text, and
 * State reads switch 0 through the shared ClewareApi instance and casts the result to
 * ContactState.
 */
namespace Cysaren.ServerSentinel.UsbLibrary.Cleware
{
    public class ClewareContactDevice : ClewareSwitchDeviceBase
    {
        #region Constructors

        internal ClewareContactDevice(long pSerialNumber, int pVersion, int pIndex)
            : base(pSerialNumber, pVersion, pIndex)
        {
            Type = DeviceType.ContactDevice00;
            TypeString = Properties.Resources.ClewareDeviceContact;
        }
        #endregion

        #region Properties

        public ContactState State
        {
            get { return (ContactState)ClewareApi.Instance.GetSwitch(this, SwitchId.Switch0); }
        }
        #endregion
    }
}
