/*
 * Parses MIB files and publishes the result as the shared parsed MIB. Parse runs on a timer set up
 * by StartParsingThread, or once through ForceParsing. It reads every file in the MIB path into
 * the shared MibReader, processes them and saves the XML under a name built from the UTC date. It
 * then sets that XML as MIBUtils.ParsedMib, copies the files and renames properties of generated
 * SNMP datatypes via ActualizeDatatypeCaches. ParseInit does the same for a given file list but
 * stops before the renaming. The timer is the only resource that Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Cysaren.DataModel;
using Cysaren.DataModel.Utils;
using Cysaren.DataModel.CodeGeneration;
using log4net;
using SnmpSource.Mib;

namespace Cysaren.DataModel.Sensors.Snmp {
    public class MibParser : IDisposable {
        private int m_Interval;
        private MibReader m_Reader;
        /// <summary>
        /// Holds the document from the last ParseInit or Parse, so ToXml has something to save only
        /// after one of them has run.
        /// </summary>
        private MibXmlDoc m_XmlDoc;
        private System.Threading.Timer m_Timer;
        private bool m_disposed = false;

        public int Interval {
            get {
                return m_Interval;
            }
            set {
                m_Interval = value;
            }
        }

        public MibReader Reader {
            get {
                return m_Reader;
            }
            set {
                m_Reader = value;
            }
        }

        public MibXmlDoc XmlDoc {
            get {
                return m_XmlDoc;
            }
            set {
                m_XmlDoc = value;
            }
        }

        public System.Threading.Timer Timer {
            get {
                return m_Timer;
            }
            set {
                m_Timer = value;
            }
        }

        public MibParser() {
            Reader = new MibReader();
        }

        /// <summary>
        /// saves the parsed document to the specified file
        /// </summary>
        /// <param name="pFileName"></param>
        public void ToXml(string pFileName) {
            XmlDoc.Save(pFileName);
        }

        /// <summary>
        /// Initializes the caches that determine the current name of the datatype for any mib oid. 
        /// This must be called after mib import.
        /// </summary>
        /// <param name="pEntries"></param>
        private static void ActualizeDatatypeCaches(List<SnmpSensor_MibObject> pEntries) {
            // Collects every generated datatype deriving from ClassSpecifierSnmp; the map built
            // below goes from an oid key, derived from a property name, to the datatype that owns
            // that property.
            List<ClassSpecifierSnmp> datatypes = CodeGenerator.Instance.GetDataTypeDerivingFrom<ClassSpecifierSnmp>(typeof(ClassSpecifierSnmp));
            Dictionary<string, ClassSpecifierSnmp> typeMibType = new Dictionary<string, ClassSpecifierSnmp>();
            foreach (ClassSpecifierSnmp d in datatypes) {
                foreach (PropDef p in d.PropertyDefinitionData) {
                    // Property names hold an oid with '_' for '.'; after RemoveZero the first
                    // three characters are cut so the key can be compared with MibObject oids, and
                    // a result shorter than three characters makes Substring throw, which ends up
                    // in Parse's logged catch.
                    string propoid = p.Name.Replace('_', '.');
                    propoid = SnmpUtils.RemoveZero(propoid);

                    propoid = propoid.Substring(3, propoid.Length - 3);
                    // When two datatypes yield the same key, the first one enumerated keeps it.
                    if (!typeMibType.ContainsKey(propoid))
                        typeMibType.Add(propoid, d);
                }
            }
            Dictionary<string, ClassSpecifierSnmp> imported = new Dictionary<string, ClassSpecifierSnmp>();
            foreach (SnmpSensor_MibObject o in pEntries) {
                string oid = o.Oid;
                if (!typeMibType.ContainsKey(oid))
                    continue;

                ClassSpecifierSnmp cs = typeMibType[oid];
                PropDef pd = null;
                // Rescans the owning type with the same conversion to find the property itself;
                // there is no break, so if several properties match, the last one is renamed.
                foreach (PropDef p in cs.PropertyDefinitionData) {
                    string propoid = p.Name.Replace('_', '.');
                    propoid = SnmpUtils.RemoveZero(propoid);
                    propoid = propoid.Substring(3, propoid.Length - 3);
                    if (propoid == oid)
                        pd = p;
                }
                if (pd != null) {
                    // After this the property name holds the MIB name instead of the oid form, so
                    // a later run derives a different key from it.
                    pd.Name = o.MibName;
                    // Keyed by full type name, so each changed datatype is deregistered once even
                    // when several of its properties were renamed.
                    if (!imported.ContainsKey(cs.TypeNameFull))
                        imported.Add(cs.TypeNameFull, cs);
                }
            }
            foreach (ClassSpecifierSnmp cs in imported.Values) { CodeGenerator.Instance.DeregisterDatatype(cs); }
        }

        /// <summary>
        /// Parses the specified mib files, saves the result as xml and
        /// stores it as the currently parsed mib.
        /// </summary>
        public void ParseInit(string[] pFiles) {
            Reader.ClearBuffer();
            foreach (string inFile in pFiles) {
                Reader.Read(inFile);
            }
            try {
                Reader.Process();
            } catch (Exception e) {
                logger.ErrorFormat("Error when parsing mibs: {0}", e.Message);
                return;
            }
            XmlDoc = Reader.XmlDocBuffer;
            // The file name uses unpadded UTC day, month and year, so runs on the same UTC day
            // overwrite the same file.
            XmlDoc.Save(SNMPHelper.MIBPath + @"\parsed_" + DateTime.UtcNow.Day + "_" + DateTime.UtcNow.Month + "_" + DateTime.UtcNow.Year + ".xml");
            MIBUtils.ParsedMib = XmlDoc;
            SNMPHelper.CopyFilesToFolder(pFiles);
        }

        private static readonly ILog logger = LogManager.GetLogger(typeof(MibParser));
        private static readonly object s_ParseLock = new object();

        /// <summary>
        /// This function forces the parsing of all mibs
        /// </summary>
        public static void ForceParsing() {
            // The new instance never starts a timer, so disposing it only marks it disposed; its
            // parse shares the lock used by a running timer parser.
            using (MibParser parser = new MibParser()) {
                // Parse ignores its state argument, so null is fine here.
                parser.Parse(null);
            }
        }

        /// <summary>
        /// This method parses all mib files in the mib path and stores the result
        /// as the currently parsed mib. It is used as callback of the background timer
        /// (see StartParsingThread) and for forced parsing.
        /// </summary>
        public void Parse(object pState) {
            // we stop mib parsing when the program is stopping
            if (SnmpUtils.DoBackgroundWork == false) {
                // Checked before the lock, so both forced and timer runs do nothing once
                // background work is off.
                return;
            }
            // Timer callbacks can overlap when a parse outlasts the period; this lock makes them
            // run one after another across all instances.
            lock (s_ParseLock) {
                try {
                    Reader.ClearBuffer();
                    SNMPHelper.CreateStandardMIB();
                    IList<string> lsoFiles = SNMPHelper.GetMIBFiles(SNMPHelper.MIBPath);
                    foreach (string inFile in lsoFiles) {
                        Reader.Read(inFile);
                    }
                    while (true) {
                        Reader.Process();
                        XmlDoc = Reader.XmlDocBuffer;
                        XmlDoc.Save(SNMPHelper.MIBPath + @"\parsed_" + DateTime.UtcNow.Day + "_" + DateTime.UtcNow.Month + "_" + DateTime.UtcNow.Year + ".xml"); break;
                    }
                    // Publishing and copying happen before extraction, and the datatype renaming
                    // runs last.
                    MIBUtils.ParsedMib = XmlDoc;
                    SNMPHelper.CopyFilesToFolder(lsoFiles);
                    List<SnmpSensor_MibObject> entries = MIBUtils.ExtractInfos();
                    ActualizeDatatypeCaches(entries);
                } catch (Exception e) {
                    // Only the message is logged and the method returns normally, so the timer
                    // keeps firing on its period.
                    logger.ErrorFormat("Error when parsing mibs: {0}", e.Message);
                }
            }
        }
        /// <summary>
        /// Starts a timer controlled thread
        /// </summary>
        /// <param name="pPeriod"></param>
        public void StartParsingThread(int pPeriod) {
            TimerCallback code = new TimerCallback(this.Parse);
            // The first callback comes after 60000 ms and then every pPeriod ms; the string.Empty
            // state is ignored by Parse.
            Timer = new Timer(code, string.Empty, 60000, pPeriod); // the first timer is started with separate value
        }

        ~MibParser() {
            // Runs only when Dispose was never called, and passes false so the timer object is not
            // touched from the finalizer thread.
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing) {
            if (m_disposed)
                return;

            // The timer is disposed only on an explicit Dispose, which stops further Parse
            // callbacks; m_disposed makes repeated calls do nothing.
            if (disposing) {
                if (m_Timer != null) {
                    m_Timer.Dispose();
                    m_Timer = null;
                }
            }
            // Indicate that the instance has been disposed.
            m_disposed = true;
        }
        #region IDisposable Members

        public void Dispose() {
            Dispose(true);
            // Suppresses finalization because the object is already disposed.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
