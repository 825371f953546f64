namespace Cysaren.DataModel.WMI
{
    public static class ErrorCode
    {
        /// <summary>
        /// The call was canceled by the message filter.
        /// </summary>
        public const uint RPC_E_CALL_CANCELLED = 0x80010002;

        public const uint ERROR_SERVICE_DISABLED = 0x80070422;

        public const uint RPC_S_SERVER_UNAVAILABLE = 0x800706BA;
    }
}
