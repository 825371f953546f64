#region  Using-Directives

using System;
using System.Collections.Generic;
using System.Net;

using log4net;

using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.NetworkLibrary.Properties;
using Cysaren.DataModel.Snmp;
using Cysaren.DataModel.Sensors.Snmp;
using Cysaren.DataModel.Actions.Snmp;

#endregion

namespace Cysaren.ServerSentinel.NetworkLibrary.Sensors
{
    #region SnmpTrapListener

    /// <summary>
    /// listening for SNMP-Traps
    /// </summary>
    public class SnmpTrapListener : EventDispatcher<SnmpEventInfo>
    {
        #region constructor, logger

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pListenMode"></param>
        public SnmpTrapListener(ListenMode pListenMode)
            : base(pListenMode)
        {
        }

        private static readonly ILog logger = LogManager.GetLogger(typeof(SnmpTrapListener));

        #endregion

        #region properties

        private bool Started = false;

        /// <summary>
        /// the TrapListener
        /// </summary>
        private readonly IList<SnmpTrapSensor> m_TrapListener = new List<SnmpTrapSensor>();
        public virtual IList<SnmpTrapSensor> TrapListener
        {
            get {  return m_TrapListener; }
        }

        private SnmpSource.Trap m_TrapReceiver;
        /// <summary>
        /// Trapreceiver
        /// </summary>
        public SnmpSource.Trap TrapReceiver
        {
            get => m_TrapReceiver;
            set => m_TrapReceiver = value;
        }
        #endregion

        #region CheckSubnetmask

        /// <summary>
        /// Is Tradata inside subnetz
        /// </summary>
        /// <param name="pTrapsource"></param>
        /// <param name="pPost"></param>
        /// <param name="pNetmask"></param>
        /// <returns></returns>
        private static bool CheckSubnetmask(string pTrapsource, string pPost, string pNetmask)
        {
            bool lInSubnet = true;
            
            try
            {
                int lPost = Convert.ToInt32(pPost, System.Globalization.CultureInfo.CurrentCulture);

                IPAddress lNetmask;
                if (!IPAddress.TryParse(pNetmask, out lNetmask))
                    return false;

                IPAddress lSource;
                if (!IPAddress.TryParse(pTrapsource, out lSource))
                    return false;

                long lNetwork = 0;
                int lShift;
                byte[] lAddr_Bytes = lSource.GetAddressBytes();
                byte[] lAddr_Mask = lNetmask.GetAddressBytes();
                int lAdrrIndex;
                long lAddr;
                
                for (lAdrrIndex = 0; lAdrrIndex < lAddr_Bytes.Length; )
                {
                    // Test only parts of subnet which are within range

                    if (lPost >= 8)
                        lShift = 8;
                    else
                        lShift = lPost;

                    lPost -= lShift;
                    
                    lShift = 8 - lShift;
                    lNetwork = lAddr_Bytes[lAdrrIndex];
                    lNetwork >>= lShift;
                    lNetwork <<= lShift;
                    lAddr = lNetwork & lAddr_Bytes[lAdrrIndex];

                    if (lAddr == lAddr_Mask[lAdrrIndex])
                    {   // Source matches subnet mask => This filter-criteria is valid

                        if (lPost == 0)
                        {   // filter matches => TrapSource is valid
                            return true;
                        }
                    }
                    else
                    {   // Source doesn't match subnet mask => filter criteria not valid
                        return false;
                    }
                    
                    lAdrrIndex++;
                }
            }
            catch (FormatException)
            {
                return false;
            }
            
            return lInSubnet;  
        }
        #endregion
                
        #region MatchSource

