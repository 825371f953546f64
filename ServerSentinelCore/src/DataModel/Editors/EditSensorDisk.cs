/*
 * Edits a disk sensor: a volume panel holds a path box and a drive list, and a WMI panel holds
 * host, user name and password. Sensor property changes are pushed into the controls, and user
 * edits are written back to the sensor. SuppressUiChangeEvents is raised during both directions so
 * that a control update made by code does not feed back into the sensor. FillListBox queries the
 * sensor's host over WMI to offer the volumes it reports.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using log4net;

using Cysaren.Net;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.Forms;
using Cysaren.DataModel.Utils;

namespace Cysaren.DataModel.Editors
{
   public partial class EditSensorDisk : EditExtendedSensor
   {
      public EditSensorDisk()
      {
         InitializeComponent();
      }

      #region Overrides
      public override Control[] SentinelControls
      {
         get
         {
               // ReSharper disable RedundantCheckBeforeAssignment
               if (m_SentinelControls == null)
               // ReSharper restore RedundantCheckBeforeAssignment
               {
                  // Built once and cached: two extra slots follow a copy of the base controls.
                  // With three base controls the array holds five, with the WMI panel at index 3
                  // and the volume panel at index 4.
                  m_SentinelControls = new Control[ base.SentinelControls.Length + 2];
                  Array.Copy( base.SentinelControls, m_SentinelControls, base.SentinelControls.Length );
                  m_SentinelControls[m_SentinelControls.Length - 1] = extendedPanelVolumeOptions;
                  m_SentinelControls[m_SentinelControls.Length - 2] = extendedPanelWmiOptions;
               }
               return m_SentinelControls;
         }
      }

      protected override void OnSensorPropertyChanged( object pSender, PropertyChangedEventArgs pArgs )
      {
         base.OnSensorPropertyChanged( pSender, pArgs );

         DiskSensor lWmiDiskSensor = SentinelObject as DiskSensor;
         // Only a Host change on a DiskSensor reloads the controls; other properties are handled
         // by the base class alone.
         if( pArgs.PropertyName == nameof(DiskSensor.Host) && lWmiDiskSensor != null )
         {
            SuppressUiChangeEvents = true;
            if( lWmiDiskSensor.Host != null )
            {
               // A leading double backslash is cut off for display, so "\\srv01" shows as "srv01".
               // A null host leaves the combo box text as it was.
               if( lWmiDiskSensor.Host.StartsWith( @"\\", StringComparison.CurrentCultureIgnoreCase ))
                  m_ComboBoxUncHost.Text = lWmiDiskSensor.Host.Substring( 2, lWmiDiskSensor.Host.Length - 2 );
               else
                  m_ComboBoxUncHost.Text = lWmiDiskSensor.Host;
            }

            textBoxUsername.Text = lWmiDiskSensor.Username;
            textBoxPassword.Text = lWmiDiskSensor.PasswordPlain;
            // Runs after the credentials are loaded, so for a local host it blanks the boxes just
            // filled and also clears the sensor's credentials.
            AdaptTextBoxes( lWmiDiskSensor );
            pathEditVolumeToCheck.Text = lWmiDiskSensor.Path;

            // Set before refilling so that FillListBox can capture this path as the previous
            // selection and restore it after reloading.
            listBoxDrives.SelectedItem = lWmiDiskSensor.Path;
            FillListBox();
            SuppressUiChangeEvents = false;
         }

      }

      protected override void OnUserChangeThroughUIControl( object pSender, EventArgs pArgs )
      {
         base.OnUserChangeThroughUIControl( pSender, pArgs );
      }

      protected override void OnUserChangeThroughUI( object pSender )
      {
         base.OnUserChangeThroughUI( pSender );

         DiskSensor lWmiDiskSensor = SentinelObject as DiskSensor;
         // The flag blocks reentry: setting SelectedIndex below fires the drive list handler,
         // whose nested call here is skipped while the flag is still raised.
         if( !SuppressUiChangeEvents &&
             lWmiDiskSensor != null )
         {
               SuppressUiChangeEvents = true;
               if( pSender == m_ComboBoxUncHost )
               {
                  // A new host invalidates the chosen volume, so the first listed drive is
                  // selected when the list has any entries.
                  lWmiDiskSensor.Host = m_ComboBoxUncHost.Text;
                  if( listBoxDrives.Items.Count > 0 )
                  {
                     listBoxDrives.SelectedIndex = 0;
                  }
               }
               else if( pSender == textBoxUsername )
               {
                  lWmiDiskSensor.Username = textBoxUsername.Text;
               }
               else if( pSender == textBoxPassword )
               {
                  lWmiDiskSensor.PasswordPlain = textBoxPassword.Text;
               }
               else if( pSender == pathEditVolumeToCheck )
               {
                  lWmiDiskSensor.Path = pathEditVolumeToCheck.Text;
               }

               // Runs after every edit, so changing the host to a local one clears and disables
               // the credential fields at once.
               AdaptTextBoxes( lWmiDiskSensor );
               SuppressUiChangeEvents = false;
         }
      }

      #endregion

      #region Control Events

      private void OnDriveListSelectedIndexChanged( object pSender, EventArgs pArgs )
      {
         if( listBoxDrives.SelectedItems.Count > 0 )
         {
            // The first selected entry becomes the path. The forwarded sender is the list box,
            // which matches no branch in OnUserChangeThroughUI, so only AdaptTextBoxes runs there.
            pathEditVolumeToCheck.Text = listBoxDrives.SelectedItems[0].ToString();
            OnUserChangeThroughUI( pSender );
         }
      }

      private void OnDrivesRefreshButtonClick( object sender, EventArgs e )
      {
         FillListBox();
      }

      #endregion

      #region Private

      private void AdaptTextBoxes( DiskSensor pWmiSensor )
      {
         // A local host needs no credentials, so both boxes are emptied and locked and the
         // sensor's user name and password are cleared. A remote host only re-enables the boxes
         // and keeps their contents.
         if( Network.IsLocalHost( pWmiSensor.Host ) )
         {
            textBoxPassword.Text = string.Empty;
            textBoxUsername.Text = string.Empty;
            textBoxPassword.Enabled = false;
            textBoxUsername.Enabled = false;
            pWmiSensor.Username = string.Empty;
            pWmiSensor.Password = string.Empty;
         }
         else
         {
            textBoxPassword.Enabled = true;
            textBoxUsername.Enabled = true;
         }
      }

      private void FillListBox()
      {
         DiskSensor lDiskSensor = SentinelObject as DiskSensor;
         // The exact string "localhost" stops the query with a message box. Other spellings of the
         // local machine are passed on to the WMI query.
         if( lDiskSensor.Host == "localhost" )
         {
            MessageBox.Show( Resources.EditSensorDisk_NoHostEntered,
                             Resources.EditSensorWmiDisk_ErrorOccured,
                             MessageBoxButtons.OK,
                             MessageBoxIcon.Hand );
            return;
         }

         // The wait cursor is reset in the finally block, so it is restored even when the query
         // throws.
         ApplicationStatus.Instance.CursorSet( Cursors.WaitCursor );
         try
         {
            // The earlier selection is kept so that it can be selected again if the reloaded list
            // still contains it.
            object lOldSelectedItem = listBoxDrives.SelectedItem;
            listBoxDrives.Items.Clear();

            string lHost = lDiskSensor.Host;
            if( lHost.StartsWith( @"\\", StringComparison.OrdinalIgnoreCase ) )
            {
               // WmiSession is given the bare host name, without the leading double backslash.
               lHost = lHost.Substring( 2 );
            }
            WmiSession lWmiSession = new WmiSession( lHost, lDiskSensor.Username, lDiskSensor.PasswordPlain, null );
            //==========================================================
            // Show local fixed disks only
            //==========================================================
            var lVolumes = lWmiSession.Query<Win32_LogicalDisk>()
               .Select( x => x.Name )
               .Where( x => (int)x.DriveType == 3 )
               .ToList();
            string[] lNames = lVolumes.Select( x => x.Name ).ToArray();
            listBoxDrives.Items.AddRange( lNames );
            // If the previous item is missing from the new list, nothing is selected, and the
            // check below falls back to the first entry.
            listBoxDrives.SelectedItem = lOldSelectedItem;
            //================================
            // Select first volume
            //================================
            if( listBoxDrives.SelectedItem == null )
               listBoxDrives.SelectedIndex = 0;
         }
         catch( Exception e )
         {
            // Any failure during the query or the list update is shown with the host and the
            // exception message instead of being rethrown.
            MessageBox.Show(
               string.Format( Resources.EditSensorWmiDisk_ErrorOccuredMessage, lDiskSensor.Host, e.Message ),
               Resources.EditSensorWmiDisk_ErrorOccured,
               MessageBoxButtons.OK,
               MessageBoxIcon.Hand );
         }
         finally
         {
            ApplicationStatus.Instance.CursorReset();
         }
      }

      #endregion
   }
}
