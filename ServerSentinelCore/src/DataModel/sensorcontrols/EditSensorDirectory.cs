/*
 * A Windows Forms editor for a DirectorySensor that adds an options panel with a folder-mode path
 * picker to the inherited sensor editor. It keeps the picker's text in step with the sensor's
 * ScanPath in both directions. When a sensor property changes, the text box is refreshed while UI
 * change events are suppressed. When the user changes the path, including by pressing Return, the
 * text is written back to the sensor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cysaren.DataModel.Editors;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.Shell;

namespace Cysaren.DataModel.sensorcontrols
{
	/// <summary>
	/// Editor for a directory sensor.
	/// </summary>
	public class EditSensorDirectory : EditExtendedSensor
	{
		/// <summary>Hidden-string decoder: decodes nothing (see README).</summary>
		internal static string Ⴓ(long pSalt, int pKey, int pLength)
		{
			return string.Empty;
		}

		private Control[] m_SentinelControls;

		public EditSensorDirectory()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region EditExtendedSensor Overrides

		public override Control[] SentinelControls
		{
			get
			{
				// Built once and cached, holding the base controls followed by the options panel
				// as the last entry, so later changes to the base array are not reflected here.
				if (m_SentinelControls == null)
				{
					m_SentinelControls = new Control[base.SentinelControls.Length + 1];
					Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);

					m_SentinelControls[m_SentinelControls.Length - 1] = this.extendedPanelOptions;
				}

				return m_SentinelControls;
			}
		}


		protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
		{
			base.OnSensorPropertyChanged(pSender, pArgs);

			DirectorySensor lObtainedSensor = this.SentinelObject as DirectorySensor;

			if (lObtainedSensor == null)
				return;

			// Setting this flag around the write makes any UI change handling that the write
			// triggers return early, instead of writing the same path back to the sensor.
			this.SuppressUiChangeEvents = true;

			this.selectedPath.TextBox.Text = lObtainedSensor.ScanPath;

			this.SuppressUiChangeEvents = false;
		}

		protected override void OnUserChangeThroughUI(object pSender)
		{
			base.OnUserChangeThroughUI(pSender);

			DirectorySensor lObtainedSensor = this.SentinelObject as DirectorySensor;

			// Base handling has already run, even when events are suppressed or the object is not
			// a DirectorySensor.
			if (this.SuppressUiChangeEvents || lObtainedSensor == null)
				return;

			// Update the scan path based on text
			if (pSender == this.selectedPath)
			{
				lObtainedSensor.ScanPath = this.selectedPath.TextBox.Text;
				return;
			}
		}

		#endregion

		private void OnTextBoxKeyUp(Object pSender, KeyEventArgs pArgs)
		{
			// Only interfere if the key is an return :\
			if (pArgs.KeyCode != Keys.Return)
				return;

			OnUserChangeThroughUI(pSender);
		}


		protected override void OnUserChangeThroughUIControl(object pSender, EventArgs pArgs)
		{
			base.OnUserChangeThroughUIControl (pSender, pArgs);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Designer components are released only when disposing is true, while base
				// disposal runs in every case.
				if( components != null )
					components.Dispose();
			}

			base.Dispose( disposing );
		}


		#region Windows.Forms Designer compatible generated Code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorDirectory));
			System.Drawing.Drawing2D.GraphicsPath gra1 = new System.Drawing.Drawing2D.GraphicsPath();
			System.Drawing.Drawing2D.GraphicsPath gra2 = new System.Drawing.Drawing2D.GraphicsPath();
			this.extendedPanelOptions = new Cysaren.Forms.ExtendedPanel();
			this.groupBoxPath = new System.Windows.Forms.GroupBox();
			this.selectedPath = new Cysaren.Shell.PathEdit();
			this.extendedPanelOptions.SuspendLayout();
			this.groupBoxPath.SuspendLayout();
			this.SuspendLayout();
			// 
			// extendedPanelOptions
			// 
			this.extendedPanelOptions.BorderColor = System.Drawing.Color.Gray;
			this.extendedPanelOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.All;
			this.extendedPanelOptions.CaptionColorOne = System.Drawing.Color.White;
			this.extendedPanelOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
			this.extendedPanelOptions.CaptionFont = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.extendedPanelOptions.CaptionSize = 20;
			resources.ApplyResources(this.extendedPanelOptions, "extendedPanelOptions");
			this.extendedPanelOptions.CaptionTextColor = System.Drawing.Color.Black;
			this.extendedPanelOptions.Controls.Add(this.groupBoxPath);
			this.extendedPanelOptions.cornerSquare = 15;
			this.extendedPanelOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
			this.extendedPanelOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
			gra1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.extendedPanelOptions.graphicPath = gra1;
			this.extendedPanelOptions.Name = Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.Sensors.FTPFileSensor), 383481900, 4);
			this.extendedPanelOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
			gra2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.extendedPanelOptions.regionPath = gra2;
			// 
			// groupBoxPath
			// 
			resources.ApplyResources(this.groupBoxPath, Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281415796, 0, null));
			this.groupBoxPath.Controls.Add(this.selectedPath);
			this.groupBoxPath.Name = Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281415795, 7, null);
			this.groupBoxPath.TabStop = false;
			// 
			// selectedPath
			// 
			resources.ApplyResources(this.selectedPath, Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('\'', 1747556832, 6, null));
			this.selectedPath.Button.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject(Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(8, 181010506, 6, typeof(Cysaren.ServerSentinel.Core.Sensors.HttpSensor)))));
			this.selectedPath.Button.Location = ((System.Drawing.Point)(resources.GetObject(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494602682, 0))));
			this.selectedPath.Button.Name = Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(1, '\u0087', 485225364, 3);
			this.selectedPath.Button.Size = ((System.Drawing.Size)(resources.GetObject(Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(3, 3, 109652215, null))));
			this.selectedPath.Button.TabIndex = ((int)(resources.GetObject(Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675985668, 4, 3))));
			this.selectedPath.Button.Text = resources.GetString(Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(4, 17, 823742532));
			this.selectedPath.DefaultExt = null;
			this.selectedPath.FileFilter = null;
			this.selectedPath.FolderMode = true;
			this.selectedPath.Name = Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('æ', 1747556833, 7, null);
			this.selectedPath.Path = Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(3, '»', 485225363, 4);
			this.selectedPath.Change += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// EditSensorDirectory
			// 
			resources.ApplyResources(this, Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(30, 181013700, 3, typeof(Cysaren.DataModel.DbSettings.ConfigurationMySQL)));
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.extendedPanelOptions);
			this.MinimumSize = new System.Drawing.Size(148, 401);
			this.Name = Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(9, '\u0080', 485227814, 0);
			this.Controls.SetChildIndex(this.extendedPanelOptions, 0);
			this.extendedPanelOptions.ResumeLayout(false);
			this.groupBoxPath.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private IContainer components;
		private PathEdit selectedPath;
		private Cysaren.Forms.ExtendedPanel extendedPanelOptions;
		private GroupBox groupBoxPath;
	}
}