        /// <summary>
        /// Is there a source Match
        /// </summary>
        /// <param name="pDefsource"></param>
        /// <param name="pTrapsource"></param>
        /// <returns></returns>
        private static bool MatchSource(string pDefsource, string pTrapsource)
        {
            /***************    Filtercheck  *************/
	        if (string.IsNullOrEmpty(pDefsource))
            {   // no filter is defined -> so allways valid
                return (true);
            }

            if (pDefsource.Contains(Resources.SNMPDefaultTrapSource))
            {   // there is a surceice name allways defined by TRAPD so no extra filter is required
                return (true);
            }

            if (pDefsource.IndexOf('/') == -1)
            {   // the filtercriteria doesn't contain '/' => distinct filter => compare to TrapSource
                if (pDefsource.Equals(Resources.SNMPDefaultTrapSource))
                {
                    return (true);
                }

                if (pDefsource.Equals(pTrapsource))
                {
                    return (true);
                }

                return (false);
            }

            string lNetmask = (SnmpUtils.FormatSubnet(pDefsource).Split('/'))[0];
            string lPost = (SnmpUtils.FormatSubnet(pDefsource).Split('/'))[1];

            if (CheckSubnetmask(pTrapsource, lPost, lNetmask))
            {
                return (true);
            }
            
            return (false);
        }
        #endregion

        #region public override bool MatchFilter(IReceiveEventDispatchData<SnmpEventInfo> pEventData, SnmpEventInfo pEventInfo)
        
        /// <summary>
        /// Is there a trap match
        /// </summary>
        /// <param name="pEventData"></param>
        /// <param name="pEventInfo"></param>
        /// <returns></returns>
        public override bool MatchFilter(IReceiveEventDispatchData<SnmpEventInfo> pEventData, SnmpEventInfo pEventInfo)
        {
            if(!MatchSource(pEventData.EventDataSource, pEventInfo.IPSource))
                return false;

            /*******************    Trapcheck      ********************************/
            if (pEventData.EventDataFilter.Count == 0)      // no filter is define -> valid
                return true;

            foreach (string lfilterstring in pEventData.EventDataFilter)
            {
                if (pEventInfo.TrapType == TrapType.TrapV1)
                {   // FilterCheck for SNMP V1 Traps

                    // Enterprise-spec. trap
                    if (pEventInfo.V1Enterprise.Equals(lfilterstring))
                        return true;

                    // Generic trap
                    if (pEventInfo.Generic.Equals(lfilterstring))
                        return true;
                    
                }
                else if (pEventInfo.TrapType == TrapType.TrapV2)
                {   // FilterCheck for SNMP V2 Traps

                    LogManager.GetLogger("MatchTrap").Info("Fehlerhafte V2 Traps: " + lfilterstring);

                    // Enterprise-spec. trap
                    if (pEventInfo.V2Specific.Equals(lfilterstring))
                        return true;
                }
                else
                {
                    // FilterCheck for unknow SNMP Traps
                    
                    if (pEventInfo.TrapType != TrapType.Unknown)
                        continue;

                    // Generic trap
                    if (pEventInfo.Generic.Equals(lfilterstring))
                        return true;

                    // Enterprise-spec. trap
                    if (pEventInfo.V1Enterprise.Equals(lfilterstring))
                        return true;
                    
                    // Enterprise-spec. trap
                    if (pEventInfo.V2Specific.Equals(lfilterstring))
                        return true;
                }
            }
                                                        
            return false;
        }
        #endregion

        /// <summary>
        /// The port traps are received on: the application setting SnmpTrapPort, else the default
        /// trap port. Read when listening starts.
        /// </summary>
        public static int TrapPort = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["SnmpTrapPort"] ?? Resources.SNMPDefaultTrapPort, System.Globalization.CultureInfo.InvariantCulture);

        #region method StartListening

        /// <summary>
        /// Starts Listening to TRAPS
        /// </summary>
        public override void StartListening()
        {
            try
            {
                if (Started)
                {
                    SnmpTrapSensor.AsynchronousException = null;
                    return;
                }

                TrapReceiver = new SnmpSource.Trap();
                TrapReceiver.TrapListenPort = TrapPort;
                TrapReceiver.TrapProcesses += TrapReceived;
                TrapReceiver.Enable();

            
                Started = true;
                logger.Info("Trap-Server gestartet");
                SnmpTrapSensor.AsynchronousException = null;
            }
            catch (Exception lEx)
            {
                SnmpTrapSensor.AsynchronousException = lEx;
                logger.Fatal("cannot open port 162 - please check port");
                logger.ErrorFormat("error occured, trace {0}", lEx);
            }
            
        }
        #endregion

