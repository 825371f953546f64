using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Threading;

using SnmpSource;

using Cysaren.DataModel.Actions.Snmp;
using Cysaren.DataModel.Sensors.Snmp;

using log4net; 

namespace Cysaren.DataModel.Snmp
{
    public static partial class SnmpMethods
    {
        #region Fields (2) 

        private static readonly ILog logger = LogManager.GetLogger(typeof(SnmpMethods));         
        private static int m_Interval = 750;

        #endregion Fields 

        #region Properties (1) 

        private static int Interval
        {
          get { return m_Interval; }
          set { m_Interval = value; }
        }

        #endregion Properties 

        #region Methods (20) 

        /// <summary>
        /// Konvertiert ein gefundenes <see cref="SnmpSensor_SnmpData"/> von der Snmp Abfrage, 
        /// in ein <see cref="SnmpSensor_ActionOidSet"/> für die Aktion.
        /// </summary>
        /// <param name="pItem">Das zu konvertierende Element.</param>
        /// <returns>Das konvertierte <see cref="SnmpSensor_ActionOidSet"/>.</returns>
        public static SnmpSensor_ActionOidSet ConvertSnmpDataToActionData(SnmpSensor_SnmpData pItem)
          { 
            SnmpSensor_ActionOidSet actionOid = new SnmpSensor_ActionOidSet();             
              actionOid.DataType = pItem.DataType;
              actionOid.Oid = pItem.ObjectIdentifier;
              actionOid.Name = pItem.Name;
              actionOid.Value = pItem.Value;
              actionOid.Description = pItem.Description;

              if (pItem.AccessState == AccessState.WriteOnly)
              {
                actionOid.Accessibility = OidAccessState.ProbablyOK;  
              }
              else if (pItem.AccessState == AccessState.ReadWrite)
                { actionOid.Accessibility = OidAccessState.ProbablyOK;                  
                } 
              else if (pItem.AccessState == AccessState.Unknown)
              { actionOid.Accessibility = OidAccessState.Unknown;
              }
                
              
           
              else
            {
              actionOid.Accessibility = OidAccessState.NOK;
            }           

            return actionOid;
          }

        /// <summary>
        /// Konvertiert eine Liste von gefundenen <see cref="SnmpSensor_SnmpData"/>Objekten von der Snmp Abfrage, 
        /// in eine Liste von <see cref="SnmpSensor_ActionOidSet"/>Objekten für die Aktion.
        /// </summary>
        /// <param name="pList">Das zu konvertierende Liste.</param>
        /// <returns>Liste der konvertierten <see cref="SnmpSensor_ActionOidSet"/>Objekte.</returns>
        public static IList<SnmpSensor_ActionOidSet> ConvertSnmpDataToActionData(IList<SnmpSensor_SnmpData> pList)
          {
            IList<SnmpSensor_ActionOidSet> result = new List<SnmpSensor_ActionOidSet>();

            foreach (SnmpSensor_SnmpData item in pList)
            {
              result.Add(ConvertSnmpDataToActionData(item));
            }
            return result;
          }

        /// <summary>
        /// Überprüft ob eine Oid in der Liste enthalten ist.
        /// </summary>
        /// <typeparam name="T">Typ in der Liste.</typeparam>
        /// <param name="pOid">Prüf - Oid.</param>
        /// <param name="pList">Liste, die auf Existenz der Oid geprüft werden soll.</param>
        /// <returns>True, wenn die Zeichenkette in der Liste vorkommt.</returns>
        private static bool IsOidInList<T>(string pOid, IList<T> pList)
            where T : ICreateData<T>, new()
          {
            foreach (T item in pList)
            {
              if (item.Oid.Equals(pOid))
              {
                return true;
              }
            }
            return false;
          }

        /// <summary>
        /// Ermittelt die SnmpV3-Sicherheitsparameter des Agenten.
        /// </summary>
        /// <param name="pIP">IP des Agenten.</param>
        /// <param name="pPort">Port des Agenten.</param>
        /// <param name="pUsername">Username für die Ermittlung.</param>
        /// <returns>Pdu mit den Sicherheitsparametern.</returns>
        private static SnmpPdu ReceiveSecurityParameter(string pIP, int pPort, string pUsername)
          {
            try
            {
              return SnmpPdu.V3Discover(pIP, pPort, pUsername, 1000);
            }
            catch (Exception ex)
            {
              logger.DebugFormat("V3Discover: {0}", ex.Message);
              throw new SnmpException("Security parameters could not be received.", ex);
            }
          }

