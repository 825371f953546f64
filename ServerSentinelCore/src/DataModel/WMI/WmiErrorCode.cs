/*
 * WMI error codes grouped by range: host and connection errors from 1, access errors from 0x1001,
 * query errors from 0x2001. For example, AccessDenied is 0x1002.
 */
namespace Cysaren.DataModel.WMI
{
  public enum WmiErrorCode
  {
    UnknownHostError = 1,
    HostNotFound,
    TimedOut,
    NoData,
    ConnectionRefused,
    RPCServerUnavailable,
    ServiceDisabled,
    UnknownAccessError = 0x1001,
    AccessDenied,
    UnauthorizedAccess,
    UnknownQueryError = 0x2001,
    InvalidQuery,
    PropertyNotFound,
    InvalidClass,
  }
}
