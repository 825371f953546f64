/*
 * Shows a SensorData as one line of text in a property grid, while the base
 * ExpandableObjectConverter keeps it expandable.
 */
using System;
using System.ComponentModel;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Time;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.Utils;
using System.Globalization;

namespace Cysaren.DataModel.Attributes
{
	public class SensorDataUIConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext pContext, System.Globalization.CultureInfo
			pCulture, object pValue, Type pDestinationType)
		{
			if (pDestinationType == typeof(System.String))
			{
				SensorData sd = pValue as SensorData;

				if (sd != null)
				{
					// Uses the runtime type name, so a subclass shows its own name followed by the
					// status, as in "TypeName - Status".
					return String.Format(CultureInfo.CurrentCulture, "{0} - {1}", sd.GetType().Name, sd.Status);
				}

				if (pValue != null)
				{
					return pValue.ToString();
				}

				// A null value shows the resource text for null instead of an empty cell.
				return Resources.CommonNullValue;
			}
			else
			{
				return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
			}
		}
	}
}
