/*
 * The first half of SnmpMethods, written from its callers (the other half is SnmpMethods.SensorAndActionRequests.cs):
 * the generic walk, the single get and the get of a list of OIDs, each creating its items
 * through ICreateData<T>. A walk goes on with GetNext from the given OID and stops when the
 * answer leaves the subtree, at the end of the MIB view (v2c/v3), at noSuchName (v1) or when
 * the item type tells the walk was stopped.
 */
using System;
using System.Collections.Generic;
using SnmpSource;

namespace Cysaren.DataModel.Snmp
{
    public static partial class SnmpMethods
    {
        /// <summary>Milliseconds a get waits for the agent (a walk waits as InitializeWalk sets).</summary>
        private const int cGetTimeout = 5000;

        /// <summary>
        /// Vorwärtsschritte ab <paramref name="pOid"/> über den ganzen Teilbaum.
        /// </summary>
        /// <exception cref="SnmpException">The agent did not answer or answered with an error.</exception>
        public static IList<T> Walk<T>(string pIP, int pPort, string pCommunity, SnmpVersion pVersion, string pUsername, string pAuthenticationPassword,
          AuthenticationMethod pAuthenticationMethod, string pEncryptionPassword, EncryptionsMethod pEncryptionMethod, string pContext,
          SnmpV3AuthenticationEncryptionFlags pSecurityLevel, string pOid, ReportItem pReportItem)
            where T : ICreateData<T>, new()
          {
            SnmpSession session;
            SnmpPdu pdu;
            InitializeWalk(out session, out pdu, pIP, pPort, pCommunity, pVersion, pUsername, pAuthenticationPassword, pAuthenticationMethod,
              pEncryptionPassword, pEncryptionMethod, pContext, pSecurityLevel);

            IList<T> result = new List<T>();
            T creator = new T();
            SnmpOid root = new SnmpOid(pOid);
            SnmpOid current = root.Components.Length < 2 ? new SnmpOid(root + ".0") : root; // an OID on the wire has two components at least
            int lastReport = Environment.TickCount;
            while (!creator.WalkStopped())
            {
              pdu.RequestVariables.Clear();
              pdu.AddRequestVariables(new SnmpVariable(current.ToString()));
              SnmpPdu response;
              try
              {
                response = session.SyncRequest(pIP, pPort, pdu);
              }
              catch (SnmpRequestException ex)
              {
                if (ex.ErrorStatus == 2) // noSuchName: v1 end of the MIB
                  break;
                logger.DebugFormat("Walk {0}: {1}", current, ex.Message);
                throw new SnmpException(ex.Message, ex);
              }
              if (response.InnerVariables.Count == 0)
                break;
              SnmpVariable variable = response.InnerVariables[0];
              if (variable.Type == (int)GeneralAsn1.SnmpEndOfMibView || !variable.OID.IsBelow(root) || IsOidInList(variable.OID.ToString(), result))
                break;
              result.Add(creator.CreateData(variable));
              current = variable.OID;
              if (pReportItem != null && Environment.TickCount - lastReport > Interval)
              {
                pReportItem.Report(current.ToString());
                lastReport = Environment.TickCount;
              }
            }
            return result;
          }

        /// <summary>
        /// Liest den Wert eines OID. Gibt es ihn beim Agenten nicht, wird ein leeres Element (ohne Oid)
        /// geliefert oder, mit <paramref name="pThrowOnError"/>, eine <see cref="SnmpException"/> geworfen.
        /// </summary>
        public static T GetValueByOid<T>(string pIP, int pPort, string pCommunity, SnmpVersion pVersion, string pUsername, string pAuthenticationPassword,
          AuthenticationMethod pAuthenticationMethod, string pEncryptionPassword, EncryptionsMethod pEncryptionMethod, string pContext,
          SnmpV3AuthenticationEncryptionFlags pSecurityLevel, string pOid, bool pThrowOnError)
            where T : ICreateData<T>, new()
          {
            SnmpSession session;
            SnmpPdu pdu;
            InitializeWalk(out session, out pdu, pIP, pPort, pCommunity, pVersion, pUsername, pAuthenticationPassword, pAuthenticationMethod,
              pEncryptionPassword, pEncryptionMethod, pContext, pSecurityLevel);
            session.Timeout = cGetTimeout;
            pdu.PduType = EnumPduType.Get;
            SnmpVariable variable;
            try
            {
              pdu.AddRequestVariables(new SnmpVariable(pOid));
              variable = session.SyncRequest(pIP, pPort, pdu).InnerVariables[0];
            }
            catch (Exception ex) when (ex is SnmpRequestException || ex is ArgumentException)
            {
              logger.DebugFormat("Get {0}: {1}", pOid, ex.Message);
              if (pThrowOnError)
                throw new SnmpException(ex.Message, ex);
              return new T();
            }
            if (variable.Type == (int)GeneralAsn1.SnmpNoSuchObject || variable.Type == (int)GeneralAsn1.SnmpNoSuchInstance || variable.Type == (int)GeneralAsn1.SnmpEndOfMibView)
            {
              if (pThrowOnError)
                throw new SnmpException(string.Format("{0}: {1}", pOid, variable.Data));
              return new T();
            }
            return new T().CreateData(variable);
          }

        /// <summary>
        /// Liest die Werte aller OIDs der Liste.
        /// </summary>
        public static IList<T> GetValueByOidList<T>(string pIP, int pPort, string pCommunity, SnmpVersion pVersion, string pUsername, string pAuthenticationPassword,
          AuthenticationMethod pAuthenticationMethod, string pEncryptionPassword, EncryptionsMethod pEncryptionMethod, string pContext,
          SnmpV3AuthenticationEncryptionFlags pSecurityLevel, IList<T> pOidList, bool pThrowOnError)
            where T : ICreateData<T>, new()
          {
            IList<T> result = new List<T>();
            foreach (T item in pOidList)
            {
              T value = GetValueByOid<T>(pIP, pPort, pCommunity, pVersion, pUsername, pAuthenticationPassword, pAuthenticationMethod,
                pEncryptionPassword, pEncryptionMethod, pContext, pSecurityLevel, item.Oid, pThrowOnError);
              if (!string.IsNullOrEmpty(value.Oid))
                result.Add(value);
            }
            return result;
          }
      }
}