        /// <summary>
        /// Initializes the walk.
        /// </summary>
        /// <param name="pSession">The p session.</param>
        /// <param name="pPdu">The p PDU.</param>
        /// <param name="pIP">The p IP.</param>
        /// <param name="pPort">The p port.</param>
        /// <param name="pCommunity">The p community.</param>
        /// <param name="pVersion">The p version.</param>
        /// <param name="pUsername">The p username.</param>
        /// <param name="pAuthenticationPassword">The p authentication password.</param>
        /// <param name="pAuthenticationMethod">The p authentication method.</param>
        /// <param name="pEncryptionPassword">The p encryption password.</param>
        /// <param name="pEncryptionMethod">The p encryption method.</param>
        /// <param name="pContextName">The p context.</param>
        /// <param name="pSecurityLevel">The p security level.</param>
        private static void InitializeWalk(out SnmpSession pSession, out SnmpPdu pPdu, string pIP, int pPort, string pCommunity, SnmpVersion pVersion,
          string pUsername, string pAuthenticationPassword, AuthenticationMethod pAuthenticationMethod, string pEncryptionPassword,
          EncryptionsMethod pEncryptionMethod, string pContextName, SnmpV3AuthenticationEncryptionFlags pSecurityLevel)
          {
            pSession = new SnmpSession();
            pSession.Timeout = 60000; // 6 * 10000
            pPdu = new SnmpPdu();
                                   
            pPdu.PduType = EnumPduType.Walk;
            pPdu.Community = pCommunity;

            if (pVersion == SnmpVersion.V3)
            {
              try
              {
                SnmpPdu pduSecParameter = ReceiveSecurityParameter(pIP, pPort, pUsername);
              
                pPdu.Version = pVersion;
                pPdu.V3AuthoritativeEngineBoots = pduSecParameter.V3AuthoritativeEngineBoots;  
                pPdu.V3AuthoritativeEngineID    = pduSecParameter.V3AuthoritativeEngineID;
                pPdu.V3AuthoritativeEngineTime  = pduSecParameter.V3AuthoritativeEngineTime;
                pPdu.V3ContextEngineID          = pduSecParameter.V3ContextEngineID;
                pPdu.V3ContextName              = pContextName;
                pPdu.V3AuthenticationEncryptionFlags = pSecurityLevel;
                pPdu.V3AuthenticationPassword = pAuthenticationPassword;
                pPdu.V3AuthenticationMethod   = SnmpUtils.ConvertedAuthenticationMethods(pAuthenticationMethod);  
                pPdu.V3EncryptionMethod       = SnmpUtils.ConvertedEncryptionMethods(pEncryptionMethod);  
                pPdu.V3EncryptionPassword     = pEncryptionPassword;          
                pPdu.V3UserName               = pUsername;
                pPdu.V3MessageID = (new Random()).Next(0, Int32.MaxValue);
              }
              catch (SnmpException ex)
              {
                logger.ErrorFormat("SecurityParameter: {0}", ex.Message);
                throw;
              }              
            }
            else
            {
              pPdu.Version = pVersion;
            }            
          }

        /// <summary>
        /// Vorwärtsschritt
        /// </summary>
        /// <param name="pSensor">Zu untersuchender Sensor.</param>
        /// <param name="pOid">Der zu untersuchende Oid.</param>
        /// <param name="pReportItem">Das Status-Objekt, zur Protokollierung von Fortschritten.</param>
        /// <returns>Antwort-Vars.</returns>
        public static IList<SnmpSensor_SnmpData> Walk(
          Cysaren.ServerSentinel.NetworkLibrary.Sensors.SnmpRequestSensor pSensor, string pOid, ReportItem pReportItem)
          {
            return Walk<SnmpSensor_SnmpData>(pSensor.IP, pSensor.Port, pSensor.Community, pSensor.SnmpVersion, pSensor.Username, pSensor.AuthenticationPassword, pSensor.AuthenticationMethod, 
              pSensor.EncryptionPassword, pSensor.EncryptionMethod, pSensor.ContextName, pSensor.SecurityLevel, pOid, pReportItem);
          }