        #region StopListening

        /// <summary>
        /// Stops Listening to TRAPS
        /// </summary>
        public override void StopListening()
        {
            try
            {
            }
            catch (Exception) { }
        }
        #endregion
                
        #region TrapReceived
        
        /// <summary>
        /// Receives Traps and converted it to internal Trap-Objekt
        /// </summary>
        /// <param name="pPdu"></param>
        /// <param name="pEnd"></param>
        private void TrapReceived(SnmpSource.SnmpPdu pPdu, EndPoint pEnd)
        {
            string lEnterprise = string.Empty;  // must remember enterprise from a SNMPv1 Trap to use it for a SNMPv2 generateted trap
            string lSpecific = string.Empty;
            GenericTrap lGeneric = GenericTrap.None;
            TrapType lTrapType = TrapType.TrapV1;
            string lTrapSource = string.Empty;
            IList<TrapData> lTrapdata = new List<TrapData>();
            
            try
            {
                TrapData lTrapdataLine = null;
                SnmpEventInfo lSnmpEventInfo = null;
                                
                if (pPdu.PduType == SnmpSource.TrapPDU.TRAP_V1)
                {
                    // now make a SensorEvent (Item) from trap
                    lTrapType = TrapType.TrapV1;
                    lSpecific = string.Empty;

                    if (string.IsNullOrEmpty(pPdu.V1Enterprise))
                    {
                        lEnterprise = string.Empty;
                        lGeneric = SnmpUtils.ConvertGenericTrap(pPdu.V1GenericTrap);
                    }
                    else
                    {
                        lEnterprise = pPdu.V1Enterprise;
                        lGeneric = GenericTrap.None;
                    }
                }
                else if (pPdu.PduType == SnmpSource.TrapPDU.TRAP_V2)
                {
                    // now make a SensorEvent (Item) from SNMPV2 trap
                    lEnterprise = string.Empty;  //  not useable in a V2 trap
                    lGeneric = GenericTrap.None;       //  not useable in a V2 trap                   
                    lTrapType = TrapType.TrapV2;
                    lSpecific = pPdu.InnerVariables[1].Data.ToString();
                }

                if (string.IsNullOrEmpty(lEnterprise) == false)
                {   // add enterprise (V1-GenericTrap)
                    lTrapdataLine = new TrapData(lEnterprise, string.Empty, SnmpUtils.MapSnmpDataTyp((int)SnmpSource.GeneralAsn1.SnmpOctetString));
                    lTrapdata.Add(lTrapdataLine);
                }
                else
                {
                    // Copy variables of the Trap into a local array
                    foreach (SnmpSource.SnmpVariable lVar in pPdu.InnerVariables)
                    {
                        // Now make a Trapdata object for each variable
                        lTrapdataLine = new TrapData(lVar.OID.ToString(), lVar.Data.ToString(), SnmpUtils.MapSnmpDataTyp(lVar.Type));
                        lTrapdata.Add(lTrapdataLine);
                    }
                }

                 lTrapSource = pEnd.ToString().Split(':')[0];
                

                // Create event container holding all Snmp Data relates to this Trap
                lSnmpEventInfo = new SnmpEventInfo(lTrapdata, lTrapType, lEnterprise, lSpecific, lGeneric, lTrapSource);

                // Write data to database
                if (SnmpUtils.IsTestEnvironment() == false)
                {
                    SnmpSensor_Trap ltrap = new SnmpSensor_Trap(lSnmpEventInfo);
                    try
                    {
                        DatabaseTrapCollector.WriteEntryInDB(ltrap);
                    }
                    catch (SnmpDatabaseException) { }
                    catch (SnmpTestEnvironmentException) { }
                }

                // Dispatch to all listing Snmp trap sensors
                EventOccured(lSnmpEventInfo);
            }
            catch (SnmpException lException)
            {
                logger.ErrorFormat("trap handling error - trace {0}", lException.Message);
            }
            catch(Exception lException)
            {
                logger.ErrorFormat("trap handling error - trace {0}", lException.Message);
            }
        }
        #endregion // TrapReceived

    }
    #endregion
}
