/*
 * Edits an xAP sensor: the host and the message filter, the source address ("vendor.device.instance")
 * whose messages the sensor takes. While the editor is open the sensor listens in promiscuous mode
 * and its listener collects the source of every message it sees; those sources fill the filter's
 * list, which follows the listener's FilterCacheChanged event. Sensor values flow into the controls
 * in OnSensorPropertyChanged, user edits flow back in OnUserChangeThroughUI; SuppressUiChangeEvents
 * keeps the first from being written back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Cysaren.ServerSentinel.MiscLibrary.Sensors;

namespace Cysaren.ServerSentinel.MiscLibrary.SensorControls
{
	/// <summary>
	/// Adds the xAP options panel to the common editor controls. It also keeps the listener
	/// subscription tied to whichever sensor is being edited.
	/// </summary>
	public class EditSensorXap : Cysaren.DataModel.Editors.EditExtendedSensor
	{
		public EditSensorXap()
		{
			InitializeComponent();
		}

		public override Control[] SentinelControls
		{
			get
			{
				if( m_SentinelControls == null)
				{
					// The array is built once from the base controls plus one slot, with the xAP
					// panel last; for example, three base controls give a four-element array.
					m_SentinelControls = new Control[base.SentinelControls.Length + 1];
					Array.Copy( base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);
					m_SentinelControls[ m_SentinelControls.Length - 1] = extendedPanelXapOptions;
				}
				return m_SentinelControls;
			}
		}

		protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
		{
			base.OnSensorPropertyChanged(pSender, pArgs);
			XapSensor oSensor = SentinelObject as XapSensor;
			if( oSensor == null)
				return;

			// When the edited sensor's listener changes, the handler moves from the old listener
			// to the new one, so the previous sensor's events stop arriving.
			if( m_Listener != oSensor.XapListener)
			{
				if( m_Listener != null)
					m_Listener.FilterCacheChanged -= OnFilterCacheChanged;
				m_Listener = oSensor.XapListener;
				m_Listener.FilterCacheChanged += OnFilterCacheChanged;
			}

			SuppressUiChangeEvents = true;
			textBoxHost.Text = oSensor.Host;
			FillMessageFilters();
			comboBoxMessageFilter.Text = oSensor.MessageFilter;
			SuppressUiChangeEvents = false;
		}

		protected override void OnUserChangeThroughUI(object pSender)
		{
			base.OnUserChangeThroughUI(pSender);
			XapSensor oSensor = SentinelObject as XapSensor;
			// The base handling runs first, even while updates are suppressed.
			if( SuppressUiChangeEvents || oSensor == null)
				return;
			if( pSender == textBoxHost)
				oSensor.Host = textBoxHost.Text;
			else if( pSender == comboBoxMessageFilter)
				oSensor.MessageFilter = comboBoxMessageFilter.Text;
		}

		private void FillMessageFilters()
		{
			if( m_Listener == null)
				return;
			// This only adds missing entries and never removes any, so a source stays listed after
			// it leaves the cache. Contains skips sources that are already listed.
			foreach( string sFilter in m_Listener.FilterCache)
			{
				if( !comboBoxMessageFilter.Items.Contains( sFilter))
					comboBoxMessageFilter.Items.Add( sFilter);
			}
		}

		private void OnFilterCacheChanged(object pSender, EventArgs pArgs)
		{
			// raised on the listener's thread
			if( IsDisposed || !IsHandleCreated)
				return;
			// BeginInvoke needs a window handle, hence the check above. It queues the refill on
			// the UI thread and returns at once, so the listener's thread is not blocked.
			BeginInvoke( new MethodInvoker( delegate
			{
				// The flag is saved and restored rather than cleared, so a refill never ends a
				// suppression that was already active.
				bool bSuppress = SuppressUiChangeEvents;
				SuppressUiChangeEvents = true;
				FillMessageFilters();
				SuppressUiChangeEvents = bSuppress;
			}));
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing)
			{
				// Unsubscribing keeps the listener from holding a reference to the disposed editor
				// and calling into it.
				if( m_Listener != null)
					m_Listener.FilterCacheChanged -= OnFilterCacheChanged;
				if( components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorXap));
			this.toolTipXap = new System.Windows.Forms.ToolTip(this.components);
			this.extendedPanelXapOptions = new Cysaren.Forms.ExtendedPanel();
			this.labelHost = new System.Windows.Forms.Label();
			this.textBoxHost = new System.Windows.Forms.TextBox();
			this.labelMessageFilter = new System.Windows.Forms.Label();
			this.comboBoxMessageFilter = new System.Windows.Forms.ComboBox();
			this.extendedPanelXapOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelHost
			// 
			resources.ApplyResources(this.labelHost, "labelHost");
			this.labelHost.Name = "labelHost";
			// 
			// textBoxHost
			// 
			resources.ApplyResources(this.textBoxHost, "textBoxHost");
			this.textBoxHost.Name = "textBoxHost";
			this.toolTipXap.SetToolTip(this.textBoxHost, resources.GetString("textBoxHost.ToolTip"));
			this.textBoxHost.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// labelMessageFilter
			// 
			resources.ApplyResources(this.labelMessageFilter, "labelMessageFilter");
			this.labelMessageFilter.Name = "labelMessageFilter";
			// 
			// comboBoxMessageFilter
			// 
			resources.ApplyResources(this.comboBoxMessageFilter, "comboBoxMessageFilter");
			this.comboBoxMessageFilter.FormattingEnabled = true;
			this.comboBoxMessageFilter.Name = "comboBoxMessageFilter";
			this.toolTipXap.SetToolTip(this.comboBoxMessageFilter, resources.GetString("comboBoxMessageFilter.ToolTip"));
			this.comboBoxMessageFilter.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// extendedPanelXapOptions
			// 
			this.extendedPanelXapOptions.BorderColor = System.Drawing.Color.Gray;
			this.extendedPanelXapOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.NoBorder;
			this.extendedPanelXapOptions.CaptionColorOne = System.Drawing.Color.White;
			this.extendedPanelXapOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
			this.extendedPanelXapOptions.CaptionFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.extendedPanelXapOptions.CaptionSize = 20;
			resources.ApplyResources(this.extendedPanelXapOptions, "extendedPanelXapOptions");
			this.extendedPanelXapOptions.CaptionTextColor = System.Drawing.Color.Black;
			this.extendedPanelXapOptions.Controls.Add(this.labelHost);
			this.extendedPanelXapOptions.Controls.Add(this.textBoxHost);
			this.extendedPanelXapOptions.Controls.Add(this.labelMessageFilter);
			this.extendedPanelXapOptions.Controls.Add(this.comboBoxMessageFilter);
			this.extendedPanelXapOptions.cornerSquare = 13;
			this.extendedPanelXapOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
			this.extendedPanelXapOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
			this.extendedPanelXapOptions.Name = "extendedPanelXapOptions";
			this.extendedPanelXapOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
			// 
			// EditSensorXap
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.extendedPanelXapOptions);
			this.Name = "EditSensorXap";
			this.Controls.SetChildIndex(this.extendedPanelXapOptions, 0);
			this.extendedPanelXapOptions.ResumeLayout(false);
			this.extendedPanelXapOptions.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Decodes the resource names of the library's resource classes; the names stay hidden here,
		/// so every name is empty.
		/// </summary>
		internal static class Ⴄ
		{
			internal static string Ⴍ(int p1, int p2, int p3)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// This caches SentinelControls and stays null until that property is first read.
		/// </summary>
		private Control[] m_SentinelControls;
		/// <summary>
		/// This is the listener whose FilterCacheChanged is currently subscribed. It stays null
		/// until the first sensor property change.
		/// </summary>
		private XapListener m_Listener;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTipXap;
		private Cysaren.Forms.ExtendedPanel extendedPanelXapOptions;
		private System.Windows.Forms.Label labelHost;
		private System.Windows.Forms.TextBox textBoxHost;
		private System.Windows.Forms.Label labelMessageFilter;
		private System.Windows.Forms.ComboBox comboBoxMessageFilter;
	}
}