        /// <summary>
        /// Vorwärtsschritt
        /// </summary>
        /// <param name="pSensor">Zu untersuchender Sensor.</param>
        /// <param name="pOid">Der zu untersuchende Oid.</param>
        /// <returns>Antwort-Vars.</returns>
        public static IList<SnmpSensor_SnmpData> Walk(
          Cysaren.ServerSentinel.NetworkLibrary.Sensors.SnmpRequestSensor pSensor, string pOid)
          {
            return Walk<SnmpSensor_SnmpData>(pSensor.IP, pSensor.Port, pSensor.Community, pSensor.SnmpVersion, pSensor.Username, pSensor.AuthenticationPassword, pSensor.AuthenticationMethod,
              pSensor.EncryptionPassword, pSensor.EncryptionMethod, pSensor.ContextName, pSensor.SecurityLevel, pOid, null);
          }

        /// <summary>
        /// Vorwärtsschritt.
        /// </summary>
        /// <param name="pIP">IP der Seite, zu der verbunden werden soll.</param>
        /// <param name="pPort">Port, über den verbunden werden soll.</param>
        /// <param name="pCommunity">Community.</param>
        /// <param name="pVersion">Protokoll-Version des Snmp-Requests.</param>
        /// <param name="pUsername">Username bei SnmpV3 - Abfragen.</param>
        /// <param name="pAuthenticationPassword">Passwort.</param>
        /// <param name="pAuthenticationMethod">Verwendete Cryptomethode.</param>
        /// <param name="pEncryptionPassword">Passwort-Verschlüsselung des Passwortes.</param>
        /// <param name="pEncryptionMethod">Verwendete Cryptomethoden für die Verschlüsselung des Passwortes.</param>
        /// <param name="pContext">Snmp-Kontext.</param>
        /// <param name="pSecurityLevel">Security-Level.</param>
        /// <param name="pOid">OID, Snmp-Einsprungkoordinate.</param>
        /// <param name="pReportItem">Abfragestatus für Benutzerdialoge.</param>
        /// <returns>Liste von <see cref="SnmpSensor_ActionOidSet"/>s.</returns>
        public static IList<SnmpSensor_ActionOidSet> WalkAction(
          string pIP, int pPort, string pCommunity, SnmpVersion pVersion, string pUsername, string pAuthenticationPassword, AuthenticationMethod pAuthenticationMethod,
	      string pEncryptionPassword, EncryptionsMethod pEncryptionMethod, string pContext, SnmpV3AuthenticationEncryptionFlags pSecurityLevel, string pOid, ReportItem pReportItem)
          {
            try
            {
              return Walk<SnmpSensor_ActionOidSet>(pIP, pPort, pCommunity, pVersion, pUsername, pAuthenticationPassword, pAuthenticationMethod,
                pEncryptionPassword, pEncryptionMethod, pContext, pSecurityLevel, pOid, pReportItem);
            }
            catch (SnmpException)
            {
              throw;
            }           
          }

