using System.ServiceModel;
using Cysaren.ServiceModel;

namespace Cysaren.ServerSentinel.Core.Utils {
	/// <summary>
	/// Helper client implementation to localize SpaceOBServer service.
	/// Access is considerably faster since data query is executed in SpaceOBServer application domain.
	/// Communicates with WCF through NetNamedPipeBinding.
	/// </summary>
	[ServiceContract]
	public interface ISpaceObServerHelper:ITestChannel {
		/// <summary>
		/// Whether the SpaceOBServer is installed and accessible at all.
		/// </summary>
		bool IsSpaceObServerInstalled { [OperationContract] get; }
		[OperationContract]
		void AddRootToDatabase(string pPath, bool pFollowMountPoints, bool pTrackAlternateDataStreamsAndHardLinks, bool pCalculateMD5Checksums,
			int pPurgeInterval, bool pUseChangeJournal, string pExcludeFilter, string pObservingServer, string pDatabase);
		[OperationContract]
		DirectoryInformation GetDirectoryInformation(int pFolderID);
		[OperationContract]
		string GetLastScanTime(string pPath);
		[OperationContract]
		int GetRootFolderID();
		[OperationContract]
		ScanState GetScanState(string pPath);
		[OperationContract]
		bool IsRootPathAvailable(string pPath);
		[OperationContract]
		void ScheduleScan(string pPath, string pScanTime, int pInterval, string pFirstScanDate);
		[OperationContract]
		void SetRootDirectory(string pDirectoryPath);
		[OperationContract]
		void StartScan(string pPath);
	}

	public enum ScanState {
		Unknown,
		NotScannedYet,
		InitalScanRunning,
		Scanned,
		UpdateScanRunning,
		ErrorInLastScan
	}
}
