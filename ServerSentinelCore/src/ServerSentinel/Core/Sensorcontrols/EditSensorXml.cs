/*
 * Provides an editor panel for an XmlSensor that shows its XML file path and up to four named
 * XPath expressions. When the sensor reports a property change, the editor copies the sensor's
 * values into the controls. User edits go the other way: the path is written on its Change event,
 * and the XPath list is rebuilt whenever focus leaves one of the four rows. While the user types a
 * name, rows sharing a name are flagged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cysaren.ExtensionMethods;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core.Components;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.ServerSentinel.Core.Sensorcontrols
{
  public class EditSensorXml : DataModel.Editors.EditExtendedSensor
  {
      /// <summary>A type the hidden-string calls name (typeof); it holds nothing.</summary>
      internal sealed class v { }

    private List<XpathUserControl> m_XpathControls;
    private Control[] m_SentinelControls;

    /// <summary>
    /// Built lazily and cached in this fixed order, so list index i maps to entry i of the sensor's
    /// XPaths.
    /// </summary>
    private List<XpathUserControl> XpathControls
    {
      get
      {
        if (m_XpathControls == null)
        {
          m_XpathControls = new List<XpathUserControl>();
          m_XpathControls.Add(xpathUserControl1);
          m_XpathControls.Add(xpathUserControl2);
          m_XpathControls.Add(xpathUserControl3);
          m_XpathControls.Add(xpathUserControl4);
        }
        return m_XpathControls;
      }
    }

    /// <summary>
    /// The array is allocated once with one slot more than the base array. The base controls are
    /// recopied on every get. For example, with three base controls the options panel sits at index
    /// 3.
    /// </summary>
    public override Control[] SentinelControls
    {
      get
      {
        if (m_SentinelControls == null)
        {
          m_SentinelControls = new Control[base.SentinelControls.Length + 1];
        }

        Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);
        m_SentinelControls[m_SentinelControls.Length - 1] = extendedPanelOptions;
        return m_SentinelControls;
      }
    }

    public EditSensorXml()
    {
      InitializeComponent();
      // This must follow InitializeComponent; otherwise the cached list would hold four null
      // fields.
      foreach (XpathUserControl xpathControl in XpathControls)
      {
        xpathControl.XPathNameTextChange += new System.EventHandler(XpathUserControl_OnXPathNameTextChange);
      }
    }

    protected override void OnSensorPropertyChanged(object pSender, System.ComponentModel.PropertyChangedEventArgs pArgs)
    {
      base.OnSensorPropertyChanged(pSender, pArgs);
      var xmlSensor = SentinelObject as XmlSensor;
      if (xmlSensor == null)
      {
        return;
      }

      // Set so that writing text into the controls does not echo back into the sensor through
      // OnUserChangeThroughUIControl.
      SuppressUiChangeEvents = true;
      xmlPathEdit.TextBox.Text = xmlSensor.XmlPath;

      // XmlPath is refreshed on every property change, but the rows only when XPaths changed. With
      // two XPaths, rows 0 and 1 are filled and rows 2 and 3 are cleared. Entries beyond the
      // fourth are not shown.
      if (pArgs.PropertyName.Equals("XPaths"))
      {
        var xpathList = xmlSensor.XPaths.ToList();
        for (int i = 0; i < XpathControls.Count && i < xpathList.Count; i++)
        {
          XpathControls[i].XPathName = xpathList[i].Name;
          XpathControls[i].XPathExpression = xpathList[i].Expression;
        }
        for (int i = xpathList.Count; i < XpathControls.Count; i++)
        {
          XpathControls[i].XPathName = string.Empty;
          XpathControls[i].XPathExpression = string.Empty;
        }
      }
      SuppressUiChangeEvents = false;
    }

    protected override void OnUserChangeThroughUIControl(object pSender, EventArgs pArgs)
    {
      // The base handler runs before the suppression check, so it still sees UI changes made
      // during a refresh.
      base.OnUserChangeThroughUI(pSender);
      var xmlSensor = SentinelObject as XmlSensor;
      if (SuppressUiChangeEvents || xmlSensor == null)
      {
        return;
      }

      if (pSender == xmlPathEdit)
      {
        xmlSensor.XmlPath = xmlPathEdit.TextBox.Text;
      }
    }

    private void OnXpathUserControlLeave(object pSender, EventArgs pEventArgs)
    {
      var xmlSensor = SentinelObject as XmlSensor;
      if (xmlSensor == null)
      {
        return;
      }

      // The list is rebuilt from scratch in row order. Rows missing either a name or an expression
      // are dropped.
      xmlSensor.XPaths.Clear();
      foreach (XpathUserControl xpathControl in XpathControls)
      {
        if (xpathControl.XPathName.IsNotNullOrEmpty() && xpathControl.XPathExpression.IsNotNullOrEmpty())
        {
          xmlSensor.XPaths.Add(xpathControl.XPathName, xpathControl.XPathExpression);
        }
      }
    }

    private void XpathUserControl_OnXPathNameTextChange(object pSender, EventArgs pEventArgs)
    {
      if (!XpathControls.Any())
      {
        return;
      }

      List<string> xpathNameList = new List<string>();
      XpathControls.ForEach(xpathControl => xpathNameList.Add(xpathControl.XPathName));
      foreach (XpathUserControl xpathControl in XpathControls)
      {
        if (xpathControl.XPathName.IsNullOrEmpty())
        {
          xpathControl.SetErrorDoubledXpathName(false);
          continue;
        }

        // Uses a case-sensitive Equals. For the names "a", "b", "a", "", rows 0 and 2 are flagged,
        // and the empty row is cleared.
        int count = xpathNameList.Count(s => s.Equals(xpathControl.XPathName));
        xpathControl.SetErrorDoubledXpathName(count >= 2);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        components?.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorXml));
            System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
            this.xmlPathEdit = new Cysaren.Shell.PathEdit();
            this.extendedPanelOptions = new Cysaren.Forms.ExtendedPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.xpathNameLabel = new System.Windows.Forms.Label();
            this.xpathLabel = new System.Windows.Forms.Label();
            this.xpathUserControl1 = new Cysaren.ServerSentinel.Core.Components.XpathUserControl();
            this.xpathUserControl2 = new Cysaren.ServerSentinel.Core.Components.XpathUserControl();
            this.xpathUserControl3 = new Cysaren.ServerSentinel.Core.Components.XpathUserControl();
            this.xpathUserControl4 = new Cysaren.ServerSentinel.Core.Components.XpathUserControl();
            this.xmlPathLabel = new System.Windows.Forms.Label();
            this.extendedPanelOptions.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // xmlPathEdit
            // 
            resources.ApplyResources(this.xmlPathEdit, "xmlPathEdit");
            this.xmlPathEdit.Button.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("xmlPathEdit.Button.Anchor")));
            this.xmlPathEdit.Button.Location = ((System.Drawing.Point)(resources.GetObject("xmlPathEdit.Button.Location")));
            this.xmlPathEdit.Button.Name = "ShowDialogButton";
            this.xmlPathEdit.Button.Size = ((System.Drawing.Size)(resources.GetObject("xmlPathEdit.Button.Size")));
            this.xmlPathEdit.Button.TabIndex = ((int)(resources.GetObject("xmlPathEdit.Button.TabIndex")));
            this.xmlPathEdit.Button.Text = resources.GetString("xmlPathEdit.Button.Text");
            this.xmlPathEdit.FolderMode = false;
            this.xmlPathEdit.Name = "xmlPathEdit";
            this.xmlPathEdit.Path = "";
            this.xmlPathEdit.Change += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // extendedPanelOptions
            // 
            resources.ApplyResources(this.extendedPanelOptions, "extendedPanelOptions");
            this.extendedPanelOptions.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Round;
            this.extendedPanelOptions.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(255)))), ((int)(((byte)(165)))), ((int)(((byte)(0)))));
            this.extendedPanelOptions.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelOptions.CaptionSize = 20;
            this.extendedPanelOptions.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelOptions.Controls.Add(this.tableLayoutPanel1);
            this.extendedPanelOptions.Controls.Add(this.xmlPathLabel);
            this.extendedPanelOptions.Controls.Add(this.xmlPathEdit);
            this.extendedPanelOptions.cornerSquare = 22;
            this.extendedPanelOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelOptions.graphicPath = graphicsPath2;
            this.extendedPanelOptions.Name = "extendedPanelOptions";
            this.extendedPanelOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelOptions.regionPath = graphicsPath1;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.xpathNameLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.xpathLabel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.xpathUserControl1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.xpathUserControl2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.xpathUserControl3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.xpathUserControl4, 0, 4);
            this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // xpathNameLabel
            // 
            resources.ApplyResources(this.xpathNameLabel, "xpathNameLabel");
            this.xpathNameLabel.Name = "xpathNameLabel";
            // 
            // xpathLabel
            // 
            resources.ApplyResources(this.xpathLabel, "xpathLabel");
            this.xpathLabel.Name = "xpathLabel";
            // 
            // xpathUserControl1
            // 
            resources.ApplyResources(this.xpathUserControl1, "xpathUserControl1");
            this.tableLayoutPanel1.SetColumnSpan(this.xpathUserControl1, 2);
            this.xpathUserControl1.Name = "xpathUserControl1";
            this.xpathUserControl1.XPathExpression = "";
            this.xpathUserControl1.XPathName = "";
            this.xpathUserControl1.Leave += new System.EventHandler(this.OnXpathUserControlLeave);
            // 
            // xpathUserControl2
            // 
            resources.ApplyResources(this.xpathUserControl2, "xpathUserControl2");
            this.tableLayoutPanel1.SetColumnSpan(this.xpathUserControl2, 2);
            this.xpathUserControl2.Name = "xpathUserControl2";
            this.xpathUserControl2.XPathExpression = "";
            this.xpathUserControl2.XPathName = "";
            this.xpathUserControl2.Leave += new System.EventHandler(this.OnXpathUserControlLeave);
            // 
            // xpathUserControl3
            // 
            resources.ApplyResources(this.xpathUserControl3, "xpathUserControl3");
            this.tableLayoutPanel1.SetColumnSpan(this.xpathUserControl3, 2);
            this.xpathUserControl3.Name = "xpathUserControl3";
            this.xpathUserControl3.XPathExpression = "";
            this.xpathUserControl3.XPathName = "";
            this.xpathUserControl3.Leave += new System.EventHandler(this.OnXpathUserControlLeave);
            // 
            // xpathUserControl4
            // 
            resources.ApplyResources(this.xpathUserControl4, "xpathUserControl4");
            this.tableLayoutPanel1.SetColumnSpan(this.xpathUserControl4, 2);
            this.xpathUserControl4.Name = "xpathUserControl4";
            this.xpathUserControl4.XPathExpression = "";
            this.xpathUserControl4.XPathName = "";
            this.xpathUserControl4.Leave += new System.EventHandler(this.OnXpathUserControlLeave);
            // 
            // xmlPathLabel
            // 
            resources.ApplyResources(this.xmlPathLabel, "xmlPathLabel");
            this.xmlPathLabel.Name = "xmlPathLabel";
            // 
            // EditSensorXml
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedPanelOptions);
            this.Name = "EditSensorXml";
            this.Controls.SetChildIndex(this.extendedPanelOptions, 0);
            this.extendedPanelOptions.ResumeLayout(false);
            this.extendedPanelOptions.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

    private System.ComponentModel.IContainer components;
    private Cysaren.Shell.PathEdit xmlPathEdit;
    private Cysaren.Forms.ExtendedPanel extendedPanelOptions;
    private System.Windows.Forms.Label xpathLabel;
    private System.Windows.Forms.Label xmlPathLabel;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Label xpathNameLabel;
    private Cysaren.ServerSentinel.Core.Components.XpathUserControl xpathUserControl1;
    private Cysaren.ServerSentinel.Core.Components.XpathUserControl xpathUserControl2;
    private Cysaren.ServerSentinel.Core.Components.XpathUserControl xpathUserControl3;
    private Cysaren.ServerSentinel.Core.Components.XpathUserControl xpathUserControl4;
  }
}
