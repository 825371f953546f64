/*
 * A check box bound to one weekday: setting Day stores it and replaces the caption with that day's
 * full name in the current culture, centred.
 */
using System;
using System.Windows.Forms;
using Cysaren.DataModel.Utils;
using System.Globalization;
using System.Drawing;
using System.ComponentModel;


#region Using Directives



#endregion


namespace Cysaren.DataModel.Time
{
    public class DayCheckBox : CheckBox
    {
        private DayOfWeek m_Day;
        public System.DayOfWeek Day
        {
            get
            {
                return m_Day;
            }
            set
            {
                m_Day = value;
                // 1 January 2006 was a Sunday, matching DayOfWeek value 0, so adding the enum
                // value lands on that weekday; Wednesday (3) gives 4 January.
                DateTime dummyDay = new DateTime(2006, 1, 1 + (int)m_Day);
                Text = string.Format(CultureInfo.CurrentCulture, "{0:dddd}", dummyDay);
                TextAlign = ContentAlignment.MiddleCenter;
            }
        }
        /// <summary>
        /// Kept out of designer-generated code, since the caption is rebuilt from Day.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }        
    }
}
