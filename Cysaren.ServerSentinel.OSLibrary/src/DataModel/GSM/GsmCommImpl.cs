/*
 * Wraps a GsmComm serial connection to a GSM modem and uses it to send a USSD request and read a
 * numeric credit value from the reply. Connect closes any earlier connection and opens a new one
 * from a GsmDevice's port, baud rate and timeout; if the open fails, the shared field is null and
 * IsConnected reports false. GetCredit calls GetCreditResponse, which sends a fixed USSD code
 * through SendUssd. SendUssd tries 7-bit text first and falls back to hex-encoded septets on a
 * +CME ERROR. It then waits for a +CUSD line, checks its status and decodes the quoted content,
 * and GetCredit parses the first digit run, with any fractional part, from that text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using GsmComm.GsmCommunication;
using GsmComm.PduConverter;

namespace Cysaren.DataModel.GSM {
	public class GsmCommImpl : IGsmCommunication {
		private GsmCommMain m_GsmCommMain;
		private static readonly Regex cErrorResponseRegex;
		private static readonly Regex cUssdResponseRegex;
		private static readonly Regex cCreditExtractRegex;

		static GsmCommImpl() {
			cErrorResponseRegex   = new Regex(@"\+CME ERROR:", RegexOptions.Compiled);
			// Captures the status digits, the optional quoted content and the optional DCS; for
			// +CUSD: 0,"Credit 12.50",15 it yields status 0 and content Credit 12.50.
			cUssdResponseRegex    = new Regex(@"^\+CUSD:\s+(?<status>\d+)(,(""(?<content>.*?)"")|,)?(\s*,\s*(?<DCS>\d+))?", RegexOptions.ExplicitCapture | RegexOptions.Compiled);
			cCreditExtractRegex   = new Regex(@"(?<number>\d+)([.,](?<decimal>\d+))?", RegexOptions.ExplicitCapture | RegexOptions.Compiled);
		}

		public bool IsConnected {
			get {
				return m_GsmCommMain != null && m_GsmCommMain.IsConnected();
			}
		}

		public bool Connect(GsmDevice pGsmDevice) {
			Disconnect();
			// OpenConnection returns null on a CommException, so a failed open makes this method
			// return false rather than throw.
			m_GsmCommMain = OpenConnection(pGsmDevice.ComPort, (int) pGsmDevice.BaudRate, pGsmDevice.Timeout);

			return IsConnected;
		}

		private static GsmCommMain OpenConnection(int pComPort, int pBaudRate, int pTimeout) {
			GsmCommMain gsmCommMain = new GsmCommMain(pComPort, pBaudRate, pTimeout);

			try {
				gsmCommMain.Open();

				return gsmCommMain;
			} catch(CommException) {
				// Closes a port left open by a partly failed Open before giving up.
				if (gsmCommMain.IsOpen())
					gsmCommMain.Close();

				return null;
			}
		}

		public void Disconnect() {
			if (m_GsmCommMain != null)
				m_GsmCommMain.Close();
		}

		public decimal GetCredit() {
			if (!IsConnected)
				throw new GsmDeviceNotConnectedException();

			string response = GetCreditResponse();
			if (!cCreditExtractRegex.IsMatch(response))
				throw new GsmException(string.Format(CultureInfo.InvariantCulture, "Invalid response: {0}", response));

			Match match = cCreditExtractRegex.Match(response);

			// For the text Balance 12,50 the match gives number 12 and decimal 50, so the result
			// is 12 + 0.50 = 12.50; with no separator only the integer part is returned.
			decimal result = decimal.Parse(match.Groups["number"].ToString().Replace(",", "."), CultureInfo.InvariantCulture);
			if (match.Groups["decimal"].Success)
				result += decimal.Parse("0." + match.Groups["decimal"].ToString(), CultureInfo.InvariantCulture);

			return result;
		}

		public string GetCreditResponse() {
			if (!IsConnected)
				throw new GsmDeviceNotConnectedException();

			return SendUssd("*133#").Trim();
		}

		private string SendUssd(string pUssdCode) {
			string atCommand = "at+cusd=1,\"{0}\",15";
			bool useHexEncoding = false;
			string response = string.Empty;

			IProtocol protocol = m_GsmCommMain.GetProtocol();
			int maxAttempts = 10;

			// First try 7Bit encoding, if this doesn't work, try hex encoding as fall back
			pUssdCode = TextDataConverter.StringTo7Bit(pUssdCode);
			protocol.Send(string.Format(CultureInfo.InvariantCulture, atCommand, pUssdCode));
			protocol.Receive(out response);
			if (cErrorResponseRegex.IsMatch(response)) {
				useHexEncoding = true;
				pUssdCode = TextDataConverter.SeptetsToOctetsHex(pUssdCode);
				protocol.Send(string.Format(CultureInfo.InvariantCulture, atCommand, pUssdCode));
				protocol.Receive(out response);
				if (cErrorResponseRegex.IsMatch(response))
					throw new GsmAtCommandException(string.Format(CultureInfo.InvariantCulture, atCommand, pUssdCode), "Unable to send ");
			}

			// Allows up to 10 further reads for a +CUSD line, since the first reply may be only an
			// acknowledgement; a reply that already matches exits at once, and the tenth read
			// throws if it still does not match.
			for (int i = 0; i < maxAttempts; i++) {
				if (cUssdResponseRegex.IsMatch(response))
					break;
				protocol.Receive(out response);

				if (i + 1 == maxAttempts && !cUssdResponseRegex.IsMatch(response))
					throw new GsmAtCommandException(atCommand, "Unable to send ");
			}

			Match match = cUssdResponseRegex.Match(response);

			// Status 0 means success; every other value ends in an exception below.
			int status = int.Parse(match.Groups["status"].ToString(), CultureInfo.InvariantCulture);
			if (status != 0) {
				switch (status) {
					case 2: throw new GsmAtCommandException(atCommand, "Unable to send ");

					case 3: throw new GsmAtCommandException(atCommand, "USSD operation terminated by network");

					//USSD operation has failed.
					case 4: throw new GsmAtCommandException(atCommand, "Unable to send USSD string");

					//Timeout while waiting for USSD response
					case 5: throw new GsmAtCommandException(atCommand, "Timeout while waiting for USSD response");
					default: throw new GsmAtCommandException(atCommand, string.Format(CultureInfo.InvariantCulture, "Unknown USSD status code: {0}", status));
				}
			}

			string resultText = match.Groups["content"].ToString();

			// On the hex path the content comes back as hex octets, so it is turned back into
			// septets before the 7-bit decode.
			if (useHexEncoding) {
				resultText = TextDataConverter.OctetsToSeptetsStr(HexStringToByteArray(resultText));
			}

			return TextDataConverter.SevenBitToString(resultText);
		}

		/// <summary>
		///     Convert hex string to byte array - each character representing a hex digit has to be converted to 
		///     a 4-bit binary sequence
		/// </summary>
		/// <param name="pHexString">Hex string to convert</param>
		private static byte[] HexStringToByteArray(string pHexString) {
			// Reads two characters at each even index as one byte, so 4F2A becomes { 0x4F, 0x2A }.
			return Enumerable.Range(0, pHexString.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(pHexString.Substring(x, 2), 16)).ToArray();
		}
	}
}
