/*
 * Supplies a fixed list of thirteen serial speeds, from 600 to 128000, for a grid option editor,
 * and converts between an int rate and display text carrying a " Baud" suffix, so the editor shows
 * text while the stored value stays an int.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using Cysaren.DataModel.Editors.Grid;
namespace Cysaren.DataModel.Actions.Sms
{
	public class BaudRateOptionConverter : OptionConverter
	{
		public override ICollection Options
		{
			get
			{
				int[] options = {600, 1200, 1800, 2400, 4800, 7200, 9600, 14400, 19200, 38400, 57600, 115200, 128000};
			
				return options;
			}
		}
		
		public override object ConvertTo(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue, Type pDestinationType)
		{
			if (pValue is int)
			{
				// Any int becomes text such as "9600 Baud", whatever destination type was
				// requested.
				return pValue + " Baud";
			}
			else
			{
				return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
			}
		}
		
		public override object ConvertFrom(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue)
		{
			var _String = pValue as string;
			
			// Parses only the first space-separated token with invariant digits, so "9600 Baud"
			// gives 9600; a first token that isn't a number makes int.Parse throw.
			return string.IsNullOrEmpty(_String) ? base.ConvertFrom(pContext, pCulture, pValue) : int.Parse(_String.Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
		}
	}
}