        /// <summary>
        /// Vorwärtsschritt ab der Wurzel-OID.
        /// </summary>
        /// <param name="pIP">IP der Seite, zu der verbunden werden soll.</param>
        /// <param name="pPort">Port, über den verbunden werden soll.</param>
        /// <param name="pCommunity">Community.</param>
        /// <param name="pVersion">Protokoll-Version des Snmp-Requests.</param>
        /// <param name="pUserName">Username bei SnmpV3 - Abfragen.</param>
        /// <param name="pAuthenticationPassword">Passwort.</param>
        /// <param name="pAuthenticationMethod">Verwendete Cryptomethode.</param>
        /// <param name="pEncryptionPassword">Passwort-Verschlüsselung des Passwortes.</param>
        /// <param name="pEncryptionMethod">Verwendete Cryptomethoden für die Verschlüsselung des Passwortes.</param>
        /// <param name="pContext">Snmp-Kontext.</param>
        /// <param name="pSecurityLevel">Security-Level.</param>
        /// <returns>Liste von <see cref="SnmpSensor_ActionOidSet"/>s.</returns>
        public static IList<SnmpSensor_ActionOidSet> WalkAction(
          string pIP, int pPort, string pCommunity, SnmpVersion pVersion, string pUserName, string pAuthenticationPassword, AuthenticationMethod pAuthenticationMethod,
	      string pEncryptionPassword, EncryptionsMethod pEncryptionMethod, string pContext, SnmpV3AuthenticationEncryptionFlags pSecurityLevel)
          {
            try
            {
              return WalkAction(pIP, pPort, pCommunity, pVersion, pUserName, pAuthenticationPassword, pAuthenticationMethod,
                pEncryptionPassword, pEncryptionMethod, pContext, pSecurityLevel, ".1", new ReportItem());
            }
            catch (SnmpException)
            {
              throw;
            }            
          }             

        /// <summary>
        /// Wrapper um SNMP-Abruf.
        /// </summary>
        /// <param name="pAction">Snmp-Action.</param>
        /// <param name="pReportItem">Abfragestatus für Benutzerdialoge.</param>
        /// <returns>Liste von <see cref="SnmpSensor_ActionOidSet"/>s.</returns>
        public static IList<SnmpSensor_ActionOidSet> WalkAction(Cysaren.ServerSentinel.NetworkLibrary.Actions.ActionSnmp pAction, ReportItem pReportItem)
          {
            try
            {
              return WalkAction(pAction.IP, pAction.Port, pAction.Community, pAction.SnmpVersion, pAction.Username, pAction.AuthenticationPassword, pAction.AuthenticationMethod,
                pAction.EncryptionPassword, pAction.EncryptionMethod, pAction.ContextName, pAction.SecurityLevel, ".1", pReportItem);    
            }
            catch (SnmpException)
            {
              throw;
            }
          }

        /// <summary>
        /// Wrapper um SNMP-Abruf.
        /// </summary>
        /// <param name="pAction">Snmp-Action.</param>
        /// <param name="pOid">OID, Snmp-Einsprungkoordinate.</param>
        /// <param name="pReportItem">Abfragestatus für Benutzerdialoge.</param>
        /// <returns>Liste von <see cref="SnmpSensor_ActionOidSet"/>s.</returns>
        public static IList<SnmpSensor_ActionOidSet> WalkAction(Cysaren.ServerSentinel.NetworkLibrary.Actions.ActionSnmp pAction, string pOid, ReportItem pReportItem)
          {
            try
            {
              return WalkAction(pAction.IP, pAction.Port, pAction.Community, pAction.SnmpVersion, pAction.Username, pAction.AuthenticationPassword, pAction.AuthenticationMethod,
               pAction.EncryptionPassword, pAction.EncryptionMethod, pAction.ContextName, pAction.SecurityLevel, pOid, pReportItem);    
            }
            catch (SnmpException)
            {
              throw;
            }
          }

        /// <summary>
        /// Wrapper um SNMP-Abruf.
        /// </summary>
        /// <param name="pIP">IP der Seite, zu der verbunden werden soll.</param>
        /// <param name="pPort">Port, über den verbunden werden soll.</param>
        /// <param name="pCommunity">Community.</param>
        /// <param name="pVersion">Protokoll-Version des Snmp-Requests.</param>
        /// <param name="pOid">Snmp Objekt-Identifier.</param>
        /// <param name="pValue">Zu setzender Wert.</param>
        /// <param name="pDataType">Zu setzender Datentyp.</param>
        public static void SetValue(string pIP, int pPort, string pCommunity, SnmpVersion pVersion, string pOid, string pValue, SnmpVarType pDataType)
          {
            SetValue(pIP, pPort, pCommunity, pVersion, string.Empty, string.Empty, SnmpV3AuthenticationEncryptionFlags.noAuthNoPriv,
              string.Empty, SnmpV3AuthenticationMethods.MD5, string.Empty, SnmpV3EncryptionMethods.AES256, pOid, pValue, pDataType);
          }

