/*
 * Gives switch and contact devices protected accessors that read or set one channel by handing
 * this device and the channel to the shared ClewareApi instance; subclasses build their public
 * operations on these.
 */
namespace Cysaren.ServerSentinel.UsbLibrary.Cleware
{
    /// <summary>
    /// A Cleware device with switches or contacts, read and set through <see cref="ClewareApi"/>.
    /// </summary>
    public abstract class ClewareSwitchDeviceBase : ClewareDevice
    {
        #region Constructors

        protected ClewareSwitchDeviceBase(long pSerialNumber, int pVersion, int pIndex)
            : base(pSerialNumber, pVersion, pIndex)
        {
        }

        #endregion

        #region Methods

        protected SwitchState GetSwitch(SwitchId pSwitchId)
        {
            return ClewareApi.Instance.GetSwitch(this, pSwitchId);
        }

        protected void SetSwitch(SwitchId pSwitchId, SwitchState pState)
        {
            ClewareApi.Instance.SetSwitch(this, pSwitchId, pState);
        }

        #endregion
    }
}
