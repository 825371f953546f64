/*
 * Measures one directory and copies its size, allocated size, file and folder counts and
 * timestamps into the sensor's DirectorySensorData. Check picks a source: when
 * ApplicationSettings.UseSOS is set and SpaceObServerHelper reports an install, it asks that
 * helper; otherwise it launches an external process and parses its text output. Both query methods
 * build a fresh DirectorySensorData, which AssignValues then copies field by field into the shared
 * SensorData. SettingsInvalid also rewrites the hint array that SettingsHints returns, so the
 * hints reflect the most recent settings evaluation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Cysaren.DataModel.Attributes;
using Cysaren.ServerSentinel.Core.Utils;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;
using System.Diagnostics;
using System.IO;

using NHibernate.Mapping.Attributes;
using Action = Cysaren.ServerSentinel.Core.Actions.Action;

using Cysaren.DataModel.Editors;

namespace Cysaren.ServerSentinel.Core.Sensors
{
	/// <summary>
	/// Directory sensor stored as a joined subclass of SizeSensor, keyed on the SizeSensor_Id
	/// column.
	/// </summary>
	[SensorEditor(typeof(Cysaren.DataModel.sensorcontrols.EditSensorDirectory))]
	[JoinedSubclass(0, ExtendsType = typeof(SizeSensor))]
	[Key(1, Column = "SizeSensor_Id")]
	[SentinelObject(Group = SensorGroupEnum.Harddisk, HelpUrl = "Sensors_DirectorySensor.html")]
	public class DirectorySensor : SizeSensor, IProvideInitialSetup
	{
		#region Members

		/// <summary>
		/// Starts empty and is replaced on each read of SettingsInvalid, so SettingsHints is empty
		/// until that property has been read once.
		/// </summary>
		private string[] m_SettingsHints = new string[0];

		#endregion Members

		#region Properties

		public override long CheckIntervalMinimum
		{
			get
			{
				// 1 * 60 * 1000 = 60000.
				return 1 * 60 * 1000;
			}
		}

		[Cysaren.TemplateEngine.TemplateEngineSource("Information", "Sensor")]
		public override String Information
		{
			get
			{
				// Falls back to the unspecified-value text when ScanPath is null, so the
				// description never shows an empty path slot.
				return String.Format( CultureInfo.CurrentCulture, Properties.Resources.FolderSensorInformation, ScanPath != null ? ScanPath : Properties.Resources.CommonUnspecifiedValue );
			}
		}

        [Browsable( false )]
		public override IEnumerable<String> SettingsHints
		{
			get { return m_SettingsHints; }
		}

		public override SettingsStatus SettingsInvalid
		{
			get
			{
				SettingsStatus lStatus;

				SettingsStatus lExtendedStatus = base.SettingsInvalid;

				List<String> lList = new List<String>();
				// Copies the base hints first, so the path hint is appended after them.
				foreach ( String lString in base.SettingsHints )
                {
                    lList.Add( lString );
                }

				// A null path is invalid but adds no hint; only a path that fails to parse adds
				// DirectorySensorInvalidPath.
				if ( ScanPath == null ) 
				{
					lStatus = SettingsStatus.Invalid;
				} 
                else if ( !System.Uri.TryCreate( ScanPath, UriKind.Absolute, out var uri ) )
                {
                    // For example, "C:\data" parses as an absolute file URI and passes, while a
                    // relative "data" fails here.
                    lStatus = SettingsStatus.Invalid;
                    lList.Add( Properties.Resources.DirectorySensorInvalidPath );
                }
                else
				{
					lStatus = SettingsStatus.Valid;
				}
				// Side effect of this getter: the stored hints are replaced on every evaluation.
				m_SettingsHints = lList.ToArray();

                // This sensor's own failure wins; when the path is valid, the base class status
                // decides.
                return lStatus != SettingsStatus.Valid ? lStatus : lExtendedStatus;
			}
		}

		#endregion Properties

		#region Private Methods

		private void AssignValues( DirectorySensorData pDirectorySensorData )
		{
			// The cast throws InvalidCastException if SensorData is not a DirectorySensorData;
			// CreateSensorData here supplies that type.
			DirectorySensorData lData = ( DirectorySensorData )SensorData;
            lData.Size = pDirectorySensorData.Size;
			lData.AllocatedSize = pDirectorySensorData.AllocatedSize;
			lData.FileCount = pDirectorySensorData.FileCount;
			lData.LastWrite = pDirectorySensorData.LastWrite;
			lData.CreationTime = pDirectorySensorData.CreationTime;
			lData.LastAccess = pDirectorySensorData.LastAccess;
            lData.StatusFlag = pDirectorySensorData.StatusFlag;
			// Both FullPath and StatusFlag are copied unconditionally, so a value the query left
			// unset replaces the earlier value with the default.
			lData.FullPath = pDirectorySensorData.FullPath;
            lData.DirectoryCount = pDirectorySensorData.DirectoryCount;
		}

		#endregion Private Methods

		#region Public Methods

		public override CheckResult Check()
		{
            // Validates UncPath, not ScanPath, which SettingsInvalid checks.
            if ( String.IsNullOrEmpty( UncPath ) )
            {
                return new CheckResult( Properties.Resources.InvalidMachineName, SensorStatus.WARNING );
            } 
			else if ( ApplicationSettings.UseSOS && SpaceObServerHelper.Instance.IsSpaceObServerInstalled )
			{
				//SOS nutzen
				DirectorySensorData lData = QuerySpaceObServer( UncPath );
				// Exceptions from the helper query, such as the InvalidOperationException thrown
				// while a scan is pending, are not caught here and leave Check.
				AssignValues( lData );

				return new CheckResult( SensorStatus.OK );
			}

			//TreeSize nutzen oder SOS nicht installiert!
			try
			{
				DirectorySensorData lData = QueryTreeSize( UncPath );
				AssignValues( lData );

				return new CheckResult( SensorStatus.OK );

			}
			catch( Win32Exception ex )
			{
				// Win32 codes 3 (path not found) and 5 (access denied) become an ERROR result; any
				// other exit code is rethrown.
				if ( ex.NativeErrorCode == 3 || ex.NativeErrorCode == 5 )
				{
					return new CheckResult( ex.Message, ex, SensorStatus.ERROR );				
				}
				throw;

			}
		}

		public override Condition CreateDefaultCondition()
		{
			ConditionRelation lSensorCondition = new ConditionRelation();
			
			lSensorCondition.Name = Properties.Resources.FileSensorDefaultCondition;
			lSensorCondition.Description = String.Format( CultureInfo.CurrentCulture, Properties.Resources.CommonDefaultConditionFor, this.Name, this.GetType().Name ); 
			// The compared property name comes from this call and is used as returned.
			lSensorCondition.PropertyName = Core.Resources.ActionNotificationNetSend.Ⴈ( 1675988281, 6, 6 );
			lSensorCondition.Operator = ConditionOperator.GREATER;
            // 1048576 × 10240 = 10737418240; the condition fires when the property exceeds that
            // value.
            double size = 1048576d * 10240d;
            lSensorCondition.Value = size.ToString(CultureInfo.CurrentCulture);
			lSensorCondition.AssociatedActions.Add( DefaultConfiguration.DefaultMailAction );

			return lSensorCondition;
		}

		public override SensorData CreateSensorData()
		{
			return new DirectorySensorData();
		}

        static DirectorySensorData QuerySpaceObServer( String pPath )
        {
            ISpaceObServerHelper lSOS = SpaceObServerHelper.Instance;

            // An unknown root is registered, scheduled and scanned, then the call throws, so the
            // first check fails and later checks read the scan result.
            if ( !lSOS.IsRootPathAvailable( pPath ) )
            {
                lSOS.AddRootToDatabase( pPath, false, false, false, 30, true, String.Empty, String.Empty, String.Empty );
                lSOS.ScheduleScan( pPath, EditSensorHttp.Ⴀ( 1321254822, 23, 6 ), 1, DateTime.Now.ToString( XPathExtensionMethods.Ⴀ( null, 281419336, 0, null ), CultureInfo.CurrentCulture ) );
                lSOS.StartScan( pPath );

                throw new InvalidOperationException( Core.Resources.DirectorySensor.Error_SpaceObServer_RootNotAvailable.FormatString( pPath ) );
            }

            switch ( lSOS.GetScanState( pPath ) )
            {
                case ScanState.Unknown:
                    throw new InvalidOperationException( Core.Resources.DirectorySensor.Error_SpaceObServer_ScanStateUnknown.FormatString( pPath ) );

                case ScanState.NotScannedYet:
                    // Starts a scan but still throws, so this check reports no data.
                    SpaceObServerHelper.Instance.StartScan( pPath );
                    throw new InvalidOperationException( Core.Resources.DirectorySensor.Error_SpaceObServer_ScanState_NotYetScanned.FormatString( pPath ) );

                case ScanState.InitalScanRunning:
                    throw new InvalidOperationException( Core.Resources.DirectorySensor.Error_SpaceObServer_ScanStateInitialScanRunning );
            }

            //Set Directory
            lSOS.SetRootDirectory( pPath );
            DirectorySensorData lDirectorySensorData = new DirectorySensorData();
            Int32 lRootFolderID = lSOS.GetRootFolderID();
            DirectoryInformation lDirData = lSOS.GetDirectoryInformation( lRootFolderID );

            //Assigning values
            lDirectorySensorData.FullPath = pPath;

            lDirectorySensorData.FileCount = lDirData.FileCount;
            lDirectorySensorData.DirectoryCount = lDirData.FolderCount;

            lDirectorySensorData.Size = lDirData.Size;
            lDirectorySensorData.AllocatedSize = lDirData.AllocatedSize;

            lDirectorySensorData.CreationTime = lDirData.CreationTime;
            lDirectorySensorData.LastAccess = lDirData.LastAccessTime;
            lDirectorySensorData.LastWrite = lDirData.LastWriteTime;

            return lDirectorySensorData;
        }

        static DirectorySensorData QueryTreeSize( String pPath )
        {
            DirectorySensorData lDirectorySensorData;

            ProcessStartInfo lProcessStartInfo = new ProcessStartInfo();
            lProcessStartInfo.FileName = Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ( 1, 12, 823744983 );
            // The path is passed to the formatting call and also concatenated between the two
            // returned fragments.
            lProcessStartInfo.Arguments = XPathExtensionMethods.Ⴀ( null, 281419449, 2, pPath ) + pPath + XPathExtensionMethods.Ⴀ( null, 281419453, 6, null );
            lProcessStartInfo.CreateNoWindow = true;
            lProcessStartInfo.RedirectStandardOutput = true;
            lProcessStartInfo.RedirectStandardError = true;
            lProcessStartInfo.UseShellExecute = false;

            using ( Process lTreeSizeZoom = Process.Start( lProcessStartInfo ) )
            {
                // Both streams are drained asynchronously before waiting, so the child cannot
                // block on a full output pipe while this thread waits for its exit.
                var lErrorTask = lTreeSizeZoom.StandardError.ReadToEndAsync();
                var lOutputTask = lTreeSizeZoom.StandardOutput.ReadToEndAsync();

                // 5 * 60 * 1000 = 300000 milliseconds; on expiry the process is killed and a
                // TimeoutException is thrown.
                if ( lTreeSizeZoom.WaitForExit( 5 * 60 * 1000 ) == false )
                {
                    lTreeSizeZoom.Kill();
                    throw new TimeoutException( Core.Resources.DirectorySensor.Error_TreeSize_Timeout );
                }

                String lErrorMessage = lErrorTask.Result;
                String lLongResult = lOutputTask.Result;
                // Error output is only logged; it does not fail the check by itself.
                if ( !String.IsNullOrEmpty( lErrorMessage ) )
                {
                    logger.Warn( XPathExtensionMethods.Ⴀ( null, 281419423, 4, pPath ) + lErrorMessage );
                }

                // Only positive exit codes throw; zero and negative codes fall through to parsing.
                // Check catches this Win32Exception.
                if ( lTreeSizeZoom.ExitCode > 0 )
                    throw new Win32Exception( lTreeSizeZoom.ExitCode );

                // Empty entries are removed, so a trailing ';' does not add a field.
                String[] lData = lLongResult.Split( new[] { ';' }, StringSplitOptions.RemoveEmptyEntries );

                // Exactly seven fields are required, for example "100;4096;2;1;t1;t2;t3".
                if ( lData.Length != 7 )
                {
                    throw new InvalidOperationException( Core.Resources.DirectorySensor.Error_TreeSize_WrongNumberOfValues.FormatString( lLongResult ) );
                }
                else
                {
                    lDirectorySensorData = new DirectorySensorData();
                    // Fields are parsed with the invariant culture, in this order: size, allocated
                    // size, file count and directory count.
                    lDirectorySensorData.Size = Int64.Parse( lData[0], CultureInfo.InvariantCulture );
                    lDirectorySensorData.AllocatedSize = Int64.Parse( lData[1], CultureInfo.InvariantCulture );
                    lDirectorySensorData.FileCount = Int32.Parse( lData[2], CultureInfo.InvariantCulture );
                    lDirectorySensorData.DirectoryCount = Int32.Parse( lData[3], CultureInfo.InvariantCulture );
                    // Fields 4 to 6 are Windows file times, converted to local time in the order
                    // last write, last access, creation.
                    lDirectorySensorData.LastWrite = DateTime.FromFileTime( Int64.Parse( lData[4], CultureInfo.InvariantCulture ) );
                    lDirectorySensorData.LastAccess = DateTime.FromFileTime( Int64.Parse( lData[5], CultureInfo.InvariantCulture ) );
                    lDirectorySensorData.CreationTime = DateTime.FromFileTime( Int64.Parse( lData[6], CultureInfo.InvariantCulture ) );
                }
            }

            // FullPath is not set on this path, so AssignValues copies null into it.
            return lDirectorySensorData;
        }

        public override void SetupInitialValues()
        {
            // Seeds ScanPath with the value returned by this resource call.
            ScanPath = Core.Resources.ActionExecute.Ⴅ( null, 494607661, 7 );
        }

		#endregion Public Methods
	}
}
