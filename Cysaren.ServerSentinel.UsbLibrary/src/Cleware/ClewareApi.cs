/*
 * Wraps the native USB access library behind a lazily created singleton. Construction gets a
 * native handle, lists the attached devices in a dictionary keyed by serial number, and starts a
 * WMI watcher. Each device is sorted by its reported type into one of the ClewareDevice
 * subclasses; switch and contact types need extra queries. Each device object carries its current
 * native index. The internal read and write methods check that a device still has an index, call
 * the native function with it, and turn the library's failure values into ClewareException. On a
 * matching USB change the list is rebuilt and existing device objects only get their indexes
 * refreshed. Dispose stops the watcher before closing and releasing the native handle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Threading;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.UsbLibrary.Properties;
using log4net;
using Microsoft.Win32.SafeHandles;

namespace Cysaren.ServerSentinel.UsbLibrary.Cleware
{
	using Resources = Properties.Resources;
	/// <summary>
	/// Stellt das Interface auf die Cleware-USB-Hardware zur Verfügung. Hierzu wird die "libraries\usbaccess.dll" aufgerufen.
	/// </summary>
	public sealed class ClewareApi : IDisposable
	{
		private static readonly ILog cLogger = LogManager.GetLogger(typeof(ClewareApi));

		/// <summary>
		/// Obtained once in the constructor and passed to every native call; the native object
		/// behind it is released through the SafeHandle when disposed or finalized.
		/// </summary>
		private readonly ClewareApiHandle m_ClewareApiHandle;
		/// <summary>
		/// Keyed by the serial number the library returns as Int32, widened to Int64. Entries are
		/// added but never removed, so a disconnected device stays here with a null index.
		/// </summary>
		private readonly IDictionary<Int64, ClewareDevice> m_Devices;
		/// <summary>
		/// Created and started in the constructor; its events rebuild the device list on a WMI
		/// thread.
		/// </summary>
		private ManagementEventWatcher m_ManagementEventWatcher;

		/// <summary>
		/// With PublicationOnly, several threads that race on the first access may each run the
		/// constructor, but all callers get the first instance that finished.
		/// </summary>
		private static readonly Lazy<ClewareApi> cLazyInstance = new Lazy<ClewareApi>(() => new ClewareApi(), LazyThreadSafetyMode.PublicationOnly);
		public static ClewareApi Instance
		{
			get { return cLazyInstance.Value; }
		}

		/// <summary>
		/// Starts at -1 before any enumeration and is overwritten with the library's count each
		/// time CreateDevices runs.
		/// </summary>
		private int m_DeviceCount = -1;

		/// <summary>
		/// Initialisiert eine Instanz von <see cref="ClewareApi"/>.
		/// </summary>
		private ClewareApi()
		{
			// The handle must exist before CreateDevices, which opens the interface and queries
			// every device through it.
			m_ClewareApiHandle = NativeMethods.FCWInitObject();
			m_Devices = CreateDevices();
			// Started last, so an event cannot reach UpdateDevices before m_Devices has been
			// assigned.
			InitializeDeviceWatcher();
		}

		#region DeviceCreation
		/// <summary>
		/// Erstellt ein Wörterbuch der angeschlossenen Cleware-USB-Geräte.
		/// Dabei wird die Seriennummer als Schlüssel, die Geräteklasse als Wert genommen.
		/// </summary>
		private IDictionary<Int64, ClewareDevice> CreateDevices()
		{
			// FCWOpenCleware returns the number of usable devices; zero or a negative value skips
			// the loop and yields an empty dictionary. The loop counter i is the native device
			// index stored in each device object.
			m_DeviceCount = NativeMethods.FCWOpenCleware(m_ClewareApiHandle);
			Dictionary<Int64, ClewareDevice> devices = new Dictionary<Int64, ClewareDevice>();
			for (Int32 i = 0; i < m_DeviceCount; i++)
			{
				Int32 version = NativeMethods.FCWGetVersion(m_ClewareApiHandle, i);
				Int32 serialNumber = NativeMethods.FCWGetSerialNumber(m_ClewareApiHandle, i);

				DeviceType deviceType = NativeMethods.FCWGetUSBType(m_ClewareApiHandle, i);

				// The reported type picks the subclass; unknown types are only logged, and the
				// loop goes on with the next index.
				switch (deviceType)
				{
					case DeviceType.SwitchDevice1:
						// FCWIsAmpel and FCWIsAlarm return 1 for a match and -1 otherwise, so ">
						// 0" accepts only a match; the signal-light check is made first and wins
						// if both would match.
						if (NativeMethods.FCWIsAmpel(m_ClewareApiHandle, i) > 0)
						{
							// Dictionary.Add throws ArgumentException on a serial number already
							// added, which ends the whole enumeration.
							devices.Add(serialNumber, new ClewareAmpelDevice(serialNumber, version, i));
						}
						else if (NativeMethods.FCWIsAlarm(m_ClewareApiHandle, i) > 0)
						{
							devices.Add(serialNumber, new ClewareAlarmDevice(serialNumber, version, i));
						}
						else
						{
							Int32 switchCount;
							Int32 buttonAvailable;
							NativeMethods.FCWGetSwitchConfig(m_ClewareApiHandle, i, out switchCount, out buttonAvailable);

							// Only switch counts 1 and 3 are mapped; any other count adds no
							// device and logs nothing.
							switch (switchCount)
							{
								case 1:
									devices.Add(serialNumber, new ClewareSwitchDevice(serialNumber, version, i));
									break;
								case 3:
									devices.Add(serialNumber, new ClewareMultiSwitchDevice(serialNumber, version, i));
									break;
							}
						}
						break;
					case DeviceType.TemperatureDevice:
						devices.Add(serialNumber, new ClewareTemperatureDevice(serialNumber, version, i));
						break;
					case DeviceType.HumidityDevice1:
						devices.Add(serialNumber, new ClewareHumidityDevice(serialNumber, version, i));
						break;
					case DeviceType.ContactDevice00:
					{
						Int32 switchCount;
						Int32 buttonAvailable;
						// Unlike the other branches, this one checks the result code; any non-zero
						// result throws and so also stops enumeration of the devices at higher
						// indexes.
						Int32 commandResult = NativeMethods.FCWGetSwitchConfig(m_ClewareApiHandle, i, out switchCount, out buttonAvailable);
						if (commandResult != 0)
						{
							throw new ClewareException("CommandResult is not 0x00, but {0}.".FormatStringInv(commandResult));
						}

						// Shifts the enum value by switchCount - 1. Example: a switchCount of 1
						// leaves ContactDevice00, while a switchCount of 16 adds 15 to its numeric
						// value.
						deviceType = (DeviceType)((Int32)deviceType + (switchCount - 1));

						// Only ContactDevice00 and ContactDevice15 are mapped; any other shifted
						// value is logged with that value and skipped.
						switch (deviceType)
						{
							case DeviceType.ContactDevice00:
								devices.Add(serialNumber, new ClewareContactDevice(serialNumber, version, i));
								break;
							case DeviceType.ContactDevice15:
								devices.Add(serialNumber, new ClewareIo16Device(serialNumber, version, i));
								break;
							default:
								cLogger.WarnFormat("Unknown contact device type '{0}' discovered.", deviceType);
								break;
						}
						break;
					}
					default:
						cLogger.WarnFormat("Unknown device type '{0}' discovered.", deviceType);
						break;
				}
			}

			return devices;
		}
		#endregion

		#region Interface
		/// <summary>
		/// Gibt das angeschlossene USB-Gerät zurück.
		/// </summary>
		/// <typeparam name="T">Gerätetyp</typeparam>
		/// <param name="pSerialNumber">Seriennummer</param>
		/// <returns>Das USB-Gerät.</returns>
		public T GetDevice<T>(Int64 pSerialNumber) where T : ClewareDevice
		{
			ClewareDevice device;
			// A serial number never seen throws here. A device that was seen before and is now
			// disconnected is still found; its absence shows only when a read or write checks its
			// index.
			if (!m_Devices.TryGetValue(pSerialNumber, out device))
			{
				throw new ClewareException(Resources.ClewareApi_ExceptionMessage_DeviceNotConnected.FormatString(pSerialNumber));
			}

			// The as-cast rejects an entry of another subclass. Example: asking for
			// ClewareTemperatureDevice with the serial of a ClewareSwitchDevice throws a message
			// naming both types.
			T usbDevice = device as T;
			if (usbDevice == null)
			{
				throw new ClewareException(Resources.ClewareApi_ExceptionMessage_WrongDeviceType.FormatString(pSerialNumber, device.GetType().Name, typeof(T).Name));
			}
			return usbDevice;
		}

		/// <summary>
		/// Gibt die angeschlossenen USB-Geräte zurück.
		/// </summary>
		/// <typeparam name="T">Gerätetyp</typeparam>
		/// <returns>Alle angeschlossenen USB-Geräte zurück</returns>
		public IEnumerable<T> GetDevices<T>()
		{
			// OfType filters lazily over the live dictionary values, so the result reflects the
			// dictionary when it is enumerated. Entries not of type T are left out silently; T
			// itself is unconstrained.
			return m_Devices.Values.OfType<T>();
		}

		internal Double GetHumidity(ClewareHumidityDevice pDevice)
		{
			// A null index means the last enumeration did not find this serial number.
			int? deviceNumber = pDevice.Index;
			if (!deviceNumber.HasValue)
			{
				throw new ClewareException(Resources.ClewareApi_ExceptionMessage_DeviceNotConnected.FormatString(pDevice.SerialNumber));
			}

			Single humidity = NativeMethods.FCWDGetHumidity(m_ClewareApiHandle, deviceNumber.Value);
			// The cast truncates toward zero, so any result above -201 and up to -200 counts as
			// the failure value. Example: -200.4 becomes -200 and throws, while -199.6 becomes
			// -199 and is returned.
			if ((Int32)humidity == -200)
			{
				throw new ClewareException(Resources.ClewareAPI_ExceptionMessage_GetValueError);
			}

			// The Single is widened to Double without any rounding.
			return humidity;
		}

		internal SwitchState GetSwitch(ClewareSwitchDeviceBase pDevice, SwitchId pSwitchId)
		{
			Int32? deviceNumber = pDevice.Index;
			if (!deviceNumber.HasValue)
			{
				throw new ClewareException(Resources.ClewareApi_ExceptionMessage_DeviceNotConnected.FormatString(pDevice.SerialNumber));
			}

			// The numeric value of pSwitchId is passed as the channel number; any result other
			// than -1 is cast straight to SwitchState.
			Int32 switchState = NativeMethods.FCWGetSwitch(m_ClewareApiHandle, deviceNumber.Value, (Int32)pSwitchId);
			if (switchState == -1)
			{
				throw new ClewareException(Resources.ClewareAPI_ExceptionMessage_GetValueError);
			}

			return (SwitchState)switchState;
		}

		internal void SetSwitch(ClewareSwitchDeviceBase pDevice, SwitchId pSwitchId, SwitchState pState)
		{
			Int32? deviceNumber = pDevice.Index;
			if (!deviceNumber.HasValue)
			{
				throw new ClewareException(Resources.ClewareApi_ExceptionMessage_DeviceNotConnected.FormatString(pDevice.SerialNumber));
			}

			// Only a result of 0 counts as failure; every other return value is taken as success.
			Int32 result = NativeMethods.FCWSetSwitch(m_ClewareApiHandle, deviceNumber.Value, (Int32)pSwitchId, (Int32)pState);
			if (result == 0)
			{
				throw new ClewareException(Resources.ClewareApi_ExceptionMessage_SetError);
			}
		}

		internal BitArray GetSwitches(ClewareSwitchDeviceBase pDevice)
		{
			Int32? deviceNumber = pDevice.Index;
			if (!deviceNumber.HasValue)
			{
				throw new ClewareException(Resources.ClewareApi_ExceptionMessage_DeviceNotConnected.FormatString(pDevice.SerialNumber));
			}

			Int32 value;
			Int32 mask;
			// Passes sequence number 0 and leaves the returned change mask unused; only the
			// bit-coded state in value is kept.
			Int32 result = NativeMethods.FCWGetMultiSwitch(m_ClewareApiHandle, deviceNumber.Value, out mask, out value, 0);
			if (result == -1)
			{
				throw new ClewareException(Resources.ClewareAPI_ExceptionMessage_GetValueError);
			}

			// BitConverter uses machine byte order, so on little-endian Windows the first two
			// bytes are the low 16 bits. The BitArray then holds 16 states with bit 0 at index 0.
			// Example: value 0x0005 gives bytes 05 00, so indexes 0 and 2 are true.
			Byte[] valueBytes = BitConverter.GetBytes(value);
			Byte[] values = new Byte[2];
			values[0] = valueBytes[0];
			values[1] = valueBytes[1];
			return new BitArray(values);
		}

		internal Double GetTemperature(ClewareTemperatureDevice pDevice)
		{
			Int32? deviceNumber = pDevice.Index;
			if (!deviceNumber.HasValue)
			{
				throw new ClewareException(Resources.ClewareApi_ExceptionMessage_DeviceNotConnected.FormatString(pDevice.SerialNumber));
			}

			Single temperature = NativeMethods.FCWDGetTemperature(m_ClewareApiHandle, deviceNumber.Value);
			// Same truncation rule as for humidity: results above -201 and up to -200 throw.
			if ((Int32)temperature == -200)
			{
				throw new ClewareException(Resources.ClewareAPI_ExceptionMessage_GetValueError);
			}

			return temperature;
		}

		#endregion

		#region DeviceArrival
		/// <summary>
		/// Initialisiert einen Watcher auf Gerätenotifikation. Dabei wird der Device-Arrival-Event (VendorId 0x0D50) betrachtet.
		/// </summary>
		/// <remarks>Quelle der Informationen hierzu: https://msdn.microsoft.com/en-us/library/aa394714(v=vs.85).aspx </remarks>
		private void InitializeDeviceWatcher()
		{
			// EnablePrivileges asks WMI to enable the caller's privileges on the connection to
			// root\CIMV2.
			ManagementScope scope = new ManagementScope(
				@"root\CIMV2",
				new ConnectionOptions { EnablePrivileges = true });

			WqlEventQuery query = new WqlEventQuery();

			// Only modification events are subscribed. They must concern Win32_USBControllerDevice
			// instances whose Antecedent contains the VID text, and WITHIN 3 seconds makes WMI
			// poll for changes at that interval.
			query.EventClassName = "__InstanceModificationEvent";
			query.Condition = "TargetInstance ISA 'Win32_USBControllerDevice' and TargetInstance.Antecedent like '%VID=0D50%'";
			query.WithinInterval = new TimeSpan(0, 0, 3);

			m_ManagementEventWatcher = new ManagementEventWatcher(scope, query);

			// The handler runs on a WMI thread, not the caller's, and rebuilds the list for every
			// event that arrives.
			m_ManagementEventWatcher.EventArrived += (sender, eventArgs) => UpdateDevices();

			// From here on events are delivered asynchronously until the watcher is disposed.
			m_ManagementEventWatcher.Start();
		}

		/// <summary>
		/// Aktuallisiert die Geräteliste. Dabei werden Geräte, welche von der letzten Aktuallisierung noch vorhanden sind, nicht verändert, damit die Instanzen weiter funktional bleiben.
		/// </summary>
		private void UpdateDevices()
		{
			// Calls FCWOpenCleware again on the same handle and builds fresh device objects. They
			// also give the current index of each serial number.
			IDictionary<Int64, ClewareDevice> newDevices = CreateDevices();
			// Each known device gets the index at which its serial number is now found, or null.
			// Example: a device at index 0 before a replug and at index 1 after gets
			// UpdateIndex(1); if it is absent it gets null, and later reads throw
			// DeviceNotConnected.
			m_Devices.Values.ForEach(x => x.UpdateIndex(newDevices.ContainsKey(x.SerialNumber) ? newDevices[x.SerialNumber].Index : null));
			// Except compares whole key/value pairs, so a pair counts as present only if both the
			// serial number and the device instance match an entry in m_Devices. Pairs that do not
			// match are added.
			newDevices.Except(m_Devices).ForEach(x => m_Devices.Add(x));
		}
		#endregion

		#region IDisposable
		/// <summary>
		/// Wird ausgeführt, wenn der Garbadge-Collector eine Instanz dieser Klasse einsammeln will. Wir wollen, dass <code>Dispose()</code> aufgerufen wird.
		/// </summary>
		~ClewareApi()
		{
			// Dispose(false) only sets the flag; the native object is released by the SafeHandle's
			// own finalization.
			Dispose(false);
		}

		/// <summary>
		/// Führt anwendungsspezifische Aufgaben durch, die mit dem Freigeben, Zurückgeben oder Zurücksetzen von nicht verwalteten Ressourcen zusammenhängen.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// After an explicit Dispose the finalizer is skipped, because nothing is left for it
			// to do.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Gibt an, ob die Instanz bereits freigegeben wurde.
		/// </summary>
		public bool IsDisposed
		{
			get { return m_Disposed; }
		}

		/// <summary>
		/// Setzt ob diese Instanz freigegeben wurde.
		/// </summary>
		private bool m_Disposed;

		/// <summary>
		/// Führt anwendungsspezifische Aufgaben durch, die mit dem Freigeben, Zurückgeben oder Zurücksetzen von nicht verwalteten Ressourcen zusammenhängen.
		/// </summary>
		/// <param name="pDisposing"><code>true</code>, um verwaltete und nicht verwaltete Ressourcen freizugeben. <code>false</code>, um nur nicht verwaltete Ressourcen freizugeben.</param>
		private void Dispose(Boolean pDisposing)
		{
			// The flag makes any repeated Dispose call do nothing.
			if (!m_Disposed)
			{
				if (pDisposing)
				{
					// The watcher goes first so that no event can start a rebuild against the
					// handle while it is being closed.
					if (m_ManagementEventWatcher != null)
					{
						m_ManagementEventWatcher.Dispose();
						m_ManagementEventWatcher = null;
					}

					if (m_ClewareApiHandle != null)
					{
						// An invalid handle is neither closed nor disposed here.
						if (!m_ClewareApiHandle.IsInvalid)
						{
							// Closes the interface opened by FCWOpenCleware; disposing the
							// SafeHandle then calls ReleaseHandle, which uninitializes the native
							// object.
							NativeMethods.FCWCloseCleware(m_ClewareApiHandle);
							m_ClewareApiHandle.Dispose();
						}
					}
				}

				m_Disposed = true;
			}
		}
		#endregion
		#region NativeMethods
		/// <summary>
		/// SafeHandleZeroOrMinusOneIsInvalid treats 0 and -1 as invalid, so ReleaseHandle never
		/// runs for those values; base(true) marks the handle as owned, so disposal or finalization
		/// releases the native object.
		/// </summary>
		private sealed class ClewareApiHandle : SafeHandleZeroOrMinusOneIsInvalid
		{
			/// <summary>
			/// P/Invoke needs this parameterless constructor to create the handle instance that
			/// FCWInitObject returns.
			/// </summary>
			private ClewareApiHandle()
				: base(true)
			{
			}

			/// <summary>
			/// Returning false for a zero handle reports a failed release; resetting handle to zero
			/// afterwards keeps a later call from uninitializing the object again.
			/// </summary>
			protected override Boolean ReleaseHandle()
			{
				if (handle != IntPtr.Zero)
				{
					NativeMethods.FCWUnInitObject(handle);
					handle = IntPtr.Zero;
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Most imports take ClewareApiHandle, so the marshaler keeps the SafeHandle referenced for
		/// the length of each call. FCWUnInitObject takes a raw IntPtr because ReleaseHandle calls
		/// it while the SafeHandle itself is being released.
		/// </summary>
		private static class NativeMethods
		{
			/// <summary>
			/// Pfad und Dateiname der nicht verwalteten Datei.
			/// </summary>
			private const String ccnUsbAccessDllPath = "libraries\\usbaccess.dll";

			/// <summary>
			/// <para>
			/// Schliesst die Verbindung zur Device-Hardware dar.
			/// <para>
			/// Return-Werte | Hex-Code | Bedeutung
			/// <para>
			/// 0x000 | 0x0400 | kein Fehler
			/// <para>
			/// -1 | 0xFFFF | allg. Fehler
			/// <para>
			/// -10 | 0xFFF6 | WrongHandle
			/// <para>
			/// -11 | 0xFFF5 | WrongIndex
			/// <para>
			/// -12 | 0xFFF4 | WrongValue
			/// <para>
			/// -13 | 0xFFF3 | NotSupported
			/// </summary>
			/// <param name="pClewareApiHandle">Zeiger auf Handle des USB-Device-Objects.</param>
			/// <returns>Gibt CWCD_SUCESS (0x0400) für fehlerfreie Ausführung oder CWCD_FAILURE (0xffff) falls ein Fehler auftritt. </returns>
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern Int32 FCWCloseCleware(ClewareApiHandle pClewareApiHandle);

			/// <summary>
			/// <para>
			/// Gibt die Version des USB-Access-Dlls wieder.
			/// </para>
			/// <para>
			/// Wert liegt in 10-4 aktueller Version.
			/// </para>
			/// </summary>
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern Int32 FCWGetDLLVersion();

			/// <summary>
			/// Gibt die Seriennummer eines angeschlossenen USB-Devices wieder.
			/// Das erste Gerät hat den Index 0.
			/// </summary>
			/// <param name="pClewareApiHandle">Zeiger auf Handle des USB-Device-Objects.</param>
			/// <param name="pDeviceNumber">Index des der Geräte.</param>
			/// <returns>returns -1 for failure or the USB device serial number</returns>
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern Int32 FCWGetSerialNumber(ClewareApiHandle pClewareApiHandle, Int32 pDeviceNumber);

			/// <summary>
			/// Gibt den Typ des USB-Device wieder.
			/// </summary>
			/// <param name="pClewareApiHandle">Zeiger auf Handle des USB-Device-Objects.</param>
			/// <param name="pDeviceNumber">Index des der Geräte.</param>
			/// <returns>returns a unique number for the USB device type</returns>
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern DeviceType FCWGetUSBType(ClewareApiHandle pClewareApiHandle, Int32 pDeviceNumber);

			/// <summary>
			/// Gibt die Firmwareversion des USB-Devices wieder.
			/// </summary>
			/// <param name="pClewareApiHandle">Zeiger auf Handle des USB-Device-Objects.</param>
			/// <param name="pDeviceNumber">Index des der Geräte.</param>
			/// <returns>returns the version of a USB device already detected</returns>
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern Int32 FCWGetVersion(ClewareApiHandle pClewareApiHandle, Int32 pDeviceNumber);

			/// <summary>
			/// Initialisiert das ClewareApiHandle mit dem die USB-Schnittstelle abgefragt werden kann.
			/// </summary>
			/// <returns>a USB Hardware handle</returns>
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern ClewareApiHandle FCWInitObject();

			/// <summary>
			/// Ermittelt ob es sich bei dem Device um eine Ampel handelt.
			/// </summary>
			/// <param name="pClewareApiHandle">Zeiger auf Handle des USB-Device-Objects.</param>
			/// <param name="pDeviceNumber">Index des der Geräte.</param>
			/// <returns>1 für Ampel, -1 wenn nicht vorhanden.</returns>
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern Int32 FCWIsAmpel(ClewareApiHandle pClewareApiHandle, Int32 pDeviceNumber);

			/// <summary>
			/// Ermittelt ob es sich bei dem Device ein Alarm-Device
			/// </summary>
			/// <param name="pClewareApiHandle">Zeiger auf das Handle des USB-Device-Objects.</param>
			/// <param name="pDeviceNumber">Index der des Gerätes.</param>
			/// <returns>1 für Alarm-Device, -1 wenn nicht vorhanden.</returns>
			/// Diese Funktion kann nur vom Coockie-aware System (ab Firmware Version 1.27 und zusätzlich aktuellem "usbaccess.dll" bzw. "libusbaccess.so") verwendet werden.
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern Int32 FCWIsAlarm(ClewareApiHandle pClewareApiHandle, Int32 pDeviceNumber);

			/// <summary>
			/// Öffnet die Verbindung zu USB-Schnittstelle
			/// </summary>
			/// <param name="pClewareApiHandle">Zeiger auf das Handle des USB-Device-Objects.</param>
			/// <returns>returns the number of devices ready for use</returns>
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern Int32 FCWOpenCleware(ClewareApiHandle pClewareApiHandle);

			/// <summary>
			/// Resett das Gerät wieder.
			/// </summary>
			/// <param name="pClewareApiHandle">Zeiger auf das Handle des USB-Device-Objects.</param>
			/// <param name="pDeviceNumber">Index des der Geräte.</param>
			/// <returns>returns CWCD_SUCCESS for no error or CWCD_FAILURE in case of an error</returns>
			/// Diese Funktion kann nur vom Coockie-aware System (ab Firmware Version 1.27 und zusätzlich aktuellem "usbaccess.dll" bzw. "libusbaccess.so") verwendet werden.
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern Int32 FCWResetDevice(ClewareApiHandle pClewareApiHandle, Int32 pDeviceNumber);

			/// <summary>
			/// Holt das Gerät vom Bootloader zur normalen Funktion wieder.
			/// </summary>
			/// <param name="pClewareApiHandle">Zeiger auf das Handle des USB-Device-Objects.</param>
			/// <param name="pDeviceNumber">Index des der Geräte.</param>
			/// <returns>returns CWCD_SUCCESS for no error or CWCD_FAILURE in case of an error</returns>
			///Diese Funktion kann nur vom Coockie-aware System (ab Firmware Version 1.27 und zusätzlich aktuellem "usbaccess.dll" bzw. "libusbaccess.so") verwendet werden.
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern Int32 FCWRecover(ClewareApiHandle pClewareApiHandle, Int32 pDeviceNumber);

			/// <summary>
			/// Startet das Gerät neu
			/// </summary>
			/// <param name="pClewareApiHandle">Zeiger auf das Handle des USB-Device-Objects.</param>
			/// <param name="pDeviceNumber">Index des der Geräte.</param>
			/// <returns>returns CWCD_SUCCESS for no error or CWCD_FAILURE in case of an error</returns>
			/// Diese Funktion kann nur vom Coockie-aware System (ab Firmware Version 1.27 und zusätzlich aktuellem "usbaccess.dll" bzw. "libusbaccess.so") verwendet werden. 
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern Int32 FCWStartDevice(ClewareApiHandle pClewareApiHandle, Int32 pDeviceNumber);

			/// <summary>
			/// Schliesst die USB-Schnittstelle.
			/// </summary>
			/// <param name="pClewareApiHandle">Zeiger auf das Handle des USB-Device-Objects.</param>
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern void FCWUnInitObject(IntPtr pClewareApiHandle);

			/// <summary>
			/// Liest den aktuellen Humidity-Wert (bei non-blocking operation)
			/// Achtung maximale Abfragerate = 10 Hz !
			/// </summary>
			/// <param name="pClewareApiHandle">Zeiger auf das Handle des USB-Device-Objects.</param>
			/// <param name="pDeviceNumber">Index des der Geräte.</param>
			/// <returns>returns the current humidity [%RH] as a float value or CWCD_FAILURE in case of an error</returns>
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern Single FCWDGetHumidity(ClewareApiHandle pClewareApiHandle, Int32 pDeviceNumber);

			/// <summary>
			/// Liest den aktuellen Humidity-Wert.
			/// </summary>
			/// <remarks>Blocking operation! 
			/// Achtung maximale Abfragerate = 1s !</remarks>
			/// <param name="pClewareApiHandle">Zeiger auf das Handle des USB-Device-Objects.</param>
			/// <param name="pDeviceNumber">Index des der Geräte.</param>
			/// <param name="pHumidity">Rückgabeparameter der Humidity-Wert [%RH]</param>
			/// <param name="pTimeId">Rückgabeparameter -> gibt die Zykluszeit an, wann der Wert zuletzt aktuallisiert wurde. Das man die Abfrage erst machen soll,
			/// wenn sich der TimeId geändert hat.(obsolete?)</param>
			/// <returns>returns CWCD_SUCCESS for no error or CWCD_FAILURE in case of an error</returns>
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern Int32 FCWGetHumidity(ClewareApiHandle pClewareApiHandle, Int32 pDeviceNumber, out Double pHumidity, out Int32 pTimeId);

			/// <summary>
			/// Liest den ganzen Switch aus.
			/// </summary>
			/// <param name="pClewareApiHandle">Zeiger auf das Handle des USB-Device-Objects.</param>
			/// <param name="pDeviceNumber">Index des der Geräte.</param>
			/// <param name="pMask">Rückgabeparameter der Wert, welche Switches verändert wurden.</param>
			/// <param name="pValue">Rückgabeparameter bit coded return value for current Switch Status</param>
			/// <param name="pSequenceNumber">Rückgabeparameter Sequenznummer, wann die Werte verändert wurden.</param>
			/// <returns>returns CWCD_SUCCESS for no error or CWCD_FAILURE in case of an error</returns>
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern Int32 FCWGetMultiSwitch(ClewareApiHandle pClewareApiHandle, Int32 pDeviceNumber, out Int32 pMask, out Int32 pValue, Int32 pSequenceNumber);

			/// <summary>
			/// Liest den aktuellen Schalterstand eines Kanals aus.
			/// </summary>
			/// <param name="pClewareApiHandle">Zeiger auf das Handle des USB-Device-Objects.</param>
			/// <param name="pDeviceNumber">Index des der Geräte.</param>
			/// <param name="pSwitchId">Index des Schalters</param>
			/// <returns>returns CWCD_ON or CWCD_OFF as 1 or 0, else CWCD_FAILURE in case of an error</returns>
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern Int32 FCWGetSwitch(ClewareApiHandle pClewareApiHandle, Int32 pDeviceNumber, Int32 pSwitchId);

			/// <summary>
			/// Liest die Anzahl der Kanäle und Anzahl der Taster aus
			/// </summary>
			/// <param name="pClewareApiHandle">Zeiger auf das Handle des USB-Device-Objects.</param>
			/// <param name="pDeviceNumber">Index des der Geräte.</param>
			/// <param name="pSwitchCount">Rückgabeparameter: Anzahl der Kanäle</param>
			/// <param name="pButtonAvailable">Rückgabeparameter: Anzahl der Schalter</param>
			/// <returns>returns CWCD_SUCCESS for no error or CWCD_FAILURE in case of an error</returns>
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern Int32 FCWGetSwitchConfig(ClewareApiHandle pClewareApiHandle, Int32 pDeviceNumber, out Int32 pSwitchCount, out Int32 pButtonAvailable);

			/// <summary>
			/// sets single switch; returns previous switch value (1 or 0) or CWCD_FAILURE in case of an error 
			/// <para>returns</para>
			/// <para>a)CWCD_SUCCESS</para>
			/// <para>b)CWCD_FAILURE</para>
			/// <para>c)0x0D40: Command will be ignored, because its sequence number was already used</para>
			/// <para>d)0x0D41: Takeover failure: Command accepted, but not yet transmitted to receiver</para>
			/// </summary>
			/// <param name="pClewareApiHandle">Zeiger auf das Handle des USB-Device-Objects.</param>
			/// <param name="pDeviceNumber">Index des der Geräte.</param>
			/// <param name="pSwitchId">Index des Schalters</param>
			/// <param name="pSequenceNumber">Rückgabeparamter: Kommandonummer, die nicht wieder verwendet werden darf. <para>Bei Wert -1 wird das Kommando unbedingt ausgeführt 
			/// und die Kommandonummer nicht gecheckt. Dies sollte man zur Ansteuerung von Relais verwenden, die auf Pulse-Command entiegen.
			/// Gültiger Wertebereich: 0-32767, anfangs 1.</para></param>
			/// <returns>returns CWCD_SUCCESS for no error or CWCD_FAILURE in case of an error</returns>
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern Int32 FCWGetSeqSwitch(ClewareApiHandle pClewareApiHandle, Int32 pDeviceNumber, Int32 pSwitchId, Int32 pSequenceNumber);

			/// <summary>
			/// Setzt den Switch eines bestimmten Kanals.
			/// </summary>
			/// <param name="pClewareApiHandle">Zeiger auf das Handle des USB-Device-Objects.</param>
			/// <param name="pDeviceNumber">Index des der Geräte.</param>
			/// <param name="pSwitchId">Index des Schalters</param>
			/// <param name="pState">gewünschter Switchstand -> CWCD_ON (1) or CWCD_OFF (0)</param>
			/// <returns>0 im Fehlerfall</returns>
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern Int32 FCWSetSwitch(ClewareApiHandle pClewareApiHandle, Int32 pDeviceNumber, Int32 pSwitchId, Int32 pState);

			/// <summary>
			/// Liest den aktuellen Temperature-Wert. (liefert gelesenen Wert nun grade auf 2 Nachkommastellen gerundet)
			/// Achtung maximale Abfragerate = 10 Hz !
			/// </summary>
			/// <param name="pClewareApiHandle">Zeiger auf das Handle des USB-Device-Objects.</param>
			/// <param name="pDeviceNumber">Index des der Geräte.</param>
			/// <returns>returns the current temperature [°C] as a float value or CWCD_FAILURE in case of an error</returns>
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern Single FCWDGetTemperature(ClewareApiHandle pClewareApiHandle, Int32 pDeviceNumber);

			/// <summary>
			/// Liest den aktuellen Temperature-Wert.
			/// </summary>
			/// <remarks>Blocking operation! 
			/// Achtung maximale Abfragerate = 1s !</remarks>
			/// <param name="pClewareApiHandle">Zeiger auf das Handle des USB-Device-Objects.</param>
			/// <param name="pDeviceNumber">Index des der Geräte.</param>
			/// <param name="pTemperature">returns the current temperature [°C]</param>
			/// <param name="pTimeId">Rückgabeparameter -> gibt die Zykluszeit an, wann der Wert zuletzt aktuallisiert wurde. Das man die Abfrage erst machen soll,
			/// wenn sich der TimeId geändert hat.(obsolete?)</param>
			/// <returns>returns CWCD_SUCCESS for no error or CWCD_FAILURE in case of an error</returns>
			[System.Runtime.InteropServices.DllImport(ccnUsbAccessDllPath)]
			internal static extern Int32 FCWGetTemperature(ClewareApiHandle pClewareApiHandle, Int32 pDeviceNumber, out Double pTemperature, out Int32 pTimeId);
		}
		#endregion
	}
}