        /// <summary>
        /// Wrapper für das Schreiben über Snmp.
        /// </summary>
        /// <param name="pAction">Zu verwendende Snmp-Action.</param>
        /// <param name="pOid">Zu setzender Oid.</param>
        /// <param name="pValue">Zu setzender Wert.</param>
        /// <param name="pDataType">Zu setzender Datentyp.</param>
        public static void SetValue(Cysaren.ServerSentinel.NetworkLibrary.Actions.ActionSnmp pAction, string pOid, string pValue, string pDataType)
          {
            SetValue(pAction.IP, pAction.Port, pAction.Community, pAction.SnmpVersion, pAction.Username, pAction.ContextName,
              pAction.SecurityLevel, pAction.AuthenticationPassword, SnmpUtils.ConvertedAuthenticationMethods(pAction.AuthenticationMethod),
              pAction.EncryptionPassword, SnmpUtils.ConvertedEncryptionMethods(pAction.EncryptionMethod), pOid, pValue, pDataType);        
          }

        /// <summary>
        /// Wrapper für das Schreiben über Snmp.
        /// </summary>
        /// <param name="pIP">IP der Seite, zu der verbunden werden soll.</param>
        /// <param name="pPort">Port, über den verbunden werden soll.</param>
        /// <param name="pCommunity">Community.</param>
        /// <param name="pVersion">Protokoll-Version des Snmp-Requests.</param>
        /// <param name="pUserName">Username bei SnmpV3 - Abfragen.</param>
        /// <param name="pContext">Snmp-Kontext.</param>
        /// <param name="pSecurityLevel">Security-Level.</param>
        /// <param name="pAuthenticationPassword">Passwort.</param>
        /// <param name="pAuthenticationMethod">Verwendete Cryptomethode.</param>
        /// <param name="pEncryptionPassword">Passwort-Verschlüsselung des Passwortes.</param>
        /// <param name="pEncryptionMethod">Verwendete Cryptomethoden für die Verschlüsselung des Passwortes.</param>
        /// <param name="pOid">Snmp Objekt-Identifier.</param>        
        /// <param name="pValue">Zu setzender Wert.</param>
        /// <param name="pDataType">Zu setzender Datentyp.</param>
        public static void SetValue(string pIP, int pPort, string pCommunity, SnmpVersion pVersion,
          string pUserName, string pContext, SnmpV3AuthenticationEncryptionFlags pSecurityLevel,
          string pAuthenticationPassword, SnmpV3AuthenticationMethods pAuthenticationMethod,
          string pEncryptionPassword, SnmpV3EncryptionMethods pEncryptionMethod, string pOid, string pValue, string pDataType)
          {                        
            SnmpVarType dataType = SnmpUtils.ConvertStringToSnmpVar(pDataType);     
            SetValue(pIP, pPort, pCommunity, pVersion, pUserName, pContext, pSecurityLevel, pAuthenticationPassword, pAuthenticationMethod,
              pEncryptionPassword, pEncryptionMethod, pOid, pValue, dataType);
          }

