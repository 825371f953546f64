/*
 * Formats a ping reading as a time through UnitFormatter and the global time formatting options.
 * Zero gets special handling, and input that does not parse is passed through as text.
 */
using System;
using Cysaren.Utils;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.ServerSentinel.Core.Configuration;

namespace Cysaren.DataModel.Attributes
{
	public class FormattedPingTimeTypeConverter : TimeUnitConverter
	{
		public override FormattedObject FormatObject(object pValue)
		{
			long i = 0;

			// Parsing via ToString accepts boxed integers as well as numeric strings.
			if (long.TryParse(pValue.ToString(), out i))
			{
				// A zero reading is shown as one unit instead. If the text contains "ms", it gets
				// a "< " prefix, meaning below one millisecond.
				if (i == 0)
				{
					FormattedObject fn = UnitFormatter.FormatTime(1, ServerSentinel.Core.Configuration.Settings.TimeFormattingOptions);

					if (fn.Value.Contains("ms"))
					{
						fn.Value = "< " + fn.Value;
					}

					return fn;

				}

				return UnitFormatter.FormatTime(i, ServerSentinel.Core.Configuration.Settings.TimeFormattingOptions);
			}

			// Non-integer input, such as "12.5" or other text, is returned unformatted.
			return new FormattedObject(pValue.ToString());
		}
	}
}
