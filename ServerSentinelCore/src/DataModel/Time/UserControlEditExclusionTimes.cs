/*
 * Edits a weekly set of excluded time spans through three child single-timespan editors, each
 * holding one begin quarter, one duration and a set of weekdays. Writing ExclusionTimes groups the
 * incoming spans by begin and duration and loads one group into each child. Reading it expands
 * every child back into one span per ticked day. The child array is filled in the constructor
 * after InitializeComponent, and both property paths index it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cysaren.DataModel.Time
{
    /// <summary>
    /// Spans that share begin and duration on several days show as one child with several days
    /// ticked, so up to three distinct begin/duration pairs per week can be displayed.
    /// </summary>
    public class UserControlEditExclusionTimes : UserControl
    {
        #region Members

        //This Composition of UserControlExcludeTimeSpans requires three ExludeTimeSpans controls to display all
        //enabled equal time spans of a week (for the moment!)
        private UserControlSingleTimespan[] m_TimeSpanControls;

        //The external source for the ExcludeTimeSpans
        private ExclusionTimes m_ExclusionTimes;

        #endregion //Members

        #region Properties

        /// <summary>
        /// Hidden from the designer grid and from designer serialization, so the form designer
        /// neither shows nor writes out this value.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ExclusionTimes ExclusionTimes
        {
            get
            {
                // A reference is kept and reused: its ExcludedTimeSpans list is cleared and
                // refilled on every read, so an object passed to the setter is itself overwritten
                // with the current control contents.
                if (m_ExclusionTimes == null)
                {
                    m_ExclusionTimes = new ExclusionTimes();
                }
                else
                {
                    m_ExclusionTimes.ExcludedTimeSpans.Clear();
                }
                foreach (ExcludeTimeSpan timeSpan in this.ExclusionTimeSpans)
                {
                    m_ExclusionTimes.ExcludedTimeSpans.Add(timeSpan);
                }
                return m_ExclusionTimes;
            }
            set
            {
                if (value != null)
                {
                    //no need to clear because is a new collection object
                    ExclusionTimeSpans = value.ExcludedTimeSpans;
                }
                else
                {
                    // A null value loads an empty collection, which clears all three children, and
                    // then stores null, so the next read creates a fresh ExclusionTimes.
                    ExclusionTimeSpans = new System.Collections.ObjectModel.ObservableCollection<ExcludeTimeSpan>();
                }
                m_ExclusionTimes = value;
            }
        }

        protected IList<ExcludeTimeSpan> ExclusionTimeSpans
        {
            get
            {
                IList<ExcludeTimeSpan> result = new List<ExcludeTimeSpan>();
                // Each child yields one span per selected day, e.g. Monday and Friday ticked with
                // begin 32 and duration 4 gives two spans, both 32/4; a child with duration 0
                // yields none.
                for (int i = 0; i < this.TimeSpanControls.Length; ++i)
                {
                    UserControlSingleTimespan tsControl = this.TimeSpanControls[i];
                    foreach (DayOfWeek dow in tsControl.SelectedDays)
                    {
                        if (tsControl.QuartersDuration > 0)
                        {
                            ExcludeTimeSpan ts = new ExcludeTimeSpan();
                            ts.DayOfWeek = dow;
                            ts.QuartersBegin = tsControl.QuartersBegin;
                            ts.QuartersCount = tsControl.QuartersDuration;
                            result.Add(ts);
                        }
                    }
                }
                return result;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // Groups spans by begin and duration: begin 36 with count 8 gives key (36 << 8) |
                // 8 = 9224, so Monday and Tuesday at 36/8 land in the same list.
                Dictionary<long, List<ExcludeTimeSpan>> c = new Dictionary<long, List<ExcludeTimeSpan>>();
                foreach (ExcludeTimeSpan ts in value)
                {
                    //key result is the quarter (1-96) when timespan begins and the number of quarters
                    long key = (ts.QuartersBegin << 8) | (byte)(ts.QuartersCount);
                    List<ExcludeTimeSpan> dow;
                    if (!c.ContainsKey(key))
                    {
                        dow = new List<ExcludeTimeSpan>();
                        c.Add(key, dow);
                    }
                    else
                    {
                        dow = c[key];
                    }
                    dow.Add(ts);
                }
                // The index keeps counting past the last child, so groups after the third are not
                // loaded into any control.
                int iTimeSpanControlIndex = 0;

                //Empty all TimeSpan UserControls (there should be at least three)
                this.TimeSpanControls[0].ClearControl();
                this.TimeSpanControls[1].ClearControl();
                this.TimeSpanControls[2].ClearControl();

                //Work the dictionary
                foreach (List<ExcludeTimeSpan> dCol in c.Values)
                {
                    //No excess, move to UserControls
                    if (iTimeSpanControlIndex < TimeSpanControls.Length)
                    {
                        //One control reached but is already empty
                        UserControlSingleTimespan tsControl = this.TimeSpanControls[iTimeSpanControlIndex];
                        // Every entry in a group has the same begin and count, so the first entry
                        // supplies those values and only the days differ.
                        List<DayOfWeek> dows = new List<DayOfWeek>();
                        for (int i = 0; i < dCol.Count; ++i)
                        {
                            //All items of the TimeSpanController collections are clones of the same
                            ExcludeTimeSpan ts = dCol[i];
                            dows.Add(ts.DayOfWeek);
                        }
                        tsControl.SelectedDays = dows;
                        tsControl.QuartersBegin = dCol[0].QuartersBegin;
                        tsControl.QuartersDuration = dCol[0].QuartersCount;
                    }

                    //Count through
                    ++iTimeSpanControlIndex;
                }
            }
        }

        //This members protected property allows eg subclasses to access the rand controls
        protected UserControlSingleTimespan[] TimeSpanControls
        {
            // Null until InitializeTimeSpanControls has run in the constructor.
            get { return m_TimeSpanControls; }
        }

        #endregion //Properties

        #region Constructor

        public UserControlEditExclusionTimes()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates the three child fields copied into
            // the array.
            InitializeTimeSpanControls();
        }

        private void InitializeTimeSpanControls()
        {
            //It's this simple until now
            m_TimeSpanControls = new UserControlSingleTimespan[3];
            m_TimeSpanControls[0] = userControlSingleTimespan1;
            m_TimeSpanControls[1] = userControlSingleTimespan2;
            m_TimeSpanControls[2] = userControlSingleTimespan3;
        }

        #endregion //Constructor

        #region IDisposable

        /// <summary>
        /// Child controls in the Controls collection are disposed by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion //IDisposable

        #region Windows.Forms controls' code

        /// <summary>
        /// Layout is suspended while the three children are placed in rows 0 to 2 and resources
        /// applied; each child starts at begin 0 and duration 1.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlEditExclusionTimes));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.userControlSingleTimespan1 = new Cysaren.DataModel.Time.UserControlSingleTimespan();
            this.userControlSingleTimespan2 = new Cysaren.DataModel.Time.UserControlSingleTimespan();
            this.userControlSingleTimespan3 = new Cysaren.DataModel.Time.UserControlSingleTimespan();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.userControlSingleTimespan1, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.userControlSingleTimespan2, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.userControlSingleTimespan3, 0, 2);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // userControlSingleTimespan1
            // 
            resources.ApplyResources(this.userControlSingleTimespan1, "userControlSingleTimespan1");
            this.userControlSingleTimespan1.MinimumSize = new System.Drawing.Size(380, 60);
            this.userControlSingleTimespan1.Name = "userControlSingleTimespan1";
            this.userControlSingleTimespan1.QuartersBegin = 0;
            this.userControlSingleTimespan1.QuartersDuration = 1;
            // 
            // userControlSingleTimespan2
            // 
            resources.ApplyResources(this.userControlSingleTimespan2, "userControlSingleTimespan2");
            this.userControlSingleTimespan2.MinimumSize = new System.Drawing.Size(380, 60);
            this.userControlSingleTimespan2.Name = "userControlSingleTimespan2";
            this.userControlSingleTimespan2.QuartersBegin = 0;
            this.userControlSingleTimespan2.QuartersDuration = 1;
            // 
            // userControlSingleTimespan3
            // 
            resources.ApplyResources(this.userControlSingleTimespan3, "userControlSingleTimespan3");
            this.userControlSingleTimespan3.MinimumSize = new System.Drawing.Size(380, 60);
            this.userControlSingleTimespan3.Name = "userControlSingleTimespan3";
            this.userControlSingleTimespan3.QuartersBegin = 0;
            this.userControlSingleTimespan3.QuartersDuration = 1;
            // 
            // UserControlEditExclusionTimes
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.MinimumSize = new System.Drawing.Size(380, 320);
            this.Name = "UserControlEditExclusionTimes";
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Created in InitializeComponent and reached afterwards through TimeSpanControls in this
        /// same order.
        /// </summary>
        private UserControlSingleTimespan userControlSingleTimespan1;
        private UserControlSingleTimespan userControlSingleTimespan2;
        private UserControlSingleTimespan userControlSingleTimespan3;
        private TableLayoutPanel tableLayoutPanel;
        private IContainer components;
        #endregion //Windows.Forms controls' code
    }
}
