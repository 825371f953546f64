/*
 * Edits a performance-counter sensor through four linked combo boxes: host, category, counter and
 * instance. Typing a host restarts a debounce timer. When the timer fires, the host is stored on
 * the sensor and its categories are fetched on a worker thread, which then feed the counter and
 * instance lists. UpdateControlsState replays a saved sensor's host, category, counter and
 * instance in that order, because each list is filled from the selection above it.
 * SuppressUiChangeEvents is raised while code sets the boxes, so those changes are not written
 * back to the sensor.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.DataModel.Editors;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core.Sensors;

#endregion

namespace Cysaren.ServerSentinel.Core.sensorcontrols
{
    public class EditSensorPerformanceCounter : EditExtendedSensor
    {
        /// <summary>A type the hidden-string calls name (typeof); it holds nothing.</summary>
        internal sealed class r { }

        /// <summary>
        /// Cached result of SentinelControls, built on first read and reused afterwards.
        /// </summary>
        private Control[] m_SentinelControls;

        /// <summary>
        /// True while the sensor has no machine name yet; in that state property changes only
        /// refresh the description, and control-driven changes stop before the base handler.
        /// </summary>
        private bool IsInit => string.IsNullOrEmpty(PerformanceCounterSensor.MachineName);

        /// <summary>
        /// Null when SentinelObject is not a PerformanceSensor; the change handlers return early on
        /// null.
        /// </summary>
        private PerformanceSensor PerformanceCounterSensor => SentinelObject as PerformanceSensor;

        public override Control[] SentinelControls
        {
            get
            {
                if (m_SentinelControls == null)
                {
                    // The base controls followed by the options panel as the last element, e.g.
                    // three base controls give an array of four with extendedPanelOptions at index
                    // 3.
                    m_SentinelControls = new Control[base.SentinelControls.Length + 1];
                    Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);
                    m_SentinelControls[m_SentinelControls.Length - 1] = extendedPanelOptions;
                }
                return m_SentinelControls;
            }
        }

		public EditSensorPerformanceCounter()
		{
			InitializeComponent();
		}

		protected override async void UpdateControlsState()
		{
			base.UpdateControlsState();

			// A sensor without a machine name starts from the local PC and goes through the same
			// path as a user edit, which stores the name and loads its categories.
			if (string.IsNullOrEmpty(PerformanceCounterSensor.MachineName))
			{
				hostComboBox.Text = hostComboBox.LocalHostItem.PC;
				OnUserChangeThroughUI(hostComboBox);
			}
			else if (PerformanceCounterWrapper.IsMachineValid(PerformanceCounterSensor.MachineName))
			{
				// Raised before filling the boxes so selecting items does not write back to the
				// sensor; it is lowered only after the last await.
				SuppressUiChangeEvents = true;
				hostComboBox.Text = PerformanceCounterSensor.MachineName;

				// Each list depends on the selection above it, so categories are loaded and
				// selected before counters, and counters before instances.
				await UpdateCategories();
				categoryComboBox.SelectedItem = categoryComboBox.Items.OfType<PerformanceCounterCategory>().FirstOrDefault(x => x.CategoryName.Equals(PerformanceCounterSensor.CategoryName));
				await UpdateCounters();
				counterComboBox.SelectedItem = counterComboBox.Items.OfType<PerformanceCounter>().FirstOrDefault(x => x.CounterName.Equals(PerformanceCounterSensor.CounterName));

				// The instance list is loaded only when the sensor already stores an instance
				// name.
				if (!string.IsNullOrEmpty(PerformanceCounterSensor.InstanceName))
				{
					await UpdateInstances();
					instanceComboBox.SelectedItem = instanceComboBox.Items.OfType<string>().FirstOrDefault(x => x.Equals(PerformanceCounterSensor.InstanceName));
				}

				SuppressUiChangeEvents = false;
			}
		}

		protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pEventArgs)
		{
			if (IsInit)
				SetTextBoxDescription();
			else
				base.OnSensorPropertyChanged(pSender, pEventArgs);

			if (PerformanceCounterSensor == null)
				return;

			SuppressUiChangeEvents = true;

			// Each box is set only when the sensor has a value; FindStringExact returns -1 when no
			// item matches, which leaves that box with no selection.
			if (!string.IsNullOrEmpty(PerformanceCounterSensor.MachineName))
				hostComboBox.Text = PerformanceCounterSensor.MachineName;
			if (!string.IsNullOrEmpty(PerformanceCounterSensor.CategoryName))
				categoryComboBox.SelectedIndex = categoryComboBox.FindStringExact(PerformanceCounterSensor.CategoryName);
			if (!string.IsNullOrEmpty(PerformanceCounterSensor.CounterName))
				counterComboBox.SelectedIndex = counterComboBox.FindStringExact(PerformanceCounterSensor.CounterName);
			if (!string.IsNullOrEmpty(PerformanceCounterSensor.InstanceName))
				instanceComboBox.SelectedIndex = instanceComboBox.FindStringExact(PerformanceCounterSensor.InstanceName);
			else
				instanceComboBox.Text = string.Empty;

			SuppressUiChangeEvents = false;
		}

		protected override void OnUserChangeThroughUI(object pSender)
		{
			// The base handler runs before the suppression check, so it sees every call, including
			// those made while boxes are filled by code.
			base.OnUserChangeThroughUI(pSender);

			if (SuppressUiChangeEvents)
				return;

			if (PerformanceCounterSensor == null)
				return;

			// The lower boxes stay disabled until the category refresh re-enables the category
			// box; UpdateCategories also clears the counter and instance items.
			if (pSender.Equals(hostComboBox))
			{
				categoryComboBox.Enabled = false;
				counterComboBox.Enabled = false;
				instanceComboBox.Enabled = false;

				PerformanceCounterSensor.MachineName = hostComboBox.Text;

				// This continuation runs only when loading categories faults, and it is scheduled
				// on the UI context so the message box, showing the host name and the inner
				// exception message, appears on the UI thread.
				UpdateCategories().ContinueWith(task => MessageBox.Show(this, string.Format(Properties.Resources.ErrorMessage_AnErrorOccurredWhileTryingToConnectToHost, PerformanceCounterSensor.MachineName) + Environment.NewLine + task.Exception.InnerException.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error),
					CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
			}
			else if (pSender == categoryComboBox)
			{
				PerformanceCounterSensor.CategoryName = categoryComboBox.Text;

				// Counters and instances are reloaded for the new category; neither call is
				// awaited here.
				UpdateCounters();
				UpdateInstances();
			}
			else if (pSender == instanceComboBox)
			{
				PerformanceCounterSensor.InstanceName = instanceComboBox.Text;
			}
			else if (pSender == counterComboBox)
			{
				PerformanceCounterSensor.CounterName = counterComboBox.Text;
			}
		}

		protected override void OnUserChangeThroughUIControl(object pSender, EventArgs pEventArgs)
		{
			if (SuppressUiChangeEvents)
				return;
		
			if (SentinelObject == null)
				return;

			// Control events before the sensor has a machine name stop here, so filling the boxes
			// during setup does not reach the base handler.
			if (IsInit)
				return;

			base.OnUserChangeThroughUIControl(pSender, pEventArgs);
		}

		/// <summary>
		/// Empty override: calls routed to this handler do nothing in this editor.
		/// </summary>
		protected override void OnUserChangeThroughUIControlWithoutCheck(object pSender, EventArgs pEventArgs)
		{

		}

		private void OnHostComboBoxTextChanged(object pSender, EventArgs pEventArgs)
		{
			// Each keystroke stops the pending tick, so only the last edit within the interval
			// triggers a lookup.
			timer.Stop();
			if (SuppressUiChangeEvents)
				return;

			// Shorter host text waits longer before a lookup: 1 character waits 3000 ms, 2 wait
			// 2000, 3 wait 1000, and 4 or more wait 500; empty text also falls to 500.
			switch (hostComboBox.Text.Length)
			{
				case 1:
					timer.Interval = 3000;
					break;
				case 2:
					timer.Interval = 2000;
					break;
				case 3:
					timer.Interval = 1000;
					break;
				default:
					timer.Interval = 500;
					break;
			}

			timer.Start();
		}

		/// <summary>
		/// Also wired to hostComboBox.SelectedIndexChanged, so picking a host from the list applies
		/// it at once instead of waiting for the timer.
		/// </summary>
		private void OnTimerTick(object pSender, EventArgs pEventArgs)
		{
			timer.Stop();
			OnUserChangeThroughUI(hostComboBox);
		}

		private async Task UpdateCategories()
		{
			using (new CursorSwitch())
			{
				categoryComboBox.Items.Clear();
				counterComboBox.Items.Clear();

				instanceComboBox.Items.Clear();

				// Category enumeration runs on a thread-pool thread because it may reach a remote
				// machine; the result is sorted by name and the first entry selected.
				var categories = await System.Threading.Tasks.Task.Run(() => PerformanceCounterCategory.GetCategories(PerformanceCounterSensor.MachineName));
				categoryComboBox.Items.AddRange(categories.OrderBy(x => x.CategoryName).ToArray());
				categoryComboBox.SelectedIndex = 0;

				categoryComboBox.Enabled = true;
			}
		}
    
		private async Task UpdateCounters()
		{
			using (new CursorSwitch())
			{
				var category = categoryComboBox.SelectedItem as PerformanceCounterCategory;
				// GetCounters with an empty string asks for the category's counters without naming
				// an instance.
				var counters = await System.Threading.Tasks.Task.Run(() => category.GetCounters(string.Empty));

				counterComboBox.Items.Clear();
				counterComboBox.Items.AddRange(counters.OrderBy(x => x.CounterName).ToArray());
				counterComboBox.SelectedIndex = 0;

				counterComboBox.Enabled = true;
			}
		}
    
		private async Task UpdateInstances()
		{
			using (new CursorSwitch())
			{
				var category = categoryComboBox.SelectedItem as PerformanceCounterCategory;
				var instances = await System.Threading.Tasks.Task.Run(() => category.GetInstanceNames());

				instanceComboBox.Items.Clear();
				// Categories without instances leave the instance box empty and its enabled state
				// unchanged.
				if (instances.Length > 0)
				{
					instanceComboBox.Items.AddRange(instances.OrderBy(x => x).ToArray());
					instanceComboBox.SelectedIndex = 0;

					instanceComboBox.Enabled = true;
				}
			}
		}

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

		#region Component Designer generated code
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorPerformanceCounter));
            System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
            this.extendedPanelOptions = new Cysaren.Forms.ExtendedPanel();
            this.tableLayoutPanelPerfMonOptions = new System.Windows.Forms.TableLayoutPanel();
            this.MachinenameLabel = new System.Windows.Forms.Label();
            this.CategoryLabel = new System.Windows.Forms.Label();
            this.categoryComboBox = new Cysaren.Forms.CysarenComboBox();
            this.hostComboBox = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
            this.CounterLabel = new System.Windows.Forms.Label();
            this.counterComboBox = new Cysaren.Forms.CysarenComboBox();
            this.InstanceLabel = new System.Windows.Forms.Label();
            this.instanceComboBox = new Cysaren.Forms.CysarenComboBox();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.extendedPanelOptions.SuspendLayout();
            this.tableLayoutPanelPerfMonOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hostComboBox)).BeginInit();
            this.SuspendLayout();
            // 
            // extendedPanelOptions
            // 
            resources.ApplyResources(this.extendedPanelOptions, "extendedPanelOptions");
            this.extendedPanelOptions.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Round;
            this.extendedPanelOptions.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanelOptions.CaptionFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelOptions.CaptionSize = 20;
            this.extendedPanelOptions.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelOptions.Controls.Add(this.tableLayoutPanelPerfMonOptions);
            this.extendedPanelOptions.cornerSquare = 13;
            this.extendedPanelOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelOptions.graphicPath = graphicsPath1;
            this.extendedPanelOptions.Name = "extendedPanelOptions";
            this.extendedPanelOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelOptions.regionPath = graphicsPath2;
            // 
            // tableLayoutPanelPerfMonOptions
            // 
            resources.ApplyResources(this.tableLayoutPanelPerfMonOptions, "tableLayoutPanelPerfMonOptions");
            this.tableLayoutPanelPerfMonOptions.Controls.Add(this.MachinenameLabel, 0, 0);
            this.tableLayoutPanelPerfMonOptions.Controls.Add(this.CategoryLabel, 0, 1);
            this.tableLayoutPanelPerfMonOptions.Controls.Add(this.categoryComboBox, 1, 1);
            this.tableLayoutPanelPerfMonOptions.Controls.Add(this.hostComboBox, 1, 0);
            this.tableLayoutPanelPerfMonOptions.Controls.Add(this.CounterLabel, 0, 2);
            this.tableLayoutPanelPerfMonOptions.Controls.Add(this.counterComboBox, 1, 2);
            this.tableLayoutPanelPerfMonOptions.Controls.Add(this.InstanceLabel, 0, 3);
            this.tableLayoutPanelPerfMonOptions.Controls.Add(this.instanceComboBox, 1, 3);
            this.tableLayoutPanelPerfMonOptions.Name = "tableLayoutPanelPerfMonOptions";
            // 
            // MachinenameLabel
            // 
            resources.ApplyResources(this.MachinenameLabel, "MachinenameLabel");
            this.MachinenameLabel.Name = "MachinenameLabel";
            // 
            // CategoryLabel
            // 
            resources.ApplyResources(this.CategoryLabel, "CategoryLabel");
            this.CategoryLabel.Name = "CategoryLabel";
            // 
            // categoryComboBox
            // 
            this.categoryComboBox.DisplayMember = "PerformanceCounterCategory.CategoryName";
            resources.ApplyResources(this.categoryComboBox, "categoryComboBox");
            this.categoryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.categoryComboBox.FormattingEnabled = true;
            this.categoryComboBox.Name = "categoryComboBox";
            this.categoryComboBox.SelectedValueChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // hostComboBox
            // 
            this.hostComboBox.AutoSuggestWithoutList = false;
            resources.ApplyResources(this.hostComboBox, "hostComboBox");
            this.hostComboBox.DropDownWidthAutoAdjust = false;
            this.hostComboBox.FormattingEnabled = true;
            this.hostComboBox.LowerCase = true;
            this.hostComboBox.Name = "hostComboBox";
            this.hostComboBox.Sorted = true;
            this.hostComboBox.TextChanged += new System.EventHandler(this.OnHostComboBoxTextChanged);
            this.hostComboBox.SelectedIndexChanged += new System.EventHandler(this.OnTimerTick);
            // 
            // CounterLabel
            // 
            resources.ApplyResources(this.CounterLabel, "CounterLabel");
            this.CounterLabel.Name = "CounterLabel";
            // 
            // counterComboBox
            // 
            this.counterComboBox.DisplayMember = "PerformanceCounter.CounterName";
            resources.ApplyResources(this.counterComboBox, "counterComboBox");
            this.counterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.counterComboBox.FormattingEnabled = true;
            this.counterComboBox.Name = "counterComboBox";
            this.counterComboBox.SelectedValueChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // InstanceLabel
            // 
            resources.ApplyResources(this.InstanceLabel, "InstanceLabel");
            this.InstanceLabel.Name = "InstanceLabel";
            // 
            // instanceComboBox
            // 
            resources.ApplyResources(this.instanceComboBox, "instanceComboBox");
            this.instanceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.instanceComboBox.FormattingEnabled = true;
            this.instanceComboBox.Name = "instanceComboBox";
            this.instanceComboBox.SelectedValueChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // timer
            // 
            this.timer.Interval = 3000;
            this.timer.Tick += new System.EventHandler(this.OnTimerTick);
            // 
            // EditSensorPerformanceCounter
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedPanelOptions);
            this.MinimumSize = new System.Drawing.Size(352, 747);
            this.Name = "EditSensorPerformanceCounter";
            this.Controls.SetChildIndex(this.extendedPanelOptions, 0);
            this.extendedPanelOptions.ResumeLayout(false);
            this.tableLayoutPanelPerfMonOptions.ResumeLayout(false);
            this.tableLayoutPanelPerfMonOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hostComboBox)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion Component Designer generated code

		/// <summary>
		/// Owns the timer and is disposed in Dispose when disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label MachinenameLabel;
		private System.Windows.Forms.Label CategoryLabel;
		private System.Windows.Forms.Label InstanceLabel;
		private System.Windows.Forms.Label CounterLabel;
    private Cysaren.Forms.ExtendedPanel extendedPanelOptions;
    private TableLayoutPanel tableLayoutPanelPerfMonOptions;
    private Cysaren.DataModel.UserControls.ServerComputerComboBox hostComboBox;
    private Cysaren.Forms.CysarenComboBox categoryComboBox;
    private Cysaren.Forms.CysarenComboBox counterComboBox;
    private Cysaren.Forms.CysarenComboBox instanceComboBox;
    private System.Windows.Forms.Timer timer;
  }
}
