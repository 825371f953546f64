namespace Cysaren.ServerSentinel.GUI.Controls.ChartView
{
    partial class UserControlTChartComponent
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_ChartPresenter != null)
            {
                m_ChartPresenter.Dispose();
                m_ChartPresenter = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTChartComponent));
            this.tableLayoutPanelChartView = new System.Windows.Forms.TableLayoutPanel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSaveChart = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCopyChartToClipboard = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrintChart = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonView3D = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomIn = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomUndo = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonShowErrorRegions = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonShowWeekends = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonZero = new System.Windows.Forms.ToolStripButton();
            this.tChart1 = new Steema.TeeChart.TChart();
            this.contextMenuSensorDataChartView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.chartSaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chartCopyToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chartPrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.chartShowInRawViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanelChartView.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.contextMenuSensorDataChartView.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelChartView
            // 
            resources.ApplyResources(this.tableLayoutPanelChartView, "tableLayoutPanelChartView");
            this.tableLayoutPanelChartView.Controls.Add(this.toolStrip, 0, 0);
            this.tableLayoutPanelChartView.Controls.Add(this.tChart1, 1, 0);
            this.tableLayoutPanelChartView.Name = "tableLayoutPanelChartView";
            // 
            // toolStrip
            // 
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSaveChart,
            this.toolStripButtonCopyChartToClipboard,
            this.toolStripButtonPrintChart,
            this.toolStripSeparator3,
            this.toolStripButtonView3D,
            this.toolStripButtonZoomIn,
            this.toolStripButtonZoomUndo,
            this.toolStripButtonZoomOut,
            this.toolStripButtonShowErrorRegions,
            this.toolStripButtonShowWeekends,
            this.toolStripSeparator4,
            this.toolStripButtonZero});
            this.toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // toolStripButtonSaveChart
            // 
            this.toolStripButtonSaveChart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSaveChart.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.save16;
            resources.ApplyResources(this.toolStripButtonSaveChart, "toolStripButtonSaveChart");
            this.toolStripButtonSaveChart.Name = "toolStripButtonSaveChart";
            this.toolStripButtonSaveChart.Click += new System.EventHandler(this.OnChartSaveClick);
            // 
            // toolStripButtonCopyChartToClipboard
            // 
            this.toolStripButtonCopyChartToClipboard.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopyChartToClipboard.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.copy16;
            resources.ApplyResources(this.toolStripButtonCopyChartToClipboard, "toolStripButtonCopyChartToClipboard");
            this.toolStripButtonCopyChartToClipboard.Name = "toolStripButtonCopyChartToClipboard";
            this.toolStripButtonCopyChartToClipboard.Click += new System.EventHandler(this.OnCopyChartToClipboardClick);
            // 
            // toolStripButtonPrintChart
            // 
            this.toolStripButtonPrintChart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonPrintChart, "toolStripButtonPrintChart");
            this.toolStripButtonPrintChart.Name = "toolStripButtonPrintChart";
            this.toolStripButtonPrintChart.Click += new System.EventHandler(this.OnMenuPrintClick);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripButtonView3D
            // 
            this.toolStripButtonView3D.CheckOnClick = true;
            this.toolStripButtonView3D.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonView3D.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.cube16;
            resources.ApplyResources(this.toolStripButtonView3D, "toolStripButtonView3D");
            this.toolStripButtonView3D.Name = "toolStripButtonView3D";
            this.toolStripButtonView3D.Click += new System.EventHandler(this.OnToolStripButtonView3DClick);
            // 
            // toolStripButtonZoomIn
            // 
            this.toolStripButtonZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomIn.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.zoomin16;
            resources.ApplyResources(this.toolStripButtonZoomIn, "toolStripButtonZoomIn");
            this.toolStripButtonZoomIn.Name = "toolStripButtonZoomIn";
            this.toolStripButtonZoomIn.Click += new System.EventHandler(this.OnToolStripButtonZoomClick);
            // 
            // toolStripButtonZoomUndo
            // 
            this.toolStripButtonZoomUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomUndo.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.zoomundo16;
            resources.ApplyResources(this.toolStripButtonZoomUndo, "toolStripButtonZoomUndo");
            this.toolStripButtonZoomUndo.Name = "toolStripButtonZoomUndo";
            this.toolStripButtonZoomUndo.Click += new System.EventHandler(this.OnToolStripButtonZoomUndoClick);
            // 
            // toolStripButtonZoomOut
            // 
            this.toolStripButtonZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomOut.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.zoomout16;
            resources.ApplyResources(this.toolStripButtonZoomOut, "toolStripButtonZoomOut");
            this.toolStripButtonZoomOut.Name = "toolStripButtonZoomOut";
            this.toolStripButtonZoomOut.Click += new System.EventHandler(this.OnToolStripButtonZoomClick);
            // 
            // toolStripButtonShowErrorRegions
            // 
            this.toolStripButtonShowErrorRegions.Checked = true;
            this.toolStripButtonShowErrorRegions.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButtonShowErrorRegions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonShowErrorRegions.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.chartregions16;
            resources.ApplyResources(this.toolStripButtonShowErrorRegions, "toolStripButtonShowErrorRegions");
            this.toolStripButtonShowErrorRegions.Name = "toolStripButtonShowErrorRegions";
            this.toolStripButtonShowErrorRegions.Click += new System.EventHandler(this.OnToolStripButtonShowErrorRegionsClick);
            // 
            // toolStripButtonShowWeekends
            // 
            this.toolStripButtonShowWeekends.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonShowWeekends.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.calendar16;
            resources.ApplyResources(this.toolStripButtonShowWeekends, "toolStripButtonShowWeekends");
            this.toolStripButtonShowWeekends.Name = "toolStripButtonShowWeekends";
            this.toolStripButtonShowWeekends.Click += new System.EventHandler(this.OnToolStripButtonShowWeekendsClick);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // toolStripButtonZero
            // 
            this.toolStripButtonZero.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZero.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.graph_show_zero;
            resources.ApplyResources(this.toolStripButtonZero, "toolStripButtonZero");
            this.toolStripButtonZero.Name = "toolStripButtonZero";
            this.toolStripButtonZero.Click += new System.EventHandler(this.OnToolStripButtonZeroClick);
            // 
            // tChart1
            // 
            this.tChart1.Aspect.View3D = false;
            this.tChart1.Aspect.ZOffset = 0D;
            this.tChart1.Axes.Bottom.Labels.MultiLine = true;
            this.tChart1.Axes.Bottom.Labels.Style = Steema.TeeChart.AxisLabelStyle.Value;
            this.tChart1.Axes.Bottom.Title.Angle = 90;
            this.tChart1.Axes.Bottom.Title.Visible = false;
            this.tChart1.Axes.Left.MaximumRound = true;
            this.tChart1.Axes.Left.MinimumRound = true;
            this.tChart1.BackColor = System.Drawing.Color.Transparent;
            this.tChart1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.tChart1, "tChart1");
            this.tChart1.Header.Visible = false;
            this.tChart1.Legend.CheckBoxes = true;
            this.tChart1.Name = "tChart1";
            this.tChart1.Panel.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChart1.Panel.Bevel.Outer = Steema.TeeChart.Drawing.BevelStyles.None;
            this.tChart1.Panel.Brush.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.tChart1.Panel.Brush.Gradient.Visible = false;
            this.tChart1.TabStop = false;
            this.tChart1.Walls.View3D = false;
            this.tChart1.ClickLegend += new System.Windows.Forms.MouseEventHandler(this.OnChartClickLegend);
            this.tChart1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnUserControlTChartComponentKeyDown);
            this.tChart1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnChartMouseClick);
            this.tChart1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnChartMouseDown);
            this.tChart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnChartMouseMove);
            this.tChart1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnChartMouseUp);
            // 
            // contextMenuSensorDataChartView
            // 
            this.contextMenuSensorDataChartView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chartSaveToolStripMenuItem,
            this.chartCopyToClipboardToolStripMenuItem,
            this.chartPrintToolStripMenuItem,
            this.toolStripMenuItem1,
            this.chartShowInRawViewToolStripMenuItem});
            this.contextMenuSensorDataChartView.Name = "contextMenuSensorDataChartView";
            resources.ApplyResources(this.contextMenuSensorDataChartView, "contextMenuSensorDataChartView");
            this.contextMenuSensorDataChartView.Opening += new System.ComponentModel.CancelEventHandler(this.OnContextMenuSensorDataChartViewOpening);
            // 
            // chartSaveToolStripMenuItem
            // 
            this.chartSaveToolStripMenuItem.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.save16;
            this.chartSaveToolStripMenuItem.Name = "chartSaveToolStripMenuItem";
            resources.ApplyResources(this.chartSaveToolStripMenuItem, "chartSaveToolStripMenuItem");
            this.chartSaveToolStripMenuItem.Click += new System.EventHandler(this.OnChartSaveClick);
            // 
            // chartCopyToClipboardToolStripMenuItem
            // 
            this.chartCopyToClipboardToolStripMenuItem.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.copy16;
            this.chartCopyToClipboardToolStripMenuItem.Name = "chartCopyToClipboardToolStripMenuItem";
            resources.ApplyResources(this.chartCopyToClipboardToolStripMenuItem, "chartCopyToClipboardToolStripMenuItem");
            this.chartCopyToClipboardToolStripMenuItem.Click += new System.EventHandler(this.OnCopyChartToClipboardClick);
            // 
            // chartPrintToolStripMenuItem
            // 
            resources.ApplyResources(this.chartPrintToolStripMenuItem, "chartPrintToolStripMenuItem");
            this.chartPrintToolStripMenuItem.Name = "chartPrintToolStripMenuItem";
            this.chartPrintToolStripMenuItem.Click += new System.EventHandler(this.OnMenuPrintClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // chartShowInRawViewToolStripMenuItem
            // 
            this.chartShowInRawViewToolStripMenuItem.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.to_details16;
            this.chartShowInRawViewToolStripMenuItem.Name = "chartShowInRawViewToolStripMenuItem";
            resources.ApplyResources(this.chartShowInRawViewToolStripMenuItem, "chartShowInRawViewToolStripMenuItem");
            this.chartShowInRawViewToolStripMenuItem.Click += new System.EventHandler(this.OnChartShowInRawViewToolStripMenuItemClick);
            // 
            // UserControlTChartComponent
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelChartView);
            this.Name = "UserControlTChartComponent";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnUserControlTChartComponentKeyDown);
            this.tableLayoutPanelChartView.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.contextMenuSensorDataChartView.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelChartView;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonSaveChart;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopyChartToClipboard;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrintChart;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButtonView3D;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoomIn;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoomUndo;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoomOut;
        private System.Windows.Forms.ToolStripButton toolStripButtonShowErrorRegions;
        private System.Windows.Forms.ToolStripButton toolStripButtonShowWeekends;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private Steema.TeeChart.TChart tChart1;
        private System.Windows.Forms.ContextMenuStrip contextMenuSensorDataChartView;
        private System.Windows.Forms.ToolStripMenuItem chartSaveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chartCopyToClipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chartPrintToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem chartShowInRawViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonZero;
    }
}
