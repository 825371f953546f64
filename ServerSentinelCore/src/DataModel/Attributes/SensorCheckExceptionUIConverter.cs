/*
 * Supplies the single-line text for an exception in a property grid; other destination types go to
 * ExpandableObjectConverter so the object can still be expanded.
 */
using System;
using System.ComponentModel;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Properties;

namespace Cysaren.DataModel.Attributes
{
	public class SensorCheckExceptionUIConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext pContext, System.Globalization.CultureInfo
			pCulture, object pValue, Type pDestinationType)
		{
			if (pDestinationType == typeof(System.String))
			{
				// SensorCheckExceptionMessage is tested before the general Exception case, so its
				// own Message always takes precedence.
				SensorCheckExceptionMessage scem = pValue as SensorCheckExceptionMessage;
				if (scem != null)
				{
					// If the message is empty, the inner exception's message is used. If there is
					// no inner exception, a resource text for unspecified errors is returned.
					if (String.IsNullOrEmpty(scem.Message))
					{
						if (scem.InnerException != null)
						{
							return scem.InnerException.Message;
						}

						return Resources.SensorCheckExceptionUnspecifiedMessage;
					}
					else
					{
						return scem.Message;
					}
				}

				Exception e = pValue as Exception;

				if (e != null)
				{
					// The inner exception's message is preferred. Without one, Exception.ToString
					// gives the type, the message and the stack trace.
					if (e.InnerException != null)
					{
						return e.InnerException.Message;
					}
					else
					{
						return e.ToString();
					}
				}


				if (pValue != null)
				{
					return pValue.ToString();
				}

				// A null value yields an empty string.
				return String.Empty;
			}
			else
			{
				return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
			}
		}
	}
}
