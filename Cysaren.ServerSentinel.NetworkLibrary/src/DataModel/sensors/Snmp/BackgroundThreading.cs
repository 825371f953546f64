/*
 * Runs an SNMP walk for a sensor on one background thread, then builds a tree from the walk's
 * results on a second background thread, handing each result to SensorTreeViewCreator callbacks.
 * Walk starts the tree step itself once it ends, both after success and after an SnmpException.
 * Started flags stop a second walk or tree build from launching. Running flags make LoadResponse
 * and LoadTreeNode throw until that step is done. StopThread and StopIfRunning reset these flags
 * and abort a thread that is still live.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Cysaren.ServerSentinel.NetworkLibrary.Sensors;
using log4net;
using System.Threading;
using System.Security;
using System;
using Cysaren.DataModel.Snmp;
using Cysaren.DataModel.TreeCreation;
using Cysaren.ServerSentinel.NetworkLibrary.Properties;

namespace Cysaren.DataModel.Sensors.Snmp
{
    public class BackgroundThreading
    {
        private TreeNode root;
        private bool m_RunningWalk;
        private bool m_StartedWalk;
        private bool m_StartedTreeNode;
        private bool m_RunningTreeNode;
        private SnmpRequestSensor m_Sensor;
        private IList<SnmpSensor_SnmpData> m_Response;
        private Thread m_TreeCreationThread;
        private Thread m_WalkThread;
        private static readonly log4net.ILog logger = LogManager.GetLogger(typeof(BackgroundThreading));

        public SnmpRequestSensor Sensor { get { return m_Sensor; } set { m_Sensor = value; } }
        /// <summary>
        /// Created on first read, so the Clear in InitWalk and the Count check in LoadResponse
        /// never meet a null list.
        /// </summary>
        public IList<SnmpSensor_SnmpData> Response { get { if (m_Response == null) m_Response = new List<SnmpSensor_SnmpData>(); return m_Response; } set { m_Response = value; } }
        public Thread TreeCreationThread {get{return m_TreeCreationThread;}set{m_TreeCreationThread = value;}}
        public Thread WalkThread {get{return m_WalkThread;}set{m_WalkThread = value;}}

        /// <summary>
        /// Clears both tree flags and puts an empty node in root. Only a thread in the Running or
        /// Background state is aborted, and state and security exceptions from that are ignored.
        /// </summary>
        private void InitTreeNode()
        {
            try
            {
                m_RunningTreeNode = false;
                m_StartedTreeNode = false;
                this.root = new TreeNode();
                if (TreeCreationThread == null)
                    return;
                if (TreeCreationThread.ThreadState == System.Threading.ThreadState.Running
                    || TreeCreationThread.ThreadState == System.Threading.ThreadState.Background)
                    TreeCreationThread.Abort();
            }
            catch (ThreadStateException)
            {
            }
            catch (SecurityException)
            {
            }
        }

        public void StopThread()
        {
            InitTreeNode();
            InitWalk();
        }

        /// <summary>
        /// Unlike StopThread, this resets only a step that has been started, the walk before the
        /// tree build.
        /// </summary>
        public void StopIfRunning()
        {
            if (m_StartedWalk)
                InitWalk();
            if (m_StartedTreeNode)
                InitTreeNode();
        }

        private void InitWalk()
        {
            try
            {
                m_RunningWalk = false;
                m_StartedWalk = false;
                Response.Clear();
                if (WalkThread == null)
                    return;
                if (WalkThread.ThreadState == System.Threading.ThreadState.Running
                    || WalkThread.ThreadState == System.Threading.ThreadState.Background)
                    WalkThread.Abort();
            }
            catch (ThreadStateException)
            {
            }
            catch (SecurityException)
            {
            }
        }

        /// <summary>
        /// Does nothing while a walk is marked as started, until InitWalk clears the flag. A null
        /// sensor is still stored, but no thread starts.
        /// </summary>
        public void DoWalk(SnmpRequestSensor pSensor)
        {
            if (m_StartedWalk)
                return;
            Sensor = pSensor;
            if (pSensor == null)
                return;
            WalkThread = new Thread(new ThreadStart(Walk));
            WalkThread.IsBackground = true;
            WalkThread.Start();
            m_StartedWalk = true;
            m_RunningWalk = true;
        }

        private void Walk()
        {
            try{
                Response = SnmpMethods.Walk(Sensor,Resources.PrivatePath);
                // The flag is cleared before the callback so that LoadResponse inside it returns
                // data instead of throwing. If the walk returned an empty list, LoadResponse
                // throws, and that SnmpException is logged below.
                m_RunningWalk = false;
                SensorTreeViewCreator.WalkDelegate(LoadResponse());
            }
            catch(SnmpException ex){
                logger.ErrorFormat("SNMP walk failed: {0}", ex.Message);
                if (ex.InnerException != null)
                    logger.DebugFormat("{0}", ex.InnerException.ToString());
                m_RunningWalk = false;
            }
            // Runs after a caught SnmpException too, so CreateNode may find no usable data and end
            // through its own catch.
            DoCreateNode();
        }

        private void DoCreateNode()
        {
            // One tree build per start, until InitTreeNode clears the flag.
            if (m_StartedTreeNode)
                return;
            TreeCreationThread = new Thread(new ThreadStart(CreateNode));
            TreeCreationThread.IsBackground = true;
            TreeCreationThread.Start();
            m_StartedTreeNode = true;
            m_RunningTreeNode = true;
        }

        private void CreateNode()
        {
            try
            {
                root = SensorTreeViewCreator.StartToCreateTree(TreeUtils.ConvertList(LoadResponse()));
                // Cleared before the callback so that LoadTreeNode returns the new root.
                m_RunningTreeNode = false;
                SensorTreeViewCreator.WalkNodeDelegate(LoadTreeNode());
            }
            catch (NullReferenceException)
            {
                m_RunningTreeNode = false;
            }
            catch (SnmpException)
            {
                this.m_RunningTreeNode = false;
            }
        }
        /// <summary>
        /// Throws while a build is running. Otherwise it returns root, which is an empty node right
        /// after InitTreeNode.
        /// </summary>
        public TreeNode LoadTreeNode() { if (m_RunningTreeNode) throw new SnmpException("Tree creation is still running."); return root; }
        /// <summary>
        /// Throws while the walk runs or when the list is empty. For example, a finished walk with
        /// three rows returns those three.
        /// </summary>
        private IList<SnmpSensor_SnmpData> LoadResponse(){ if (m_RunningWalk) throw new SnmpException("Walk is still running."); if (Response.Count == 0) throw new SnmpException("Walk returned no data."); return Response; }
    }
}
