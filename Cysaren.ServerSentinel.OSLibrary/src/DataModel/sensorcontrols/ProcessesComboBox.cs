/*
 * A combo box that fills itself with the process names running on a host, read over WMI each time
 * its drop-down opens. Callers assign WMIObject first to supply the host, user name, password and
 * domain. The drop-down handler then calls FillComboBox, which opens a WmiSession, queries
 * Win32_Process and loads the names. Query errors are shown in a message box instead of being
 * thrown. InitializeComponent creates the components container, and Dispose releases it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.DataModel.Sensors.Sys;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.ServerSentinel.OSLibrary.Properties;

namespace Cysaren.DataModel.sensorcontrols
{
   public class ProcessesComboBox : ComboBox
   {
      public const string BindingMember = "State";
      #region card members
      /// <summary>
      /// Supplies the host and credentials for the query; while it is null, opening the drop-down
      /// leaves the list untouched.
      /// </summary>
      private IListProcesses m_WMIObject;
      private System.ComponentModel.IContainer components;
      #endregion

      #region event members
      private void OnComboBoxChooseProcessDropDown(object pSender, EventArgs pArgs)
      {
         FillComboBox();
      }
      #endregion

      #region events report

      #endregion

      #region initialize members

      public ProcessesComboBox()
      {
         InitializeComponent();

         // Hooking DropDown re-runs the WMI query on every open, so the list shows the processes
         // of that moment, at the cost of one round trip per open.
         DropDown += OnComboBoxChooseProcessDropDown;
      }
      /// <summary>
      /// Adding this control to the container lets the container dispose it together with its other
      /// components.
      /// </summary>
      public ProcessesComboBox(System.ComponentModel.IContainer container)
      {
         ///<summary>
         ///Required for Windows.Forms Class Composition Designer support
         ///</summary>
         container.Add(this);
         InitializeComponent();

         DropDown += OnComboBoxChooseProcessDropDown;
      }
      #endregion

      #region private members

      #endregion

      #region protected members

      #endregion

      #region public accessors

      public IListProcesses WMIObject
      {
         get { return m_WMIObject; }
         set { m_WMIObject = value; }
      }

      #endregion

      #region public members

      private void FillComboBox()
      {
         string lHost;

         // Returns before Items.Clear, so any items from an earlier fill remain.
         if (WMIObject == null) return;

         try
         {
            // The using block disposes lCursorSwitch even when the query throws.
            using (CursorSwitch lCursorSwitch = new CursorSwitch(this))
            {
               // Clearing before the query means a failed query leaves the list empty.
               Items.Clear();

               lHost = WMIObject.UncHost;

               // Strips the two leading backslashes of a UNC name, so \\srv becomes srv; names
               // without them pass unchanged.
               if (lHost.StartsWith("\\\\", StringComparison.OrdinalIgnoreCase))
               {
                  lHost = lHost.Substring(2);
               }


               WmiSession lWmiSession = new WmiSession(lHost, WMIObject.Username, WMIObject.PasswordPlain,
                                                       WMIObject.Domain);

               IList<Win32_Process> lProcesses =
                   lWmiSession.Query<Win32_Process>()
                       .Select(x=>x.Name)
                       .Where(x => x.ProcessId != 0)
                       .ToList();

               // why do I have to do this? if I don't, I get this weird error:
               // Failed to convert parameter value from a System.Linq.Enumerable+WhereSelectListIterator`2[WMICenter.Win32_Process,System.String] to a IWrapper
               string[] lNames = lProcesses.Select(x=>x.Name).OrderBy(x=>x).Distinct().ToArray(); 

               // The names arrive sorted with duplicates removed, so several instances of one
               // executable appear as a single entry.
               Items.AddRange(
                  lNames
               );
            }
         }
         catch (Exception lEx)
         {
            // Reports the unstripped UncHost together with the exception text.
            MessageBox.Show(string.Format(CultureInfo.CurrentCulture, 
               Resources.EditSensorWmiProcess_ErrorOccuredMessage, WMIObject.UncHost, lEx.Message), 
               Resources.EditSensorWmiProcess_ErrorOccured,
               MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }
      #endregion

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }


      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
      }
   
      internal static string Ⴓ(object p0, object p1, int p2, int p3)
      {
         return string.Empty;
      }
   }
}
