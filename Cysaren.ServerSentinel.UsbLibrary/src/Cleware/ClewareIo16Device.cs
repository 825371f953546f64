/*
 * Represents a Cleware IO16 device whose contacts are read through the shared ClewareApi instance,
 * either one at a time or all together as a BitArray.
 */
using System.Collections;

namespace Cysaren.ServerSentinel.UsbLibrary.Cleware
{
    public class ClewareIo16Device : ClewareSwitchDeviceBase
    {
        #region Constructors

        internal ClewareIo16Device(long pSerialNumber, int pVersion, int pIndex)
            : base(pSerialNumber, pVersion, pIndex)
        {
            Type = DeviceType.ContactDevice15;
            TypeString = Properties.Resources.ClewareDeviceIo16;
        }

        #endregion

        #region Methods

        public ContactState ReadState(ContactId pContactId)
        {
            // The contact id is cast directly to SwitchId, so this relies on the two enums having
            // matching values.
            return (ContactState)ClewareApi.Instance.GetSwitch(this, (SwitchId)pContactId);
        }

        public BitArray ReadStates()
        {
            return ClewareApi.Instance.GetSwitches(this);
        }

        #endregion
    }
}
