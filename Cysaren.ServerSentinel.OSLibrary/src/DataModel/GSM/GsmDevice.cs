/*
 * Holds the serial port, baud rate, timeout and last known credit of a GSM modem, and
 * GsmCommImpl.Connect reads its port, baud rate and timeout. Each setter rejects negative values,
 * so zero is allowed. The parameterless constructor leaves every field at its zero default.
 */
using System;

namespace Cysaren.DataModel.GSM {
	public class GsmDevice {
		private Cysaren.Net.BaudRates m_BaudRate;
		private int m_ComPort;
		private decimal m_Credit;
		private int m_Timeout;

		public Cysaren.Net.BaudRates BaudRate {
			get {
				return m_BaudRate;
			}
			set {
				m_BaudRate = value;
			}
		}

		public decimal Credit {
			get {
				return m_Credit;
			}
			set {
				if (value < 0)
					throw new ArgumentOutOfRangeException("Credit", "Credit must be a positive value.");

				m_Credit = value;
			}
		}

		public int ComPort {
			get {
				return m_ComPort;
			}
			set {
				if (value < 0)
					throw new ArgumentOutOfRangeException("ComPort", "The serial port must be a positive value.");

				m_ComPort = value;
			}
		}

		public int Timeout {
			get {
				return m_Timeout;
			}
			set {
				if (value < 0)
					throw new ArgumentOutOfRangeException("Timeout", "The timeout must be a positive value.");

				m_Timeout = value;
			}
		}

		public GsmDevice() { }

		/// <summary>
		/// Stricter than the ComPort setter: port 0 is accepted there but rejected here.
		/// </summary>
		public GsmDevice(int pComPort, Cysaren.Net.BaudRates pBaudRate) : this() {
			if (pComPort < 1)
				throw new ArgumentOutOfRangeException("pComPort", "The serial port must be a positive value starting with 1.");

			m_ComPort = pComPort;
			m_BaudRate = pBaudRate;
		}
	}
}
