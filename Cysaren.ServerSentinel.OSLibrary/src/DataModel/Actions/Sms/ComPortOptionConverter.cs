/*
 * Offers "COM 1" up to "COM n" as grid options and converts between a port number and that text.
 * The limit n comes from a per-user registry setting that is read afresh whenever Options is
 * built, so a changed limit needs no restart. A separate static list, filled once, records which
 * of COM1 to COM24 could actually be opened.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Management;
using Cysaren.DataModel.Editors.Grid;
using Cysaren.DataModel.SensorLibrary;
using Cysaren.ServerSentinel.OSLibrary.Resources;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using NHibernate;
namespace Cysaren.DataModel.Actions.Sms
{
	public class ComPortOptionConverter : OptionConverter
	{
		/// <summary>
		/// The trailing space lets ConvertFrom take the number from index 1 of the split, so "COM
		/// 3" round-trips to 3.
		/// </summary>
		private const string cCOM = "COM ";
		private const string cRegKeySentinel = @"Software\CYSAREN Software\ServerSentinel\";
		private const int cDefaultMaximumComPorts = 32;
		private const string cValueMaximumComPorts = "MaximumComPorts";
		private static List<int> m_AvailableComPorts;
		
		public override ICollection Options
		{
			get
			{
				var _Options = new List<string>();
				int i;
				
				// MaxComPorts is re-evaluated on every loop test, so the registry key is opened
				// once per added item plus one more.
				for (i = 1; i <= MaxComPorts; i++)
				{
					_Options.Add(cCOM + i);
				}
				
				return _Options;
			}
		}
		
		/// <summary>
		/// Falls back to 32 when the key or the value is missing or the value isn't stored as a
		/// 32-bit integer; zero or a negative value gives an empty option list.
		/// </summary>
		private static int MaxComPorts
		{
			get
			{
				RegistryKey oKeySentinel = Registry.CurrentUser.OpenSubKey(cRegKeySentinel);
				object oValueMaximumComPorts;
				
				if (oKeySentinel == null)
				{
					return cDefaultMaximumComPorts;
				}
			
				oValueMaximumComPorts = oKeySentinel.GetValue(cValueMaximumComPorts);
				// The key is closed before the value checks, so none of the later returns leave it
				// open.
				oKeySentinel.Close();
				
				if (oValueMaximumComPorts == null)
				{
					// use the default value if MaximumComPorts isn't defined
					return cDefaultMaximumComPorts;
				}
				
				if (!(oValueMaximumComPorts is int))
				{
					return cDefaultMaximumComPorts;
				}
				
				return (int) oValueMaximumComPorts;
			}
		}
		
		public override object ConvertTo(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue, Type pDestinationType)
		{
			// For example 5 gives "COM 5", whatever destination type was requested.
			if (pValue is int)
			{
				return cCOM + pValue;
			}
			else
			{
				return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
			}
		}
		
		public override object ConvertFrom(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue)
		{
			var _String = pValue as string;
			
			if (!string.IsNullOrEmpty(_String))
			{
				var _Split = _String.Split(' ');
				
				// Text without a space, such as "COM3", yields string.Empty rather than a number;
				// a non-numeric second token makes int.Parse throw.
				if (_Split.Length > 1)
				{
					return int.Parse(_Split[1], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
				}
				
				return string.Empty;
			}
			
			return base.ConvertFrom(pContext, pCulture, pValue);
		}
		
		/// <summary>
		/// Built on first access and kept in a static field for the life of the process, so ports
		/// attached later are not seen.
		/// </summary>
		private static List<int> AvailableComPorts
		{
			get
			{
				if (m_AvailableComPorts == null)
				{
					int _PortNumber;
					string _ComPort;
					
					m_AvailableComPorts = new List<int>();
					
					// Probes only COM1 through COM24, independent of the registry limit used by
					// Options.
					for (_PortNumber = 1; _PortNumber <= 24; _PortNumber++)
					{
						// The \\.\ prefix is the Win32 device-namespace form that CreateFile
						// accepts for COM port names.
						_ComPort = string.Format(System.Globalization.CultureInfo.CurrentCulture, @"\\.\COM{0}", _PortNumber);
						
						FileStream stream = null;
						try
						{
							using (SafeFileHandle handle = NativeMethods.CreateFile(_ComPort, (uint) (GenericFileAccess.Read | GenericFileAccess.Write), (uint) GenericFileShare.ReadWrite, IntPtr.Zero, (uint) CreationDisposition.OpenExisting, 0x80, IntPtr.Zero))
							{
								if (handle.IsInvalid)
								{
									// The continue still leaves the using block, so the invalid
									// handle is disposed.
									continue;
								}
								// A port counts as available only when CreateFile opened it for
								// both read and write; the stream is closed in finally right away.
								stream = new FileStream(handle, FileAccess.ReadWrite);
								m_AvailableComPorts.Add(_PortNumber);
							}
						}
						finally
						{
							if (stream != null)
							{
								stream.Close();
							}
						}
					}
				}
				
				return m_AvailableComPorts;
			}
		}
	}
}
