/*
 * Replacement of the SNMP library's PDU (the library is not served), written from its callers:
 * a request, response or trap with its message parameters (community, or the v3 USM parameters),
 * and the encoding of whole SNMP messages (RFC 1157, 1905, 3412, 3414).
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace SnmpSource
{
    public class SnmpPdu
    {
        private readonly List<SnmpVariable> m_RequestVariables = new List<SnmpVariable>();
        private readonly List<SnmpVariable> m_InnerVariables = new List<SnmpVariable>();

        public SnmpPdu()
        {
            PduType = EnumPduType.Get;
            Version = SnmpVersion.v2;
            Community = "public";
            V3ContextName = string.Empty;
            V3UserName = string.Empty;
            V3AuthoritativeEngineID = new byte[0];
            V3ContextEngineID = new byte[0];
        }

        public EnumPduType PduType { get; set; }

        public SnmpVersion Version { get; set; }

        public string Community { get; set; }

        public int RequestId { get; set; }

        /// <summary>Error status of a response (0: no error).</summary>
        public int ErrorStatus { get; set; }

        public int ErrorIndex { get; set; }

        /// <summary>GetBulk: variables answered once.</summary>
        public int NonRepeaters { get; set; }

        /// <summary>GetBulk: answers per repeated variable.</summary>
        public int MaxRepetitions { get; set; }

        /// <summary>The variables of a request.</summary>
        public IList<SnmpVariable> RequestVariables
        {
            get { return m_RequestVariables; }
        }

        /// <summary>The variables of a received response or trap.</summary>
        public IList<SnmpVariable> InnerVariables
        {
            get { return m_InnerVariables; }
        }

        public void AddRequestVariables(SnmpVariable pVariable)
        {
            m_RequestVariables.Add(pVariable);
        }

        #region v1 trap

        public string V1Enterprise { get; set; }

        public IPAddress V1AgentAddress { get; set; }

        public SnmpV1TrapType V1GenericTrap { get; set; }

        public int V1SpecificTrap { get; set; }

        public uint V1TimeStamp { get; set; }

        #endregion

        #region v3

        public byte[] V3AuthoritativeEngineID { get; set; }

        public int V3AuthoritativeEngineBoots { get; set; }

        public int V3AuthoritativeEngineTime { get; set; }

        public byte[] V3ContextEngineID { get; set; }

        public string V3ContextName { get; set; }

        public SnmpV3AuthenticationEncryptionFlags V3AuthenticationEncryptionFlags { get; set; }

        public string V3UserName { get; set; }

        public string V3AuthenticationPassword { get; set; }

        public SnmpV3AuthenticationMethods V3AuthenticationMethod { get; set; }

        public string V3EncryptionPassword { get; set; }

        public SnmpV3EncryptionMethods V3EncryptionMethod { get; set; }

        public int V3MessageID { get; set; }

        /// <summary>
        /// Asks the agent for its engine ID, boots and time (USM discovery, RFC 3414 4.): the report's
        /// parameters are in the returned PDU.
        /// </summary>
        public static SnmpPdu V3Discover(string pIP, int pPort, string pUserName, int pTimeout)
        {
            SnmpPdu lRequest = new SnmpPdu { Version = SnmpVersion.v3, PduType = EnumPduType.Get, V3MessageID = new Random().Next(1, int.MaxValue) };
            SnmpSession lSession = new SnmpSession { Timeout = pTimeout };
            SnmpPdu lReport = lSession.Exchange(pIP, pPort, lRequest);
            if (lReport.V3AuthoritativeEngineID.Length == 0)
                throw new SnmpRequestException("The agent did not tell its engine ID.", 0, 0);
            lReport.V3UserName = pUserName;
            if (lReport.V3ContextEngineID.Length == 0)
                lReport.V3ContextEngineID = lReport.V3AuthoritativeEngineID;
            return lReport;
        }

        #endregion

        #region encoding

        private byte[] EncodePdu()
        {
            List<byte[]> lBindings = new List<byte[]>();
            foreach (SnmpVariable lVariable in m_RequestVariables)
                lBindings.Add(lVariable.Encode());
            byte[] lList = Ber.Seq(lBindings.ToArray());
            if (PduType == EnumPduType.TrapV1)
                return Ber.Tlv((int)PduType, Ber.Concat(Ber.Oid(new SnmpOid(V1Enterprise).Components),
                    Ber.Tlv(0x40, (V1AgentAddress ?? IPAddress.Loopback).GetAddressBytes()), Ber.Integer((int)V1GenericTrap),
                    Ber.Integer(V1SpecificTrap), Ber.Unsigned(V1TimeStamp, 0x43), lList));
            bool lBulk = PduType == EnumPduType.GetBulk;
            return Ber.Tlv((int)PduType, Ber.Concat(Ber.Integer(RequestId), Ber.Integer(lBulk ? NonRepeaters : ErrorStatus),
                Ber.Integer(lBulk ? MaxRepetitions : ErrorIndex), lList));
        }

        /// <summary>The whole message of this PDU.</summary>
        internal byte[] EncodeMessage()
        {
            if (Version != SnmpVersion.v3)
                return Ber.Seq(Ber.Integer((int)Version), Ber.OctetString(Encoding.UTF8.GetBytes(Community ?? string.Empty)), EncodePdu());
            return Usm.EncodeMessage(this, Ber.Seq(Ber.OctetString(V3ContextEngineID), Ber.OctetString(Encoding.UTF8.GetBytes(V3ContextName ?? string.Empty)), EncodePdu()));
        }

        internal void DecodePdu(BerReader pReader)
        {
            int lTag;
            BerReader lPdu = pReader.EnterAny(out lTag);
            PduType = (EnumPduType)lTag;
            if (PduType == EnumPduType.TrapV1)
            {
                V1Enterprise = new SnmpOid(Ber.DecodeOid(lPdu.Expect(0x06))).ToString();
                byte[] lAddress = lPdu.Expect(0x40);
                V1AgentAddress = lAddress.Length == 4 ? new IPAddress(lAddress) : IPAddress.None;
                V1GenericTrap = (SnmpV1TrapType)lPdu.ReadInteger();
                V1SpecificTrap = (int)lPdu.ReadInteger();
                V1TimeStamp = (uint)Ber.DecodeUnsigned(lPdu.Expect(0x43));
            }
            else
            {
                RequestId = (int)lPdu.ReadInteger();
                ErrorStatus = (int)lPdu.ReadInteger();
                ErrorIndex = (int)lPdu.ReadInteger();
            }
            BerReader lList = lPdu.Enter(Ber.Sequence);
            while (!lList.AtEnd)
                m_InnerVariables.Add(SnmpVariable.Decode(lList));
        }

        /// <summary>
        /// Reads a message; <paramref name="pRequest"/> (for v3: user and passwords) may be null for v1/v2c.
        /// </summary>
        internal static SnmpPdu DecodeMessage(byte[] pMessage, SnmpPdu pRequest)
        {
            BerReader lMessage = new BerReader(pMessage).Enter(Ber.Sequence);
            SnmpPdu lResult = new SnmpPdu();
            lResult.Version = (SnmpVersion)lMessage.ReadInteger();
            if (lResult.Version == SnmpVersion.v3)
            {
                Usm.DecodeMessage(pMessage, lMessage, lResult, pRequest);
                return lResult;
            }
            lResult.Community = Encoding.UTF8.GetString(lMessage.Expect(0x04));
            lResult.DecodePdu(lMessage);
            return lResult;
        }

        #endregion
    }
}
