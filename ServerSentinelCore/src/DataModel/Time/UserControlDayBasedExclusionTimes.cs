/*
 * Shows one day of a sensor as a bar of 96 quarter-hour cells. Each cell is painted with the
 * inactive brush when some action of the sensor's rules has an exclusion time in that quarter.
 * Hovering over a cell shows a tooltip listing those actions. Setting DayOfWeek or Sensor rebuilds
 * the per-quarter lists through AnalyseExclusionTimes, which then invalidates the control. OnPaint
 * records each cell's rectangle, and OnMouseMove relies on those rectangles sharing their index
 * with the action lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Logging;
using Cysaren.ServerSentinel.Core.Sensors;
using Action = Cysaren.ServerSentinel.Core.Actions.Action;

namespace Cysaren.DataModel.Time
{
    public class UserControlDayBasedExclusionTimes : UserControl
    {
        private Brush m_BrushActiveRegion = Brushes.Green;
        private Brush m_BrushInactiveRegion = Brushes.OrangeRed;
        private DayOfWeek m_DayOfWeek;
        private Sensor m_Sensor;

        private System.ComponentModel.IContainer components;
        private Label labelDayOfWeek;
        private ToolTip toolTip;

        /// <summary>
        /// Holds 24 hours times four quarters. Slot i starts i*15 minutes after midnight, so slot
        /// 37 covers 09:15 to 09:30.
        /// </summary>
        private readonly List<Action>[] m_ActionsPerQuarter = new List<Action>[96];
        /// <summary>
        /// Rebuilt on every paint and index-aligned with m_ActionsPerQuarter. It stays empty until
        /// the first paint, so mouse moves before then find no cell.
        /// </summary>
        private readonly List<Rectangle> m_RectangleRegions = new List<Rectangle>();


        public UserControlDayBasedExclusionTimes()
        {
            InitializeComponent();
            ClearActionsPerQuarter();
        }

        /// <summary>
        /// Gives every slot a fresh empty list instead of null, so painting and tooltip lookup can
        /// read Count directly.
        /// </summary>
        private void ClearActionsPerQuarter()
        {
            for (int i = 0; i < m_ActionsPerQuarter.Length; i++)
            {
                m_ActionsPerQuarter[i] = new List<Action>();
            }
        }


        public Brush BrushActiveRegion
        {
            get { return m_BrushActiveRegion; }
            set
            {
                m_BrushActiveRegion = value;
                Invalidate();
            }
        }

        /// <summary>
        /// For each action of each rule that has exclusion times, adds the action to every quarter
        /// covered by its spans on the selected day. An action covered by two overlapping spans
        /// lands twice in the same quarter. The early returns leave all lists empty, and the
        /// finally block still forces a repaint.
        /// </summary>
        private void AnalyseExclusionTimes()
        {
            try
            {
                ClearActionsPerQuarter();
                if (Sensor == null)
                    return;

                var exclusionsTimeSpans = Sensor.ExclusionTimes;
                if (Sensor.Rules == null)
                    return;

                foreach (var rule in Sensor.Rules)
                {
                    foreach (var action in rule.AssociatedActions)
                    {
                        if (action.ExclusionTimes == null)
                            continue;

                        var sTimeSpans = action.ExclusionTimes.GetTimeSpansOf(DayOfWeek);

                        foreach (var timeSpan in sTimeSpans)
                        {
                            for (int index = 0; index < timeSpan.QuartersCount; index++)
                            {
                                // A span must end within the day, with QuartersBegin plus
                                // QuartersCount at most 96. For example, begin 92 with count 4
                                // fills slots 92 to 95.
                                m_ActionsPerQuarter[timeSpan.QuartersBegin + index].Add(action);
                            }
                        }
                    }
                }
            }
            finally
            {
                Invalidate();
            }
        }

        public Brush BrushInactiveRegion
        {
            get { return m_BrushInactiveRegion; }
            set
            {
                m_BrushInactiveRegion = value;
                Invalidate();
            }
        }

        #region Overrides of Control

        protected override void OnPaint(PaintEventArgs pArgs)
        {
            base.OnPaint(pArgs);

            var graphics = pArgs.Graphics;
            Graphics g = graphics;

            int margin = 3;
            int marginInside = 3;
            // The bar starts 3 pixels to the right of the day label and is inset 3 pixels from the
            // top, bottom and right edges.
            int left = labelDayOfWeek.Location.X + labelDayOfWeek.Width + margin;
            int top = marginInside;

            Rectangle mainRect = new Rectangle(left, top, Width - left - margin,
                                               Height - top - marginInside);

            g.DrawRectangle(Pens.Gray, mainRect);
            // The whole bar is painted with the active brush first. Quarters that have actions are
            // then painted over cell by cell.
            g.FillRectangle(BrushActiveRegion, mainRect);

            left++;
            top++;

            // The per-cell width is kept as a float so cells spread evenly; a 480-pixel bar gives
            // 5 pixels per cell. Each cell is then drawn one pixel wider than the truncated width,
            // so rounding leaves no gaps between cells.
            float rectWidth = (float)mainRect.Width / m_ActionsPerQuarter.Length;

            m_RectangleRegions.Clear();

            for (int i = 0; i < m_ActionsPerQuarter.Length; i++)
            {
                List<Action> pActions = m_ActionsPerQuarter[i];
                Rectangle rectEntry = new Rectangle((int)(i * rectWidth) + left,
                                                    top, 1 + (int)rectWidth, Height - top - marginInside);

                m_RectangleRegions.Add(rectEntry);

                if (pActions.Count > 0)
                {
                    g.FillRectangle(BrushInactiveRegion, rectEntry);
                }
            }
        }

        #endregion

        #region Overrides of Control

        protected override void OnMouseMove(MouseEventArgs pArgs)
        {
            base.OnMouseMove(pArgs);

            bool bRectFound = false;
            for (int i = 0; i < m_RectangleRegions.Count; i++)
            {
                Rectangle rect = m_RectangleRegions[i];
                if (rect.Contains(pArgs.Location))
                {
                    bRectFound = true;

                    var pActions = m_ActionsPerQuarter[i];
                    // Converts the slot index to a time, with i>>2 as the hour and (i&3)*15 as the
                    // minute, so 37 becomes 09:15. Only the time part is used for the tooltip
                    // text.
                    var pTimeBegin = new DateTime(1, 1, 1, (i >> 2), (i & 3) * 15, 0);
                    string sText = GetTextFor(pActions, pTimeBegin);

                    // The tooltip is placed just below and right of the cursor, is shown again on
                    // every move inside a cell, and disappears after 3 seconds.
                    toolTip.Show(sText, this, pArgs.X + 10, pArgs.Y + 16, 3000);
                    break;
                }
            }

            if (bRectFound)
                return;

            toolTip.Hide(this);
        }

        /// <summary>
        /// Starts with a resource-formatted header line for the quarter's start time. Each action's
        /// name follows on a new line, plus a description line when one exists. An empty list
        /// yields only the header.
        /// </summary>
        private static string GetTextFor(List<Action> pActions, DateTime pTimeBegin)
        {
            StringBuilder sbAll = new StringBuilder();

            sbAll.Append(string.Format(System.Globalization.CultureInfo.CurrentCulture, Cysaren.ServerSentinel.Core.Resources.ActionExecute.Message_InfoFor, pTimeBegin));

            foreach (Action pAction in pActions)
            {
                sbAll.Append(Environment.NewLine);
                sbAll.Append(pAction.Name);
                if (!string.IsNullOrEmpty(pAction.Description))
                {
                    sbAll.Append(Environment.NewLine);
                    sbAll.Append(Cysaren.ServerSentinel.Core.Properties.Resources.SensorRepresentive_Description + pAction.Description);
                }
            }

            return sbAll.ToString();
        }

        #endregion

        #region Property: DayOfWeek

        public DayOfWeek DayOfWeek
        {
            get { return m_DayOfWeek; }
            set
            {
                m_DayOfWeek = value;
                // 1 January 2006 was a Sunday and Sunday is 0, so adding the enum value gives a
                // date on the wanted weekday. The "dddd" format turns it into the full day name in
                // the current culture.
                labelDayOfWeek.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:dddd}", new DateTime(2006, 1, 1 + (int)value));

                AnalyseExclusionTimes();
            }
        }

        #endregion

        #region Propert: Sensor

        public Sensor Sensor
        {
            get { return m_Sensor; }
            set
            {
                m_Sensor = value;
                AnalyseExclusionTimes();
            }
        }

        #endregion

        #region Disposable implementation

        /// <summary>
        /// Disposes the designer container, which owns the tooltip, only when disposing is true.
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

        #endregion

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlDayBasedExclusionTimes));
            this.labelDayOfWeek = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // labelDayOfWeek
            // 
            resources.ApplyResources(this.labelDayOfWeek, "labelDayOfWeek");
            this.labelDayOfWeek.Name = "labelDayOfWeek";
            // 
            // UserControlDayBasedExclusionTimes
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelDayOfWeek);
            this.Name = "UserControlDayBasedExclusionTimes";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
