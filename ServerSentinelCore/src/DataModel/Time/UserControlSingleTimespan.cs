/*
 * Lets a user choose weekdays and a start and end time on a quarter-hour grid. The constructor
 * indexes the seven day buttons by their Day value, so SelectedDays reads and writes them by
 * DayOfWeek. Two QuarterHourComboBoxes hold start and end: each start change recomputes the end
 * box's count and shift from the start, and QuartersDuration is end minus start. ClearControl
 * resets both boxes and unchecks every day.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Cysaren.DataModel.Time
{
    public class UserControlSingleTimespan : UserControl
    {
        internal const string err_PropertiesNotFound_1359 = "pSensorDataType";

        /// <summary>Hidden-string decoder: decodes nothing (see README).</summary>
        internal static string Ⴐ(int pOffset, char pSalt, int pKey, int pLength)
        {
            return string.Empty;
        }

        /// <summary>
        /// Keyed by each box's Day; Add throws on a repeated key, so every DayCheckBox must carry a
        /// distinct Day.
        /// </summary>
        private Dictionary<DayOfWeek, DayCheckBox> m_CheckBoxes = new Dictionary<DayOfWeek, DayCheckBox>();

        public UserControlSingleTimespan()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates the boxes and assigns their Day
            // values.
            m_CheckBoxes.Add(checkBoxSun.Day, checkBoxSun);
            m_CheckBoxes.Add(checkBoxMon.Day, checkBoxMon);
            m_CheckBoxes.Add(checkBoxTue.Day, checkBoxTue);
            m_CheckBoxes.Add(checkBoxWed.Day, checkBoxWed);
            m_CheckBoxes.Add(checkBoxTur.Day, checkBoxTur);
            m_CheckBoxes.Add(checkBoxFri.Day, checkBoxFri);
            m_CheckBoxes.Add(checkBoxSat.Day, checkBoxSat);
        }

        /// <summary>
        /// Gets or sets the days to select.
        /// </summary>
        /// <exception cref="T:System.ArgumentNullException">Value should not be null.</exception>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public IList<DayOfWeek> SelectedDays
        {
            get
            {
                // A new list is built on every read, so changing it does not check or uncheck any
                // box.
                List<DayOfWeek> selectedDays = new List<DayOfWeek>();

                foreach (KeyValuePair<DayOfWeek, DayCheckBox> element in m_CheckBoxes.Where(x => x.Value.Checked))
                {
                    selectedDays.Add(element.Key);
                }

                return selectedDays;
            }
            set
            {
                if (value is null) throw new ArgumentNullException("value");

                // Only checks the listed days; days absent from value keep their current state, so
                // call ClearControl first to replace a selection. Repeated days are harmless.
                foreach (DayOfWeek day in value)
                {
                    if (m_CheckBoxes.ContainsKey(day))
                    {
                        m_CheckBoxes[day].Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// The begin of the time span in quater hours.
        /// </summary>
        public int QuartersBegin
        {
            get { return quarterHourComboBox1.SelectedQuarter; }
            set
            {
                // An out-of-range quarter is swallowed and the previous start stays selected.
                try
                {
                    quarterHourComboBox1.SelectedQuarter = value;
                }
                catch (ArgumentOutOfRangeException) { } // value out of range, keep setting
            }
        }

        /// <summary>
        /// The length of the time span in quater hours.
        /// </summary>
        public int QuartersDuration
        {
            // Derived from both boxes rather than stored; start 8 and end 12 give 4.
            get { return quarterHourComboBox2.SelectedQuarter - quarterHourComboBox1.SelectedQuarter; }
            set  
            { 
                // Zero or negative lengths are ignored, leaving the end box as it was.
                if(value <= 0) return;

                try
                {
                    // The end is placed relative to the current start, so set QuartersBegin before
                    // QuartersDuration.
                    quarterHourComboBox2.SelectedQuarter = quarterHourComboBox1.SelectedQuarter + value;
                }
                catch (ArgumentOutOfRangeException) { } // value out of range, keep setting
            }
        }

        private void OnQuarterHourComboBoxFromSelectedIndexChanged(object pSender, EventArgs pArgs)
        {
            if (quarterHourComboBox1.SelectedItem != null)
            {
                // Saved before the end box's range is rebuilt so the same end quarter can be
                // reselected afterwards.
                int selectedIndex = quarterHourComboBox2.SelectedQuarter;
                // With 96 quarters a day, a start of 10 gives a count of 85 and a shift of 11.
                quarterHourComboBox2.QuarterCount = 96 - quarterHourComboBox1.SelectedQuarter - 1;
                quarterHourComboBox2.QuarterShift = quarterHourComboBox1.SelectedQuarter + 1;
                quarterHourComboBox2.SelectedQuarter = selectedIndex;
            }
        }

        public void ClearControl()
        {
            // The start box is reset before the end box so the end box's values win over whatever
            // the start box's change handler set.
            quarterHourComboBox1.QuarterCount = 95;
            quarterHourComboBox1.QuarterShift = 0;
            quarterHourComboBox1.SelectedQuarter = 0;
            quarterHourComboBox2.QuarterCount = 95;
            quarterHourComboBox2.QuarterShift = 1;
            quarterHourComboBox2.SelectedQuarter = 1;
            checkBoxSun.Checked = false;
            checkBoxMon.Checked = false;
            checkBoxTue.Checked = false;
            checkBoxWed.Checked = false;
            checkBoxTur.Checked = false;
            checkBoxFri.Checked = false;
            checkBoxSat.Checked = false;
        }

        #region Disposing

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only released on an explicit Dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designerscript

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserControlSingleTimespan));
            tableLayoutPanel = new TableLayoutPanel();
            panelTimeSpan = new Panel();
            quarterHourComboBox1 = new Forms.QuarterHourComboBox();
            label1 = new Label();
            quarterHourComboBox2 = new Forms.QuarterHourComboBox();
            label3 = new Label();
            labelDif = new Label();
            checkBoxSat = new DayCheckBox();
            checkBoxFri = new DayCheckBox();
            checkBoxSun = new DayCheckBox();
            checkBoxTur = new DayCheckBox();
            checkBoxMon = new DayCheckBox();
            checkBoxWed = new DayCheckBox();
            checkBoxTue = new DayCheckBox();
            tableLayoutPanel.SuspendLayout();
            panelTimeSpan.SuspendLayout();
            SuspendLayout();

            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            tableLayoutPanel.Controls.Add(checkBoxSat, 6, 0);
            tableLayoutPanel.Controls.Add(panelTimeSpan, 0, 1);
            tableLayoutPanel.Controls.Add(checkBoxFri, 5, 0);
            tableLayoutPanel.Controls.Add(checkBoxSun, 0, 0);
            tableLayoutPanel.Controls.Add(checkBoxTur, 4, 0);
            tableLayoutPanel.Controls.Add(checkBoxMon, 1, 0);
            tableLayoutPanel.Controls.Add(checkBoxWed, 3, 0);
            tableLayoutPanel.Controls.Add(checkBoxTue, 2, 0);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.SetColumnSpan(panelTimeSpan, 7);

            // 
            // panelTimeSpan
            // 
            panelTimeSpan.Controls.Add(quarterHourComboBox1);
            panelTimeSpan.Controls.Add(label1);
            panelTimeSpan.Controls.Add(quarterHourComboBox2);
            panelTimeSpan.Controls.Add(label3);
            panelTimeSpan.Controls.Add(labelDif);
            resources.ApplyResources(this.panelTimeSpan, "panelTimeSpan");
            panelTimeSpan.Name = "panelTimeSpan";

            // 
            // quarterHourComboBox1
            // 
            resources.ApplyResources(this.quarterHourComboBox1, "quarterHourComboBox1");
            quarterHourComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            quarterHourComboBox1.DropDownWidthAutoAdjust = false;
            quarterHourComboBox1.FormattingEnabled = true;
            quarterHourComboBox1.Name = "quarterHourComboBox1";
            quarterHourComboBox1.QuarterCount = 94;
            quarterHourComboBox1.SelectedQuarter = 0;
            quarterHourComboBox1.SelectedIndexChanged += new System.EventHandler(OnQuarterHourComboBoxFromSelectedIndexChanged);

            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            label1.Name = "label1";

            // 
            // quarterHourComboBox2
            // 
            resources.ApplyResources(this.quarterHourComboBox2, "quarterHourComboBox2");
            quarterHourComboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            quarterHourComboBox2.DropDownWidthAutoAdjust = false;
            quarterHourComboBox2.FormattingEnabled = true;
            quarterHourComboBox2.Name = "quarterHourComboBox2";
            quarterHourComboBox2.QuarterCount = 90;
            quarterHourComboBox2.QuarterShift = 1;
            quarterHourComboBox2.SelectedQuarter = 1;

            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            label3.Name = "label3";

            // 
            // labelDif
            // 
            resources.ApplyResources(this.labelDif, "labelDif");
            labelDif.Name = "labelDif";

            // 
            // checkBoxSat
            // 
            resources.ApplyResources(this.checkBoxSat, "checkBoxSat");
            checkBoxSat.Day = DayOfWeek.Saturday;
            checkBoxSat.FlatAppearance.BorderColor = Color.Silver;
            checkBoxSat.FlatAppearance.CheckedBackColor = Color.FromArgb(192, 0, 0);
            checkBoxSat.FlatAppearance.MouseDownBackColor = Color.Red;
            checkBoxSat.FlatAppearance.MouseOverBackColor = Color.FromArgb(255, 128, 128);
            checkBoxSat.Name = "checkBoxSat";
            checkBoxSat.UseVisualStyleBackColor = true;

            // 
            // checkBoxFri
            // 
            resources.ApplyResources(this.checkBoxFri, "checkBoxFri");
            checkBoxFri.Day = DayOfWeek.Friday;
            checkBoxFri.FlatAppearance.BorderColor = Color.Silver;
            checkBoxFri.FlatAppearance.CheckedBackColor = Color.FromArgb(192, 0, 0);
            checkBoxFri.FlatAppearance.MouseDownBackColor = Color.Red;
            checkBoxFri.FlatAppearance.MouseOverBackColor = Color.FromArgb(255, 128, 128);
            checkBoxFri.Name = "checkBoxFri";
            checkBoxFri.UseVisualStyleBackColor = true;

            // 
            // checkBoxSun
            // 
            resources.ApplyResources(this.checkBoxSun, "checkBoxSun");
            checkBoxSun.Day = DayOfWeek.Sunday;
            checkBoxSun.FlatAppearance.BorderColor = Color.Silver;
            checkBoxSun.FlatAppearance.CheckedBackColor = Color.FromArgb(192, 0, 0);
            checkBoxSun.FlatAppearance.MouseDownBackColor = Color.Red;
            checkBoxSun.FlatAppearance.MouseOverBackColor = Color.FromArgb(255, 128, 128);
            checkBoxSun.Name = "checkBoxSun";
            checkBoxSun.UseVisualStyleBackColor = true;

            // 
            // checkBoxTur
            // 
            resources.ApplyResources(this.checkBoxTur, "checkBoxTur");
            checkBoxTur.Day = DayOfWeek.Thursday;
            checkBoxTur.FlatAppearance.BorderColor = Color.Silver;
            checkBoxTur.FlatAppearance.CheckedBackColor = Color.FromArgb(192, 0, 0);
            checkBoxTur.FlatAppearance.MouseDownBackColor = Color.Red;
            checkBoxTur.FlatAppearance.MouseOverBackColor = Color.FromArgb(255, 128, 128);
            checkBoxTur.Name = "checkBoxTur";
            checkBoxTur.UseVisualStyleBackColor = true;

            // 
            // checkBoxMon
            // 
            resources.ApplyResources(this.checkBoxMon, "checkBoxMon");
            checkBoxMon.Day = DayOfWeek.Monday;
            checkBoxMon.FlatAppearance.BorderColor = Color.Silver;
            checkBoxMon.FlatAppearance.CheckedBackColor = Color.FromArgb(192, 0, 0);
            checkBoxMon.FlatAppearance.MouseDownBackColor = Color.Red;
            checkBoxMon.FlatAppearance.MouseOverBackColor = Color.FromArgb(255, 128, 128);
            checkBoxMon.Name = "checkBoxMon";
            checkBoxMon.UseVisualStyleBackColor = true;

            // 
            // checkBoxWed
            // 
            resources.ApplyResources(this.checkBoxWed, "checkBoxWed");
            checkBoxWed.Day = DayOfWeek.Wednesday;
            checkBoxWed.FlatAppearance.BorderColor = Color.Silver;
            checkBoxWed.FlatAppearance.CheckedBackColor = Color.FromArgb(192, 0, 0);
            checkBoxWed.FlatAppearance.MouseDownBackColor = Color.Red;
            checkBoxWed.FlatAppearance.MouseOverBackColor = Color.FromArgb(255, 128, 128);
            checkBoxWed.Name = "checkBoxWed";
            checkBoxWed.UseVisualStyleBackColor = true;

            // 
            // checkBoxTue
            // 
            resources.ApplyResources(this.checkBoxTue, "checkBoxTue");
            checkBoxTue.Day = DayOfWeek.Tuesday;
            checkBoxTue.FlatAppearance.BorderColor = Color.Silver;
            checkBoxTue.FlatAppearance.CheckedBackColor = Color.FromArgb(192, 0, 0);
            checkBoxTue.FlatAppearance.MouseDownBackColor = Color.Red;
            checkBoxTue.FlatAppearance.MouseOverBackColor = Color.FromArgb(255, 128, 128);
            checkBoxTue.Name = "checkBoxTue";
            checkBoxTue.UseVisualStyleBackColor = true;

            // 
            // UserControlSingleTimespan
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel);
            MinimumSize = new Size(380, 105);
            Name = "UserControlSingleTimespan";
            tableLayoutPanel.ResumeLayout(false);
            panelTimeSpan.ResumeLayout(false);
            panelTimeSpan.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel;
        private Panel panelTimeSpan;
        private Forms.QuarterHourComboBox quarterHourComboBox1;
        private System.Windows.Forms.Label label1;
        private Forms.QuarterHourComboBox quarterHourComboBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelDif;
        private DayCheckBox checkBoxSat;
        private DayCheckBox checkBoxFri;
        private DayCheckBox checkBoxTur;
        private DayCheckBox checkBoxWed;
        private DayCheckBox checkBoxTue;
        private DayCheckBox checkBoxMon;
        private DayCheckBox checkBoxSun;
    }
}
