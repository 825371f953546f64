/*
 * A TeeChart Line series that also implements IFormattedLine, so callers can handle it through
 * that interface. It keeps format, unit, series-index and reflected-property settings as plain
 * fields. The only check among them is on UnitString, which rejects null. Title, IsDateTime and
 * AddData forward to the base series, and SetMinimumToZero adjusts the series' axes.
 */
using System;
using System.Reflection;
using Cysaren.ServerSentinel.GUI.Controls;
using Steema.TeeChart;
using Steema.TeeChart.Styles;

namespace Cysaren.ServerSentinel.GUI.Controls.ChartView
{
    public class FormattedLineTChart : Line, IFormattedLine
    {
        private string m_UnitString=string.Empty;
        /// <summary>
        /// Starts at -1 rather than at a valid series index.
        /// </summary>
        private int m_ShowUnitAtSeriesIndex = -1;
        private string m_PropertyInformation = String.Empty;
        private string m_FormatString;
        private PropertyInfo m_PropertyInfo;

        public FormattedLineTChart()
        {
        }

		public string FormatString
        {
            get 
			{ 
				return m_FormatString; 
			}
            set 
			{ 
				m_FormatString = value; 
			}
        }

        public string UnitString
        {
            get 
			{ 
				return m_UnitString; 
			}
            set
            {
                // Because null is rejected and the field starts empty, UnitString is never null.
                if (value == null)
                    throw new ArgumentNullException(@"Unit String cannot be null.");
                m_UnitString = value;
            }
        }

        public int ShowUnitAtSeriesIndex
        {
            get 
			{ 
				return m_ShowUnitAtSeriesIndex; 
			}
            set 
			{ 
				m_ShowUnitAtSeriesIndex = value; 
			}
        }

		public PropertyInfo PropertyInfo
		{
			get 
			{ 
				return m_PropertyInfo; 
			}
			set 
			{ 
				m_PropertyInfo = value; 
			}
		}

		public string PropertyInformation
		{
			get 
			{ 
				return m_PropertyInformation; 
			}
			set 
			{ 
				m_PropertyInformation = value; 
			}
		}

		string IFormattedLine.Title
		{
			// An explicit interface member, so IFormattedLine callers get the base series Title.
			get { return base.Title; }
			set { base.Title = value; }
		}

		public void SetMinimumToZero(bool pToZero)
		{
			// With either axis missing the method does nothing, not even the horizontal reset.
			if (this.GetHorizAxis == null || this.GetVertAxis == null)
				return;
			// The horizontal minimum returns to automatic on every call, whichever branch follows.
			GetHorizAxis.AutomaticMinimum = true;
			if (pToZero)
			{
				// Automatic minimum is switched off first, because otherwise the axis would
				// calculate its own minimum instead of keeping 0.
				this.GetVertAxis.AutomaticMinimum = false;
				this.GetVertAxis.Minimum = 0;
			}
			else
				this.GetVertAxis.AutomaticMinimum = true;
		}

		public bool IsDateTime
		{
			get { return this.XValues.DateTime; }
			set { this.XValues.DateTime = value; }
		}

        public void AddData(DateTime x, double y)
        {
			this.Add(x, y);
        }
    }
}
