/*
 * Replacement of the GSMComm library's communication part (the library is not served), written from its
 * callers: AT commands to a GSM modem over a stream, the stream being a serial port (System.IO.Ports).
 * Port number n is the device named by the environment variable GSMCOMM_COM<n> if set, else COM<n> on
 * Windows and elsewhere the serial device whose name holds n (/dev/ttyS<n>, /dev/ttyUSB<n>, ...). A name "tcp://host:port" is a modem behind a serial-to-TCP
 * server (or a fake modem; Mono's SerialPort cannot open a pseudo terminal).
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using GsmComm.PduConverter;

namespace GsmComm.GsmCommunication
{
    /// <summary>
    /// The communication with the device failed.
    /// </summary>
    [Serializable]
    public class CommException : Exception
    {
        public CommException(string pMessage) : base(pMessage)
        {
        }

        public CommException(string pMessage, Exception pInner) : base(pMessage, pInner)
        {
        }
    }

    /// <summary>
    /// The device answered an SMS command with "+CMS ERROR: code".
    /// </summary>
    [Serializable]
    public class MessageServiceErrorException : CommException
    {
        public MessageServiceErrorException(string pMessage, int pErrorCode) : base(pMessage)
        {
            ErrorCode = pErrorCode;
        }

        public int ErrorCode { get; private set; }
    }

    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(SmsSubmitPdu pPdu)
        {
            Pdu = pPdu;
        }

        public SmsSubmitPdu Pdu { get; private set; }
    }

    public class MessageErrorEventArgs : MessageEventArgs
    {
        public MessageErrorEventArgs(SmsSubmitPdu pPdu, Exception pException) : base(pPdu)
        {
            Exception = pException;
        }

        public Exception Exception { get; private set; }
    }

    public delegate void MessageEventHandler(object pSender, MessageEventArgs pArgs);

    public delegate void MessageErrorEventHandler(object pSender, MessageErrorEventArgs pArgs);

    /// <summary>
    /// Raw access to the device: a command line out, the answer in.
    /// </summary>
    public interface IProtocol
    {
        void Send(string pCommand);

        /// <summary>
        /// Reads the next answer: the lines up to a final result (OK, ERROR, +CME/+CMS ERROR), an
        /// unsolicited "+..." line or the "> " prompt. False if the timeout passed first (what came is returned).
        /// </summary>
        bool Receive(out string pInput);
    }

    /// <summary>
    /// A GSM modem on a serial port.
    /// </summary>
    public class GsmCommMain : IProtocol
    {
        private static readonly Regex cFinal = new Regex(@"^(OK|ERROR|\+CME ERROR:.*|\+CMS ERROR:.*|\+CUSD:.*)$", RegexOptions.Compiled);
        private static readonly Regex cCmsError = new Regex(@"\+CMS ERROR:\s*(\d+)", RegexOptions.Compiled);

        private readonly int m_Port;
        private readonly int m_BaudRate;
        private readonly int m_Timeout;
        private SerialPort m_SerialPort;
        private Stream m_Stream;
        private readonly StringBuilder m_Buffer = new StringBuilder();

        public event MessageEventHandler MessageSendComplete;

        public event MessageErrorEventHandler MessageSendFailed;

        /// <param name="pPort">Serial port number.</param>
        /// <param name="pBaudRate">Baud rate.</param>
        /// <param name="pTimeout">Milliseconds to wait for an answer.</param>
        public GsmCommMain(int pPort, int pBaudRate, int pTimeout)
        {
            m_Port = pPort;
            m_BaudRate = pBaudRate;
            m_Timeout = pTimeout;
        }

        public string PortName
        {
            get
            {
                string lName = Environment.GetEnvironmentVariable("GSMCOMM_COM" + m_Port.ToString(CultureInfo.InvariantCulture));
                if (!string.IsNullOrEmpty(lName))
                    return lName;
                if (Path.DirectorySeparatorChar == '\\')
                    return "COM" + m_Port;
                // the device whose name holds the number (as callers number the names of SerialPort.GetPortNames)
                foreach (string lDevice in SerialPort.GetPortNames())
                    if (Regex.Replace(lDevice, @"[^\d]", string.Empty) == m_Port.ToString(CultureInfo.InvariantCulture))
                        return lDevice;
                return "/dev/ttyS" + m_Port;
            }
        }

        /// <summary>
        /// Opens the port; throws <see cref="CommException"/> if it cannot be opened.
        /// </summary>
        public void Open()
        {
            try
            {
                if (PortName.StartsWith("tcp://", StringComparison.OrdinalIgnoreCase))
                {
                    Uri lUri = new Uri(PortName);
                    TcpClient lClient = new TcpClient(lUri.Host, lUri.Port);
                    m_Stream = lClient.GetStream();
                    m_Stream.ReadTimeout = m_Timeout;
                    m_Stream.WriteTimeout = m_Timeout;
                    m_Buffer.Length = 0;
                    return;
                }
                m_SerialPort = new SerialPort(PortName, m_BaudRate, Parity.None, 8, StopBits.One);
                m_SerialPort.ReadTimeout = m_Timeout;
                m_SerialPort.WriteTimeout = m_Timeout;
                m_SerialPort.Open();
                m_Stream = m_SerialPort.BaseStream;
                m_Buffer.Length = 0;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is InvalidOperationException || ex is SocketException || ex is UriFormatException)
            {
                Close();
                throw new CommException("Unable to open the port " + PortName + ": " + ex.Message, ex);
            }
        }

        public void Close()
        {
            if (m_SerialPort != null)
                m_SerialPort.Close();
            else if (m_Stream != null)
                m_Stream.Close();
            m_SerialPort = null;
            m_Stream = null;
        }

        public bool IsOpen()
        {
            return m_Stream != null;
        }

        /// <summary>
        /// True if the device answers "AT" with OK.
        /// </summary>
        public bool IsConnected()
        {
            if (!IsOpen())
                return false;
            try
            {
                string lAnswer;
                Send("AT");
                return Receive(out lAnswer) && lAnswer.EndsWith("OK", StringComparison.Ordinal);
            }
            catch (CommException)
            {
                return false;
            }
        }

        public IProtocol GetProtocol()
        {
            return this;
        }

        /// <summary>
        /// Sends one SMS in PDU mode; raises <see cref="MessageSendComplete"/>, or <see cref="MessageSendFailed"/>
        /// and throws (<see cref="MessageServiceErrorException"/> on "+CMS ERROR").
        /// </summary>
        public void SendMessage(SmsSubmitPdu pPdu)
        {
            try
            {
                Command("AT+CMGF=0");
                Send("AT+CMGS=" + pPdu.ActualLength.ToString(CultureInfo.InvariantCulture));
                string lAnswer;
                Receive(out lAnswer);
                if (!lAnswer.EndsWith(">", StringComparison.Ordinal))
                    Fail("AT+CMGS", lAnswer);
                Write(pPdu.ToString() + "\u001a");
                Command(null);
            }
            catch (CommException ex)
            {
                MessageErrorEventHandler lFailed = MessageSendFailed;
                if (lFailed != null)
                    lFailed(this, new MessageErrorEventArgs(pPdu, ex));
                throw;
            }
            MessageEventHandler lComplete = MessageSendComplete;
            if (lComplete != null)
                lComplete(this, new MessageEventArgs(pPdu));
        }

        private void Command(string pCommand)
        {
            if (pCommand != null)
                Send(pCommand);
            string lAnswer;
            if (!Receive(out lAnswer) || !lAnswer.EndsWith("OK", StringComparison.Ordinal))
                Fail(pCommand ?? "PDU", lAnswer);
        }

        private static void Fail(string pCommand, string pAnswer)
        {
            Match lMatch = cCmsError.Match(pAnswer);
            if (lMatch.Success)
                throw new MessageServiceErrorException("Message service error " + lMatch.Groups[1].Value + " on " + pCommand, int.Parse(lMatch.Groups[1].Value, CultureInfo.InvariantCulture));
            throw new CommException(string.IsNullOrEmpty(pAnswer) ? "No answer to " + pCommand : "Unexpected answer to " + pCommand + ": " + pAnswer);
        }

        public void Send(string pCommand)
        {
            Write(pCommand + "\r");
        }

        private void Write(string pText)
        {
            if (!IsOpen())
                throw new CommException("The port is not open.");
            byte[] lData = Encoding.ASCII.GetBytes(pText);
            try
            {
                m_Stream.Write(lData, 0, lData.Length);
                m_Stream.Flush();
            }
            catch (Exception ex) when (ex is IOException || ex is TimeoutException)
            {
                throw new CommException("Unable to write to the port: " + ex.Message, ex);
            }
        }

        public bool Receive(out string pInput)
        {
            if (!IsOpen())
                throw new CommException("The port is not open.");
            DateTime lEnd = DateTime.Now.AddMilliseconds(m_Timeout);
            byte[] lData = new byte[256];
            while (true)
            {
                string lAnswer = TakeAnswer();
                if (lAnswer != null)
                {
                    pInput = lAnswer;
                    return true;
                }
                if (DateTime.Now > lEnd)
                    break;
                try
                {
                    int lCount = m_Stream.Read(lData, 0, lData.Length);
                    m_Buffer.Append(Encoding.ASCII.GetString(lData, 0, lCount));
                }
                catch (Exception ex) when (ex is TimeoutException || (ex is IOException && ex.InnerException is SocketException && (((SocketException)ex.InnerException).SocketErrorCode == SocketError.TimedOut || ((SocketException)ex.InnerException).SocketErrorCode == SocketError.WouldBlock)))
                {
                    break;
                }
                catch (IOException ex)
                {
                    throw new CommException("Unable to read from the port: " + ex.Message, ex);
                }
            }
            pInput = m_Buffer.ToString().Trim();
            m_Buffer.Length = 0;
            return false;
        }

        /// <summary>
        /// Takes the buffered text up to the first line that ends an answer, null if there is none yet.
        /// </summary>
        private string TakeAnswer()
        {
            string lText = m_Buffer.ToString();
            int lStart = 0;
            while (lStart < lText.Length)
            {
                int lEnd = lText.IndexOf('\n', lStart);
                string lLine = (lEnd < 0 ? lText.Substring(lStart) : lText.Substring(lStart, lEnd - lStart)).Trim();
                if ((lEnd >= 0 && cFinal.IsMatch(lLine)) || (lEnd < 0 && lLine == ">"))
                {
                    int lTaken = lEnd < 0 ? lText.Length : lEnd + 1;
                    m_Buffer.Remove(0, lTaken);
                    return lText.Substring(0, lTaken).Trim();
                }
                if (lEnd < 0)
                    break;
                lStart = lEnd + 1;
            }
            return null;
        }
    }
}
