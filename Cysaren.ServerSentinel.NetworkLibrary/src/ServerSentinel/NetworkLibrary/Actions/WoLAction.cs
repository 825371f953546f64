/*
 * Sends a Wake-on-LAN magic packet over UDP when the action executes, with the target MAC address
 * and port stored as persisted, localized properties. Execute first runs the base action, then
 * builds a 102-byte packet of six 0xFF bytes followed by sixteen copies of the MAC's six bytes,
 * and sends it to TargetAddress on Port. Socket, parsing and packet-size errors are turned into a
 * failed ActionResult instead of propagating. ShowAssistant opens a modal helper dialog bound to
 * this instance.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.ComponentModel;

using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Interfaces;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Sensors;
using System.Windows.Forms;
using Cysaren.Utils;
using Cysaren.ExtensionMethods;
using System.Globalization;
using System.Net.NetworkInformation;

using NHibernate.Linq;

namespace Cysaren.ServerSentinel.NetworkLibrary.Actions
{
    [NHibernate.Mapping.Attributes.Key(1, Column = "Action_Id")]
    [NHibernate.Mapping.Attributes.JoinedSubclass(0, ExtendsType = typeof(Core.Actions.Action))]
    [SentinelObject(HelpUrl = "Actions_WoL.html")]
    public class WolAction : Core.Actions.Action, IProvideAssistance
    {
        #region Constants
        private const string cPropertyMacAddress = "MacAddress";
        private const string cPropertyPort = "MacPort";
        #endregion

        public WolAction()
        {
            // Matches the DefaultValue(7) on Port, so a new action starts at the shown default.
            this.m_Port = 7;
        }

        /// <summary>
        /// Where the magic packet is sent: the application setting WakeOnLanAddress, else the
        /// broadcast address.
        /// </summary>
        public static IPAddress TargetAddress = IPAddress.Parse(System.Configuration.ConfigurationManager.AppSettings["WakeOnLanAddress"] ?? IPAddress.Broadcast.ToString());

        #region Private variables
        int m_Port;
        #endregion
        #region Public properties
        [DefaultValue(7)]
        [NHibernate.Mapping.Attributes.Property]
        [LocalizedDisplayName(typeof(WolAction), cPropertyPort)]
        [LocalizedDescription(typeof(WolAction), cPropertyPort + "_Description")]
        public virtual int Port
        {
            get { return this.m_Port; }
            set {this.m_Port = value;}
        }
        
        [LocalizedDescription(typeof(WolAction), cPropertyMacAddress + "_Description")]
        [LocalizedDisplayName(typeof(WolAction), cPropertyMacAddress)]
        [NHibernate.Mapping.Attributes.Property]
        public virtual string MacAddress { get; set; }
        #endregion
        #region Public methods
        public override Cysaren.DataModel.Actions.ActionResult Execute(Sensor pSensor, Cysaren.DataModel.Conditions.Condition pActionCondition)
        {
           
            ActionResult ret = null;

            try
            {
                // The base result is what gets returned unless one of the catches below replaces
                // it.
                ret = base.Execute(pSensor, pActionCondition);
                using (UdpClient udpClient = new UdpClient())
                {
                    udpClient.Connect(TargetAddress, this.Port);
                    // Broadcast must be enabled on the socket, or sending to the broadcast address
                    // fails with a SocketException.
                    udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                    // MAC repetitions start right after the six-byte 0xFF header.
                    int indexInPacket = 6;
                    byte[] packet = new byte[102];
                    // A hyphen-separated MAC such as "00-11-22-33-44-55" gives six parts, so the
                    // loop writes 16 × 6 = 96 bytes into indices 6 to 101. More than six parts
                    // runs past the array and is caught as IndexOutOfRangeException. Fewer parts
                    // leave trailing zeros. A null or empty MAC yields one empty part, which fails
                    // to parse.
                    string[] macDigits = (this.MacAddress ?? string.Empty).Split(new char[] { '-' });

                    System.Linq.Enumerable
                        .Range(0, 6)
                        .ForEach(index => packet[index] = 0xFF);
                    
                    for (int counter = 0; counter < 16; counter++)
                    {
                        foreach (string macPart in macDigits)
                        {
                            // A non-hex part raises FormatException, and a value above FF raises
                            // OverflowException. Both are caught below.
                            packet[indexInPacket++] = byte.Parse(macPart, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                        }
                    }
                    // The whole buffer is sent even when a short MAC left trailing bytes at zero.
                    udpClient.Send(packet, 102);
                }
            }
            catch (SocketException e)
            {
                ret = ActionResult.Failed(e);
            }
            catch (FormatException e)
            {
                ret = ActionResult.Failed(e);
            }
            catch (OverflowException e)
            {
                ret = ActionResult.Failed(e);
            }
            catch (IndexOutOfRangeException e)
            {
                ret = ActionResult.Failed(e);
            }
            return ret;
        }

        public virtual System.Windows.Forms.DialogResult ShowAssistant(System.Windows.Forms.IWin32Window pOwner)
        {
            // The form is disposed once the modal dialog returns its result.
            using (Controls.AssistanceFormWoLAction assistance = new Cysaren.ServerSentinel.NetworkLibrary.Actions.Controls.AssistanceFormWoLAction())
            {
                return assistance.ShowDialog(pOwner, this);
            }
        }
        #endregion
    }
}
