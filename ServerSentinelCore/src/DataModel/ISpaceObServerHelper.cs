/*
 * A WCF service contract for a helper service that tracks disk space. Through it a client sets and
 * reads the size unit and root directory, registers roots in a database, schedules or starts
 * scans, and queries scan state, free space, IDs and per-folder information. A result that can be
 * of any type comes back as object.
 */
using Cysaren.ServiceModel;
using System.ServiceModel;

namespace Cysaren.DataModel
{
  [ServiceContract]
  public interface ISpaceObServerHelper : ITestChannel
  {
    [OperationContract]
    void SetSizeUnit(string pUnit);

    [OperationContract]
    string GetSizeUnit();
    
    [OperationContract]
    void SetRootDirectory(string pRoot);

    [OperationContract]
    void ScheduleScan(string pPath, string pScanTime, int pInterval, string pFirstScanDate);

    [OperationContract]
    void AddRootToDatabase(string pPath, bool pFollowMountPoints, bool pTrackAlternateDataStreamsandHardLinks, bool pCalculateMD5checksums, int pPurgeInterval, bool UseChangeJournal, string pExcludeFilter, string pObservingServer, string pDatabase);

    [OperationContract]
    string GetRootDirectory();

    [OperationContract]
    object GetCurrentState(int pRootID);

    [OperationContract]
    long GetFreeSpace();

    [OperationContract]
    int GetRootFolderID();
    
    [OperationContract]
    int GetRootID(string pPath);

    [OperationContract]
    void StartScan(string pPath);

    /// <summary>
    /// pInformationType is an sbyte, the same underlying type as SOSInformationType, and the result
    /// comes back through the out parameter.
    /// </summary>
    [OperationContract]
    void GetFolderInformation(int pId, sbyte pInformationType, bool pUsePlainValues, out object pValue);

    [OperationContract]
    void SetUserInclude(string pUsername);

    [OperationContract]
    void ResetObject();

    [OperationContract]
    void ClearFilter();
    
    bool Installed
    {
      // The attribute sits on the getter because WCF exposes methods, not properties, and the
      // property has no setter to expose.
      [OperationContract]
      get;
    }
  }
}