        /// <summary>
        /// Wrapper für das Schreiben über Snmp.
        /// </summary>
        /// <param name="pIP">IP der Seite, zu der verbunden werden soll.</param>
        /// <param name="pPort">Port, über den verbunden werden soll.</param>
        /// <param name="pCommunity">Community.</param>
        /// <param name="pVersion">Protokoll-Version des Snmp-Requests.</param>
        /// <param name="pUserName">Username bei SnmpV3 - Abfragen.</param>
        /// <param name="pContext">Snmp-Kontext.</param>
        /// <param name="pSecurityLevel">Security-Level.</param>
        /// <param name="pAuthenticationPassword">Passwort.</param>
        /// <param name="pAuthenticationMethod">Verwendete Cryptomethode.</param>
        /// <param name="pEncryptionPassword">Passwort-Verschlüsselung des Passwortes.</param>
        /// <param name="pEncryptionMethod">Verwendete Cryptomethoden für die Verschlüsselung des Passwortes.</param>
        /// <param name="pOid">Snmp Objekt-Identifier.</param>
        /// <param name="pValue">Zu setzender Wert.</param>
        /// <param name="pDataType">Zu setzender Datentyp.</param>
        public static void SetValue(string pIP, int pPort, string pCommunity, SnmpVersion pVersion,
          string pUserName, string pContext, SnmpV3AuthenticationEncryptionFlags pSecurityLevel,
          string pAuthenticationPassword, SnmpV3AuthenticationMethods pAuthenticationMethod,
          string pEncryptionPassword, SnmpV3EncryptionMethods pEncryptionMethod, string pOid, string pValue, SnmpVarType pDataType)
          {
            SnmpSession snmpSession = null;
            SnmpPdu setPdu = null;
            Cysaren.ServerSentinel.NetworkLibrary.Sensors.SnmpRequestSensor sensor = null;               
          
            snmpSession = new SnmpSession();
            setPdu = new SnmpPdu();

            // Snmp-Set-Request
            setPdu.PduType = EnumPduType.Set;
            setPdu.Community = pCommunity;

            // all necessary sensor snmp information 
            sensor = new Cysaren.ServerSentinel.NetworkLibrary.Sensors.SnmpRequestSensor();
            sensor.IP = pIP;
            sensor.Port = pPort;
            sensor.Community = pCommunity;
            ((Service.ExecutionTask)sensor).Version = (int)pVersion;               
            sensor.Username = pUserName;
            sensor.ContextName = pContext;

            sensor.AuthenticationPassword = pAuthenticationPassword;
            if (pAuthenticationMethod == SnmpV3AuthenticationMethods.MD5)
            {
              sensor.AuthenticationMethod = AuthenticationMethod.MD5;
            }
            if (pAuthenticationMethod == SnmpV3AuthenticationMethods.SHA1)
            {
              sensor.AuthenticationMethod = AuthenticationMethod.SHA;
            }

            sensor.EncryptionPassword = pEncryptionPassword;
            if (pEncryptionMethod == SnmpV3EncryptionMethods.AES256)
            {
              sensor.EncryptionMethod = EncryptionsMethod.AES;
            }
            if (pEncryptionMethod == SnmpV3EncryptionMethods.DES)
            {
              sensor.EncryptionMethod = EncryptionsMethod.DES;
            }            

            sensor.SecurityLevel = pSecurityLevel;
            
            if (pVersion == SnmpVersion.V3)
            {
              try
              {
                SnmpPdu pduSecParameter = ReceiveSecurityParameter(pIP, pPort, pUserName);                

                setPdu.Version = pVersion;
                setPdu.V3AuthoritativeEngineBoots = pduSecParameter.V3AuthoritativeEngineBoots;
                setPdu.V3AuthoritativeEngineID = pduSecParameter.V3AuthoritativeEngineID;
                setPdu.V3AuthoritativeEngineTime = pduSecParameter.V3AuthoritativeEngineTime;
                setPdu.V3ContextEngineID = pduSecParameter.V3ContextEngineID;
                setPdu.V3ContextName = pContext;

                if (pSecurityLevel == SnmpV3AuthenticationEncryptionFlags.noAuthNoPriv)
                {
                  setPdu.V3AuthenticationEncryptionFlags = SnmpV3AuthenticationEncryptionFlags.noAuthNoPriv;
                }                
                if (pSecurityLevel == SnmpV3AuthenticationEncryptionFlags.AuthNoPriv)
                {
                  setPdu.V3AuthenticationEncryptionFlags = SnmpV3AuthenticationEncryptionFlags.AuthNoPriv;
                }                
                else if (pSecurityLevel == SnmpV3AuthenticationEncryptionFlags.AuthPriv)
                {
                  setPdu.V3AuthenticationEncryptionFlags = SnmpV3AuthenticationEncryptionFlags.AuthPriv;
                }
                else
                {
                  setPdu.V3AuthenticationEncryptionFlags = SnmpV3AuthenticationEncryptionFlags.noAuthNoPriv;
                }

                setPdu.V3AuthenticationPassword = pAuthenticationPassword;
                setPdu.V3AuthenticationMethod = pAuthenticationMethod;
                setPdu.V3EncryptionMethod = pEncryptionMethod;
                setPdu.V3EncryptionPassword = pEncryptionPassword;
                setPdu.V3UserName = pUserName;
                setPdu.V3MessageID = (new Random()).Next(0, Int32.MaxValue);
                
              }
              catch (SnmpException ex)
              {
                logger.ErrorFormat("SecurityParameter: {0}", ex.Message);
                logger.DebugFormat("SecurityParameter details: {0}", ex.InnerException.ToString());
                throw;
              }            
            }
            else
            {
              setPdu.Version = pVersion;
            }

            if (string.IsNullOrEmpty(pValue))
            {
              pValue = "";
            }

            SnmpVariable variable = SnmpVariable.CreateSnmpVariable(pOid, pValue, pDataType);
            variable.Data = pValue;
            // Variable zum Senden verwenden
            setPdu.AddRequestVariables(variable);

            snmpSession.SyncRequest(pIP, pPort, setPdu);
          }

