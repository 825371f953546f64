/*
 * Scan progress states, from unknown through initial and update scans.
 */
namespace Cysaren.DataModel
{
  public enum SpaceObServerScanStatus
  {
    Unknwon,
    Not_Scanned_Yet,
    Inital_Scan_Running,
    Scanned,
    Update_Scan_running,
  }
}
