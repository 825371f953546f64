/*
 * Edits a FileSystemSensor through a WinForms options panel and keeps panel and sensor in step in
 * both directions. OnSensorPropertyChanged copies the sensor's path, patterns, triggers and
 * NotifyFilters into the controls while SuppressUiChangeEvents is set, and the UI handlers write
 * each user edit back to the sensor. Writes to the sensor are bracketed by LifetimeDestruct and
 * LifetimeInitialize, and the static m_Uncheck flag marks check changes made by code, so nested
 * handlers skip that bracketing and the indeterminate lock. FileName and DirectoryName are picked
 * with a radio group and the other flags in a check list; after an edit, SettingsHints decide
 * whether the start button is enabled.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Cysaren.Forms.UserControls;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Text.PatternMatching;
using System.Collections.Generic;
using System.Linq;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.GUI.HelperForms;

namespace Cysaren.ServerSentinel.Core.Sensorcontrols
{
    public partial class EditFileSystemSensor : Cysaren.DataModel.Editors.EditExtendedSensor
    {
        /// <summary>
        /// Wraps one NotifyFilters flag as a check list entry; the list shows DisplayName, a name
        /// looked up through ResourceHelper, and uses Filter as the item's value.
        /// </summary>
        private sealed class NotifyFiltersListBoxItem
        {
            public NotifyFilters Filter { get; set; }
            public string DisplayName
            {
                get
                {
                    return Cysaren.ServerSentinel.Core.Utils.ResourceHelper.GetDisplayName(Filter);
                }
            }

            public NotifyFiltersListBoxItem(NotifyFilters pFilter)
            {
                Filter = pFilter;
            }
        }
#region [Members]
        /// <summary>
        /// Static, so one flag is shared by every editor instance. While true, ItemCheck lets
        /// indeterminate items change, and the filter handlers skip
        /// LifetimeDestruct/LifetimeInitialize because their caller already holds that bracket.
        /// </summary>
        private static bool m_Uncheck = false;
        /// <summary>
        /// Cache for SentinelControls, filled on first read.
        /// </summary>
        private Control[] m_SentinelControls;
#endregion

#region [Ctor]
        public EditFileSystemSensor()
            : base()
        {
            InitializeComponent();

            //Otherwise the erroricon will be on cursor position
            errorProvider.SetIconPadding(IncludeFilterTextBox, -16);
            errorProvider.SetIconPadding(ExcludeFilterTextBox, -16);

            // Enum.GetValues yields the flags in ascending value order, so with FileName (1) and
            // DirectoryName (2) skipped the list holds six items: Attributes, Size, LastWrite,
            // LastAccess, CreationTime and Security at indexes 0 to 5. CheckListBoxStatehandler
            // addresses items by these indexes.
            List<NotifyFiltersListBoxItem> items = new List<NotifyFiltersListBoxItem>();
            foreach (object each in Enum.GetValues(typeof(NotifyFilters)))
            {
                // These two flags are set through the radio group instead.
                if (each.Equals(NotifyFilters.FileName) || each.Equals(NotifyFilters.DirectoryName))
                {
                    //Remove directory and file name notify filter
                    continue;
                }
                items.Add(new NotifyFiltersListBoxItem((NotifyFilters)each));
            }
            NotificationFiltersCheckListBox.DataSource = items;
            NotificationFiltersCheckListBox.DisplayMember = Cysaren.ExtensionMethods.SystemExtensions.GetPropertyName((NotifyFiltersListBoxItem)null, x => x.DisplayName);
            NotificationFiltersCheckListBox.ValueMember = Cysaren.ExtensionMethods.SystemExtensions.GetPropertyName((NotifyFiltersListBoxItem)null, x => x.Filter);

            extendedPanelOptions.CaptionText = Properties.Resources.EditFileSystemSensor_CaptionName;

            CheckSettingsValid(false);

            // The sensor may not be attached yet when the constructor runs; then the start button
            // keeps its designer state.
            FileSystemSensor lSensor = SentinelObject as FileSystemSensor;
            if (lSensor != null)
            {
                StartListeningButton.Enabled = !lSensor.SettingsHints.Any();
            }

        }
#endregion

#region [Public Properties]
        /// <summary>
        /// Base controls followed by the options panel as the last element. The array is built once
        /// and reused, so later changes to base.SentinelControls are not picked up.
        /// </summary>
        public override Control[] SentinelControls
        {
            get
            {
                if (m_SentinelControls == null)
                {
                    m_SentinelControls = new Control[base.SentinelControls.Length + 1];
                    Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);

                    m_SentinelControls[m_SentinelControls.Length - 1] = extendedPanelOptions;
                }
                return m_SentinelControls;
            }
        }
#endregion

#region [Protected Methodes]

        /// <summary>
        /// The sensor is torn down before the controls are refilled and set up again at the end;
        /// suppression keeps the control events fired by these assignments from writing back into
        /// the sensor.
        /// </summary>
        protected override void OnSensorPropertyChanged(object pSender, System.ComponentModel.PropertyChangedEventArgs pArgs)
        {
            base.OnSensorPropertyChanged(pSender, pArgs);

            FileSystemSensor lSensor = SentinelObject as FileSystemSensor;
            if (lSensor == null) return;

            lSensor.LifetimeDestruct();

            //Suffer from the changes done while checking the new value. What value is filled in comes from the sender
            SuppressUiChangeEvents = true;

            //Due to the missing access methods, we get the path and inc./exc. filter patterns manually

            PathTextBox.TextBox.Text = lSensor.Path;

            // When several patterns share a type, the last one ends up in the text box.
            if (lSensor.FilterPatterns.Any())
            {
                foreach (PatternBase each in lSensor.FilterPatterns)
                {
                    if (each.Type == PatternType.Include)
                    {
                        IncludeFilterTextBox.Text = each.Pattern;
                    }

                    if (each.Type == PatternType.Exclude)
                    {
                        ExcludeFilterTextBox.Text = each.Pattern;
                    }
                }
            }

            CreateCheckBox.Checked = lSensor.TriggerOnCreate;
            DeleteCheckBox.Checked = lSensor.TriggerOnDelete;
            RenameCheckBox.Checked = lSensor.TriggerOnRename;
            ChangeCheckBox.Checked = lSensor.TriggerOnChange;

            // Only for a NotifyFilters change are the radio group and the indeterminate locks
            // recomputed; suppression is lifted for that call because CheckListBoxStatehandler
            // returns early while it is set.
            if (pArgs.PropertyName.Equals(Cysaren.ExtensionMethods.SystemExtensions.GetPropertyName((FileSystemSensor)null, x => x.NotifyFilters)))
            {
                //We have to do this, because the internal value of the listbox is not updated when setting checkstate programmatically
                SuppressUiChangeEvents = false;
                CheckListBoxStatehandler();
                SuppressUiChangeEvents = true;
            }

            // Checks each item whose flag the sensor holds. While m_Uncheck is false, ItemCheck
            // keeps indeterminate items indeterminate, so locked items are not reopened here.
            for (int Counter = 0; Counter < NotificationFiltersCheckListBox.Items.Count; Counter++)
            {
                NotificationFiltersCheckListBox.SetItemChecked(Counter, lSensor.NotifyFilters.HasFlag((NotificationFiltersCheckListBox.Items[Counter] as NotifyFiltersListBoxItem).Filter));
            }

            m_Uncheck = true; //supress standard uncheck/checkstateindet. operation for this values
            // Both name flags select the combined button; with neither flag the radio selection is
            // left as it was.
            if (lSensor.NotifyFilters.HasFlag(NotifyFilters.FileName) && lSensor.NotifyFilters.HasFlag(NotifyFilters.DirectoryName))
            {
                FileAndDirectoryNameRadioButton.Checked = true;
            }
            else if (lSensor.NotifyFilters.HasFlag(NotifyFilters.FileName))
            {
                FilenameRadioButton.Checked = true;
            }
            else if (lSensor.NotifyFilters.HasFlag(NotifyFilters.DirectoryName))
            {
                DirectoryNameRadioButton.Checked = true;
            }

            m_Uncheck = false;

            lSensor.LifetimeInitialize();

            SuppressUiChangeEvents = false;
        }

        /// <summary>
        /// Adapts the EventHandler signature of the designer-wired events to OnUserChangeThroughUI.
        /// </summary>
        protected override void OnUserChangeThroughUIControl(object pSender, EventArgs pArgs)
        {
            OnUserChangeThroughUI(pSender);
        }

        /// <summary>
        /// Updates only the sensor property that matches the sending control, inside a
        /// LifetimeDestruct/LifetimeInitialize bracket, then revalidates. Nothing happens while
        /// suppression is set or when no FileSystemSensor is attached.
        /// </summary>
        protected override void OnUserChangeThroughUI(object pSender)
        {
            FileSystemSensor lSensor = SentinelObject as FileSystemSensor;
            if (SuppressUiChangeEvents) return;

            if (lSensor == null) return;

            lSensor.LifetimeDestruct();

            if (pSender == PathTextBox)
            {
                lSensor.Path = PathTextBox.TextBox.Text;
            }

            if (pSender == IncludeFilterTextBox || pSender == ExcludeFilterTextBox)
            {
                // A change in either box rebuilds both patterns: all are cleared and each valid
                // one is re-added. An invalid box loses its pattern from the sensor and shows an
                // error, while the other box's valid pattern is kept.
                lSensor.ClearRegexFilter();

                if (RegexPattern.IsValid(IncludeFilterTextBox.Text))
                {
                    errorProvider.SetError(IncludeFilterTextBox, null);
                    lSensor.FilterPatterns.Add(new RegexPattern() { Pattern = IncludeFilterTextBox.Text, Type = PatternType.Include });
                }
                else
                {
                    errorProvider.SetError(IncludeFilterTextBox, Properties.Resources.FileSystemSensor_RegexInvalid);
                }

                if (RegexPattern.IsValid(ExcludeFilterTextBox.Text))
                {
                    errorProvider.SetError(ExcludeFilterTextBox, null);
                    lSensor.FilterPatterns.Add(new RegexPattern() { Pattern = ExcludeFilterTextBox.Text, Type = PatternType.Exclude });
                }
                else
                {
                    errorProvider.SetError(ExcludeFilterTextBox, Properties.Resources.FileSystemSensor_RegexInvalid);
                }
            }

            if (pSender == CreateCheckBox)
            {
                lSensor.TriggerOnCreate = (pSender as CheckBox).Checked;
            }

            if (pSender == DeleteCheckBox)
            {
                lSensor.TriggerOnDelete = (pSender as CheckBox).Checked;
            }

            if (pSender == RenameCheckBox)
            {
                lSensor.TriggerOnRename = (pSender as CheckBox).Checked;
            }

            if (pSender == ChangeCheckBox)
            {
                lSensor.TriggerOnChange = (pSender as CheckBox).Checked;
                CheckListBoxStatehandler(); //disables other notify filter because of the bad performance for netshare or big filesystem
            }

            // These three triggers decide whether the radio group is enabled.
            if (pSender == CreateCheckBox || pSender == DeleteCheckBox || pSender == RenameCheckBox)
            {
                CheckListBoxStatehandler();
            }

            lSensor.LifetimeInitialize();

            // Validation runs after the sensor is set up again; any remaining SettingsHints keep
            // the start button disabled.
            CheckSettingsValid(false);
            FileSystemSensor lSensor2 = SentinelObject as FileSystemSensor;
            if (lSensor2 != null)
            {
                StartListeningButton.Enabled = !lSensor2.SettingsHints.Any();
            }
        }

        /// <summary>
        /// Derives control states from the triggers. With a create, delete or rename trigger the
        /// radio group is enabled; when it becomes enabled, the combined button is toggled off and
        /// on so it ends checked even if it already was. Without those triggers the group is
        /// disabled.
        /// </summary>
        private void CheckListBoxStatehandler()
        {
            FileSystemSensor lSensor = SentinelObject as FileSystemSensor;
            m_Uncheck = true;

            if (SuppressUiChangeEvents) return;

            if (lSensor == null) return;

            if (lSensor.TriggerOnCreate || lSensor.TriggerOnDelete || lSensor.TriggerOnRename)
            {
                if (!FileAndDirectoryNameRadioButtonGroup.Enabled)
                {
                    FileAndDirectoryNameRadioButtonGroup.Enabled = true;
                    FileAndDirectoryNameRadioButton.Checked = false;
                    FileAndDirectoryNameRadioButton.Checked = true;
                }
            }
            else
            {
                // Runs while m_Uncheck is true, so the name flags are rewritten from the current
                // radio index without their own Lifetime calls, before the group is disabled.
                FileAndDirectoryNameRadioButtonGroup_SelectedRadioButtonIndexChanged(null, null);
                FileAndDirectoryNameRadioButtonGroup.Enabled = false;
            }

            // With the change trigger on, a locked list (item 0 indeterminate) opens with Size and
            // LastWrite checked and the rest unchecked; a list that is already open stays as it
            // is. Without the trigger all six items are locked as indeterminate, which the
            // ItemCheck handler turns into clearing their flags on the sensor.
            if (lSensor.TriggerOnChange)
            {
                if (NotificationFiltersCheckListBox.GetItemCheckState(0) == CheckState.Indeterminate)
                {
                    NotificationFiltersCheckListBox.SetItemCheckState(0, CheckState.Unchecked);
                    NotificationFiltersCheckListBox.SetItemCheckState(1, CheckState.Checked);
                    NotificationFiltersCheckListBox.SetItemCheckState(2, CheckState.Checked);
                    NotificationFiltersCheckListBox.SetItemCheckState(3, CheckState.Unchecked);
                    NotificationFiltersCheckListBox.SetItemCheckState(4, CheckState.Unchecked);
                    NotificationFiltersCheckListBox.SetItemCheckState(5, CheckState.Unchecked);
                }
            }
            else
            {
                NotificationFiltersCheckListBox.SetItemCheckState(0, CheckState.Indeterminate);
                NotificationFiltersCheckListBox.SetItemCheckState(1, CheckState.Indeterminate);
                NotificationFiltersCheckListBox.SetItemCheckState(2, CheckState.Indeterminate);
                NotificationFiltersCheckListBox.SetItemCheckState(3, CheckState.Indeterminate);
                NotificationFiltersCheckListBox.SetItemCheckState(4, CheckState.Indeterminate);
                NotificationFiltersCheckListBox.SetItemCheckState(5, CheckState.Indeterminate);
            }

            m_Uncheck = false;
        }

        /// <summary>
        /// ItemCheck is raised before the check state changes, so the new flag set is computed from
        /// NewValue rather than from the list.
        /// </summary>
        private void CheckListBoxNotificationFiltersItemCheck(object pSender, ItemCheckEventArgs pEventArgs)
        {
            FileSystemSensor lSensor = SentinelObject as FileSystemSensor;

            if (!m_Uncheck && pEventArgs.CurrentValue == CheckState.Indeterminate)
            {
                //Indeterminate items can't be changed by the user
                pEventArgs.NewValue = CheckState.Indeterminate;
                return;
            }

            if (SuppressUiChangeEvents) return;

            if (lSensor == null) return;

            // When called from the state handler, the caller already holds the Lifetime bracket.
            if (!m_Uncheck)
            {
                lSensor.LifetimeDestruct();
            }

            if (pEventArgs.NewValue == CheckState.Checked)
            {
                // Checked ORs the item's flag in; Unchecked and Indeterminate both clear it. For
                // example, Size|LastWrite (8|16 = 24) with Size unchecked becomes 16.
                lSensor.NotifyFilters |= (NotificationFiltersCheckListBox.Items[pEventArgs.Index] as NotifyFiltersListBoxItem).Filter;
            }
            else
            {
                lSensor.NotifyFilters &= ~(NotificationFiltersCheckListBox.Items[pEventArgs.Index] as NotifyFiltersListBoxItem).Filter;
            }

            if (!m_Uncheck)
            {
                lSensor.LifetimeInitialize();
            }

            CheckSettingsValid(false);

            FileSystemSensor lSensor2 = SentinelObject as FileSystemSensor;
            if (lSensor2 != null)
            {
                StartListeningButton.Enabled = !lSensor2.SettingsHints.Any();
            }
        }

        /// <summary>
        /// Opens the sensor data viewer only for an existing directory; when the viewer already
        /// exists it is focused instead of creating another.
        /// </summary>
        private void ButtonStartListeningClick(object pSender, EventArgs pEventArgs)
        {
            if (!System.IO.Directory.Exists(PathTextBox.TextBox.Text))
            {
                MessageBox.Show(Properties.Resources.DirectorySensorInvalidPath, Properties.Resources.LogLevelError);
                return;
            }

            if (!SensorDataViewer.Instance.Created)
            {
                SensorDataViewer lInstance = new SensorDataViewer(SentinelObject);

                Form lThis = StartListeningButton.FindForm();

                lInstance.Owner = lThis;
                lInstance.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                // Centers the viewer in the part of the owner right of the options panel. Owner at
                // X 100, width 800, panel 300, viewer 400 gives X = 100 + 300 + (800 - 400 - 300)
                // / 2 = 450; Y is centered on the owner's height.
                lInstance.Location = new System.Drawing.Point(lThis.Location.X + extendedPanelOptions.Width + ((lThis.Width - lInstance.Width - extendedPanelOptions.Width) / 2), lThis.Location.Y + ((lThis.Height - lInstance.Height) / 2));

                var lScreens = Screen.AllScreens;
                // The viewer is shown at the computed place if it overlaps any screen's working
                // area; otherwise the loop falls through and it is moved to the owner's top-left
                // corner.
                for (int i = 0; i < lScreens.Length; i++)
                {
                    Screen lScreen = lScreens[i];

                    if (lScreen.WorkingArea.IntersectsWith(new System.Drawing.Rectangle(lInstance.Location.X, lInstance.Location.Y, lInstance.Width, lInstance.Height)))
                    {
                        lInstance.Show();
                        return;
                    }
                }

                if (!lInstance.Visible)
                {
                    //Not on a visible screen, so show it at the position of the owner
                    lInstance.Location = lThis.Location;
                    lInstance.Show();
                    return;
                }
            }
            else
            {
                SensorDataViewer.Instance.Focus();
            }
        }
#endregion

        /// <summary>
        /// Replaces only the FileName and DirectoryName bits with index + 1: indexes 0, 1 and 2
        /// give 1, 2 and 3, that is FileName, DirectoryName or both. Index -1, the designer default
        /// with nothing selected, gives 0 and clears both. The other flags are untouched, and
        /// SuppressUiChangeEvents is not checked here.
        /// </summary>
        private void FileAndDirectoryNameRadioButtonGroup_SelectedRadioButtonIndexChanged(object pSender, EventArgs pEventArgs)
        {
            FileSystemSensor lSensor = SentinelObject as FileSystemSensor;

            if (lSensor == null) return;

            if (!m_Uncheck)
            {
                lSensor.LifetimeDestruct();
            }

            NotifyFilters lFilter = (NotifyFilters)(FileAndDirectoryNameRadioButtonGroup.SelectedRadioButtonIndex + 1);

            lSensor.NotifyFilters &= ~(NotifyFilters.FileName | NotifyFilters.DirectoryName);
            lSensor.NotifyFilters |= lFilter;

            if (!m_Uncheck)
            {
                lSensor.LifetimeInitialize();
            }

            StartListeningButton.Enabled = !lSensor.SettingsHints.Any();
        }

        /// <summary>
        /// Releases the designer's component container before the base control is disposed.
        /// </summary>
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
    }
}