        /// <summary>
        /// Returns the value of an specified OID.
        /// </summary>
        /// <param name="pSensor">Request Sensor.</param>
        /// <param name="pOid">Queried OID.</param>
        /// <returns>Snmp Variable Value.</returns>
        public static SnmpSensor_SnmpData GetValueByOid(Cysaren.ServerSentinel.NetworkLibrary.Sensors.SnmpRequestSensor pSensor, string pOid)
          {
            return GetValueByOid<SnmpSensor_SnmpData>(pSensor.IP, pSensor.Port, pSensor.Community, pSensor.SnmpVersion, 
              pSensor.Username,  pSensor.AuthenticationPassword, pSensor.AuthenticationMethod, pSensor.EncryptionPassword, 
              pSensor.EncryptionMethod, pSensor.ContextName, pSensor.SecurityLevel, pOid, false);
          }

        /// <summary>
        /// Returns the value of an specified OID.
        /// </summary>
        /// <param name="pAction">Action used for gather Snmp Data.</param>
        /// <param name="pOid">Queried OID.</param>
        /// <returns>Snmp Variable Value.</returns>
        public static SnmpSensor_ActionOidSet GetValueByOid(Cysaren.ServerSentinel.NetworkLibrary.Actions.ActionSnmp pAction, string pOid)
          {
            return GetValueByOid<SnmpSensor_ActionOidSet>(pAction.IP, pAction.Port, pAction.Community, pAction.SnmpVersion,
              pAction.Username, pAction.AuthenticationPassword, pAction.AuthenticationMethod, pAction.EncryptionPassword,
              pAction.EncryptionMethod, pAction.ContextName, pAction.SecurityLevel, pOid, false);
          }

        /// <summary>
        /// Returns a Dictionary containing all Snmp Oids and Data for the given OID List.
        /// </summary>
        /// <param name="pSensor">Sensor which uses the specified IP, Port and Adress List.</param>
        /// <returns>Dictionary of OID and Value</returns>
        public static IList<SnmpSensor_SnmpData> GetValueByOidList(Cysaren.ServerSentinel.NetworkLibrary.Sensors.SnmpRequestSensor pSensor)
          {
            return GetValueByOidList<SnmpSensor_SnmpData>(pSensor.IP, pSensor.Port, pSensor.Community, pSensor.SnmpVersion, 
              pSensor.Username, pSensor.AuthenticationPassword, pSensor.AuthenticationMethod, pSensor.EncryptionPassword,
              pSensor.EncryptionMethod, pSensor.ContextName, pSensor.SecurityLevel, pSensor.OidList, true);
          }

        ///<summary>
        /// Snmp DLL License Validation
        /// <remarks>
        /// The license of the Snmp library is set via reflection before it is validated.
        /// </remarks>
        /// </summary>        
        public static bool IsLicenseValid()
          {
            Type t = typeof(SnmpSource.SnmpSession).Assembly.GetType("SnmpSource.Snmp");
                MethodInfo m5 = t.GetMethod("SetLicense", BindingFlags.Public | BindingFlags.Static);
                m5.Invoke(null, new Object[]{"ServerSentinel 4.4.2.0-9/" }); // Release Version

            return LicenseManager.IsValid(typeof(SnmpSource.Snmp));
          }
        #endregion Methods 
      }
    }
