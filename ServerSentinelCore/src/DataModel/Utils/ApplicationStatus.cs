/*
 * Passes application status to UI listeners through three events: status-bar text with gauge and
 * message-box flags, cursor changes, and tray balloon text. A single shared instance is created on
 * first access. Message setting formats the text and drops repeats, so listeners only hear of real
 * changes. ShowReminderDialog only builds the database-size dialog; it is shown and released later
 * by InitializationFinished, so the two must be called in that order. Static helpers check the
 * Administrators role, decide by OS version whether that check is needed, and launch a file with a
 * shell verb.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Security.Principal;
using System.Windows.Forms;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Utils;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core.Configuration;



namespace Cysaren.DataModel.Utils
{
  public class ApplicationStatus : IDisposable
  {
    /// <summary>
    /// Backing field for Instance; set on first read and never cleared here.
    /// </summary>
    private static ApplicationStatus m_ApplicationStatus;

    #region EVENTS
    /// <summary>
    /// Event for the observers.
    /// </summary>
    public event EventHandler<ApplicationStatusEventArgs> MessageChanged;
    /// <summary>
    /// Event for the observers.
    /// </summary>
    public event EventHandler<ApplicationStatusEventArgs> CursorChanged;
    /// <summary>
    /// Event for the observers.
    /// </summary>
    public event EventHandler<ApplicationStatusEventArgs> BalloonTipMessage;
    #endregion

    #region PROPERTIES
    /// <summary>
    /// The constructor is private, so this getter is the only way to obtain an instance; later
    /// reads return the same object.
    /// </summary>
    public static ApplicationStatus Instance
    {
      get
      {
        if (m_ApplicationStatus == null)
          m_ApplicationStatus = new ApplicationStatus();

        return m_ApplicationStatus;
      }
    }
    #endregion


    #region NON-PUBLIC VARIABLES

    /// <summary>
    /// Starts empty, so an early empty message raises no event, because SetMessage drops text equal
    /// to this.
    /// </summary>
    private string m_Message = string.Empty;

    private bool m_ShowOnCloseHint = true;

    /// <summary>
    /// Held from ShowReminderDialog until InitializationFinished shows it, or until Dispose frees
    /// it.
    /// </summary>
    private RemindMeLater m_RemindMeDialog;

    private bool m_Exited;
    // This variable ensures that the dispose methods are called only
    // once. They would not break otherwise, but why should we call
    // them more than once?
    private bool m_Disposed = false;
    #endregion

    #region PUBLIC PROPERTIES
    public string Message
    {
      set
      {
        // Passes the text as the only format argument and leaves the gauge alone, so braces in the
        // text are kept as written.
        SetMessage("{0}", value);
      }
      get
      {
        return m_Message;
      }
    }
    public bool Exited
    {
      set
      {
        m_Exited = value;
      }
      get
      {
        return m_Exited;
      }
    }
    public bool ShowOnCloseHint
    {
      set
      {
        m_ShowOnCloseHint = value;
      }
      get
      {
        return m_ShowOnCloseHint;
      }
    }
    #endregion


    #region PUBLIC METHODS
    /// <summary>
    /// Sets a new message.
    /// </summary>
    /// <param name="pValue">The message.</param>
    public void SetMessage(string pValue, params object[] pArgs)
    {
      // GaugeApplyVisibilityChange is false here, so listeners should ignore the gauge flag.
      SetMessage(false, false, pValue, pArgs);
    }
    /// <summary>
    /// Sets a new message and the gauge visibility.
    /// </summary>
    /// <param name="pValue">The message.</param>
    public void SetMessage(bool pGaugeVisible, string pValue, params object[] pArgs)
    {
      // Marks the gauge flag as meant to be applied.
      SetMessage(true, pGaugeVisible, pValue, pArgs);
    }
    /// <summary>
    /// Sets a new message and the gauge visibility.
    /// </summary>
    /// <param name="pValue">The message.</param>
    private void SetMessage(bool pChangeGauge, bool pGaugeVisible, string pValue, params object[] pArgs)
    {
      SetMessage(pChangeGauge, pGaugeVisible, false, pValue, string.Empty, pArgs);
    }
    /// <summary>
    /// Sets a new message and notifies the observers.
    /// </summary>
    /// <param name="pValue">The message.</param>
    public void SetMessage(bool pChangeGauge, bool pGaugeVisible, bool pShowMessageBox, string pValue, string pMessageBoxCaption, params object[] pArgs)
    {
      ApplicationStatusEventArgs e = null;
      // A null params array becomes empty so string.Format gets a valid argument list.
      if (pArgs == null)
        pArgs = new object[0];

      if (pValue == null)
        pValue = string.Empty;

      // For example, "Checking {0} of {1}" with 3 and 10 becomes "Checking 3 of 10".
      pValue = string.Format(CultureInfo.CurrentCulture, pValue, pArgs);
      // Text equal to the last message returns without an event, even when the gauge or
      // message-box flags differ.
      if (pValue.Equals(m_Message, StringComparison.CurrentCulture))
        return;

      this.m_Message = pValue;
      e = new ApplicationStatusEventArgs(m_Message);
      e.ShowMessageInMessageBox = pShowMessageBox;
      e.GaugeApplyVisibilityChange = pChangeGauge;
      e.GaugeVisible = pGaugeVisible;
      e.MessageBoxCaption = pMessageBoxCaption;

      // Without subscribers the message is still stored, so a later identical call stays silent.
      if (MessageChanged != null)
        MessageChanged(this, e);
    }

    /// <summary>
    /// Sets the cursor back to default.
    /// </summary>
    public void CursorReset()
    {
      // A null cursor is the signal for the default cursor; listeners decide what that means.
      CursorSet(null);
    }

    /// <summary>
    /// Sets the cursor to the specifed one.
    /// </summary>
    /// <param name="pCursor">The new cursor.</param>
    public void CursorSet(Cursor pCursor)
    {
      // Nothing is stored or compared, so every call raises the event.
      if (CursorChanged != null)
        CursorChanged(this, new ApplicationStatusEventArgs(pCursor));
    }

    private ApplicationStatus()
    {
    }

    /// <summary>
    /// This will show a reminder dialog with the specified parameters.
    /// </summary>
    public void ShowReminderDialog(string pDatabaseFile, int pMaxSizeMb)
    {
      // Builds the dialog without showing it; display waits for InitializationFinished.
      this.m_RemindMeDialog = new RemindMeLater();
      m_RemindMeDialog.MessageIcon = SystemIcons.Warning;
      this.m_RemindMeDialog.Caption = ServerSentinel.Core.Properties.Resources.Configuration_DatabaseSizeReminder_Caption;

      this.m_RemindMeDialog.TextDoNotAskAgain = ServerSentinel.Core.Properties.Resources.Configuration_DatabaseSizeReminder_DoNotAskAgain;
      // The file length is read now, so a missing file throws FileNotFoundException here. Format
      // arguments are the size text, the limit in megabytes and the path.
      this.m_RemindMeDialog.Text = string.Format(
        CultureInfo.CurrentCulture, ServerSentinel.Core.Properties.Resources.Configuration_DatabaseSizeReminder,
                                 StringHelper.BytesToUnits(new FileInfo(pDatabaseFile).Length),
                                 pMaxSizeMb,
                                 pDatabaseFile
                                 );

      this.m_RemindMeDialog.ButtonOk.Text = ServerSentinel.Core.Properties.Resources.OK;
      // Only the OK button is offered.
      this.m_RemindMeDialog.ButtonCancel.Visible = false;
      this.m_RemindMeDialog.SaveNegativeResult = false;
      this.m_RemindMeDialog.Size = new Size(560, 250);
      // Minimum size equals the 560 by 250 start size, so the dialog can grow but not shrink.
      this.m_RemindMeDialog.MinimumSize = this.m_RemindMeDialog.Size;
      this.m_RemindMeDialog.RegistryReminderKey = RegistrySettings.ServerSentinelRegistryBase + RegistrySettings.LiveReminderKeyRelativePath;

    }

    /// <summary>
    /// Is called when the UI operation of the granular application has finished.
    /// </summary>
    /// <param name="windowOwner"></param>
    public void InitializationFinished(IWin32Window windowOwner)
    {
      //Dialog may not be null... 
      if (this.m_RemindMeDialog != null)
        this.m_RemindMeDialog.ShowDialog(windowOwner);

      // Free the reminder resources
      if (this.m_RemindMeDialog != null)
        this.m_RemindMeDialog.Dispose();
      this.m_RemindMeDialog = null;
    }

    public void ShowBalloonTip(string pBalloonTipText)
    {
      // Like CursorSet, nothing is kept; listeners show the text.
      if (BalloonTipMessage != null)
        BalloonTipMessage(this, new ApplicationStatusEventArgs(pBalloonTipText));
    }

    public static bool IsAnAdministrator()
    {
      // The role test uses the current process token; under UAC a filtered token commonly reports
      // false until the process runs elevated.
      WindowsIdentity id = WindowsIdentity.GetCurrent();
      WindowsPrincipal principal = new WindowsPrincipal(id);
      return principal.IsInRole(WindowsBuiltInRole.Administrator);
    }

    public static bool IsAdminCheckNeeded()
    {
      // Only WindowsXP and WindowsServer2003 give true; every other value, including unrecognised
      // ones, gives false.
      OperatingSystemEx os = new OperatingSystemEx(string.Empty, null, null);

      if (os.OSVersion == Settings.OSVersionEnum.WindowsXP)
        return true;

      if (os.OSVersion == Settings.OSVersionEnum.WindowsServer2003)
        return true;

      return false;
    }

    public static bool RunElevated(string pFilePath)
    {
      ProcessStartInfo processInfo;
      try
      {
        processInfo = new ProcessStartInfo();
        // The verb comes from RegistrySettings.Lba_RunAs; in .NET Framework, ProcessStartInfo uses
        // shell execute by default, which is what applies verbs.
        processInfo.Verb = RegistrySettings.Lba_RunAs;
        processInfo.FileName = pFilePath;
        Process.Start(processInfo);
        return true;
      }
      catch (Win32Exception)
      {
        // Win32Exception, for example when the user declines the prompt or the file cannot be
        // found, maps to false. Other exceptions, such as InvalidOperationException for an empty
        // file name, reach the caller.
        return false;
      }
    }
    #endregion

    #region IDisposable interface members

    /// <summary>
    /// Determines if the object has already been disposed.
    /// </summary>
    public bool IsDisposed
    {
      get
      {
        return m_Disposed;
      }
    }

    /// <summary>
    /// Finalizer, called by the garbage collector (implicitly) or by the dispose function.
    /// </summary>
    ~ApplicationStatus()
    {
      // Passes false so the managed dialog is not touched during finalization; only the flag is
      // set.
      Dispose(false);
    }

    /// <summary>
    /// This will be called when the object is marked as disposed.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      // After an explicit dispose the finalizer has nothing left to do.
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Can be overridden to handle the dispose event independently.
    /// </summary>
    /// <param name="pDisposing"></param>
    protected virtual void Dispose(bool pDisposing)
    {
      // Repeated calls do nothing once the flag is set.
      if (m_Disposed)
        return;

      if (pDisposing)
      {
        if (m_RemindMeDialog != null)
        {
          m_RemindMeDialog.Dispose();
          m_RemindMeDialog = null;
        }
      }

      m_Disposed = true;
    }
    #endregion

  }
}
