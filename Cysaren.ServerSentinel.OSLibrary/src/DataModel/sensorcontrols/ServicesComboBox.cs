/*
 * A Windows Forms combo box that, each time its list drops down, queries the services of the host
 * named by an assigned IListService over WMI and lists them sorted by display name. The
 * IListService supplies the host, the credentials and the wanted service name. After each refill
 * the item whose Name matches that service name is selected. SelectItem does nothing before the
 * first drop-down. Items show their display name, or their internal name when it is empty. A
 * comparer orders items by that same text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;

using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.Forms;
using Cysaren.ServerSentinel.OSLibrary;
using Cysaren.ServerSentinel.OSLibrary.Sensors;
using Cysaren.DataModel.Sensors.Sys;
using Cysaren.ServerSentinel.OSLibrary.Resources;

namespace Cysaren.DataModel.sensorcontrols
{
  public class ServicesComboBox : ComboBox
  {
    #region Member Variables

    private List<ServiceComboBoxItem> m_ProcessList;
    /// <summary>
    /// Holds the host, credentials, domain and wanted service name. While it is null, drop-downs
    /// leave the list as it is.
    /// </summary>
    private IListService m_WMIObject;
    private System.ComponentModel.IContainer components;

    #endregion

    #region Constructor, Destructor

    public ServicesComboBox()
    {
      InitializeComponent();

      // The list is refilled on every drop-down, so it shows the host's services as they are when
      // the user opens it. The designer constructor registers the same handler.
      DropDown += new EventHandler( OnComboBoxChooseProcessDropDown );
    }

    public ServicesComboBox( IContainer container )
    {
      //
      // Required for Windows.Forms Class Composition Designer support
      //
      container.Add( this );      
      InitializeComponent();

      DropDown += new EventHandler( OnComboBoxChooseProcessDropDown );
    }

    #endregion

    #region Properties

    public IListService WMIObject
    {
      get
      {
        return m_WMIObject;
      }

      set
      {
        m_WMIObject = value;
      }
    }

    [DesignerSerializationVisibilityAttribute( DesignerSerializationVisibility.Hidden )]
    [Browsable( false )]
    public ServiceComboBoxItem SelectedService
    {
      get
      {
        // Returns null when nothing is selected or when the selection is not a
        // ServiceComboBoxItem.
        return ( SelectedItem as ServiceComboBoxItem );
      }
    }

    #endregion

    #region Public Members

    public void SelectItem()
    {
      if ( m_ProcessList == null )
        return;

      foreach ( ServiceComboBoxItem tempItem in  m_ProcessList )
      {
        // Matching ignores case under the current culture, so "Spooler" matches "spooler".
        if ( tempItem.Name.Equals( WMIObject.ServiceName, StringComparison.CurrentCultureIgnoreCase ) )
        {
          SelectedItem = tempItem;
          break;
        }
      }
    }

    #endregion

    #region Private/Internal Members

    private void FillComboBox()
    {
      string tempComputerName;
      WmiSession tempSession;
      IList<Win32_Service> tempList;

      if ( WMIObject == null )
        return;

      m_ProcessList = new List<ServiceComboBoxItem>();

      try
      {
        using ( new CursorSwitch( this ) )
        {
          Items.Clear();

          tempComputerName = WMIObject.UncHost;

          //---
          //--- DO: If MachineName Begins With \\ remove this as Wmi Will throw an Access Violation
          //---
          if ( tempComputerName.StartsWith( WmiProcessSensorData.Ⴅ( 8, 1286010049, 'D'), StringComparison.OrdinalIgnoreCase ) )
            tempComputerName = tempComputerName.Substring( 2 );
        
          // The session is opened with the plain-text password and domain taken from the
          // IListService.
          tempSession = new WmiSession( tempComputerName, WMIObject.Username, WMIObject.PasswordPlain, WMIObject.Domain );
          
          // The query projects only DisplayName and Name, which is all the items need.
          tempList = tempSession.Query<Win32_Service>().Select( x => x.DisplayName, x => x.Name ).ToList();

          // Items are sorted by DisplayName with the default comparer. This matches the shown text
          // except where DisplayName is empty and Name is shown instead.
          ServiceComboBoxItem[] tempComboBoxItems = tempList.Select( x => new ServiceComboBoxItem( x.Name, x.DisplayName ) )
            .OrderBy( x => x.DisplayName ).ToArray();

          Items.AddRange( tempComboBoxItems );
     
          // Preselection is skipped when ServiceName is null or empty. Because Items was cleared
          // above, the box then has no selection.
          if ( !string.IsNullOrEmpty( WMIObject.ServiceName ) )
          {
            foreach ( object tempItem in Items)
            {
              if ( ( tempItem as ServiceComboBoxItem ).Name.Equals( WMIObject.ServiceName, StringComparison.CurrentCultureIgnoreCase ) )
              {
                SelectedItem = tempItem;
                break;
              }
            }
          }
        }
      }
      catch (Exception tempEx)
      {
        // Any failure while connecting, querying or filling is shown in an error box with the host
        // and the exception message, and is not rethrown.
        MessageBox.Show( string.Format( CultureInfo.CurrentCulture, Cysaren.ServerSentinel.OSLibrary.Properties.Resources.ServicesComboBox_FillComboBox, WMIObject.UncHost, tempEx.Message ),
          Cysaren.ServerSentinel.OSLibrary.Properties.Resources.EditSensorWmiProcess_ErrorOccured, MessageBoxButtons.OK, MessageBoxIcon.Error );
      }
    
    }
    
    private void OnComboBoxChooseProcessDropDown( object pSender, EventArgs pArgs)
    {
      FillComboBox();
    }

    #endregion

    #region Protected Members

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Generated Code

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
    }

    #endregion

    #region Static Methods

    #endregion  
  }

  public class ServiceComboBoxItem
  {
    #region Properties

    public string Name { get; set; }
    public string DisplayName { get; set; }

    #endregion

    #region Constructor, Destructor

    public ServiceComboBoxItem( string pName, string pDisplayName )
    {
      DisplayName = pDisplayName;
      Name = pName;
    }

    #endregion

    #region Public Members

    public override string ToString()
    {
      // Falls back to Name when DisplayName is null or empty, so a service without a display name
      // still shows text.
      if ( string.IsNullOrEmpty( DisplayName ) )
      {
        return Name;
      }
      else
      {
        return DisplayName;
      }
    }

    #endregion

    #region Private/Internal Members

    #endregion
  }

  public class ServiceComboBoxItemComparer : IComparer<ServiceComboBoxItem>
  {
    /// <summary>
    /// Nulls sort first, and two nulls are equal. Other items compare their ToString text under the
    /// current culture, so a display name "Alerter" sorts before "Browser".
    /// </summary>
    public Int32 Compare( ServiceComboBoxItem x, ServiceComboBoxItem y )
    {
      if ( x == null )
      {
        if ( y == null )
        {
          return 0;
        }

        return -1;
      }

      if ( y == null )
      {
        return 1;
      }

      return string.Compare( x.ToString(), y.ToString(), StringComparison.CurrentCulture ); ;
    }
  }

}
