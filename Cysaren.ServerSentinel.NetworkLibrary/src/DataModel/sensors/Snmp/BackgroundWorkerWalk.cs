/*
 * Walks one SNMP branch on a BackgroundWorker, or takes results the caller already has, and passes
 * them to a BackgroundWorkerTree that builds the child nodes. CreateNode must run first: it stores
 * the target node, the OID taken from the node's name, the UI delegates and the response list that
 * the worker handlers read later. DoWork fills Response through SnmpMethods.Walk, ProgressChanged
 * sends each message to ProgressDelegate, and RunWorkerCompleted hands Response to the tree
 * builder. One BackgroundThreading instance is stopped before each walk and is also given to every
 * tree builder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.DataModel.Actions.Snmp;
using Cysaren.DataModel.Sensors.Snmp;
using Cysaren.DataModel.Snmp;
using Cysaren.DataModel.TreeCreation;
using Cysaren.ServerSentinel.NetworkLibrary.Properties;
using log4net;

namespace Cysaren.DataModel.Sensors.Snmp
{
    public class BackgroundWorkerWalk : IDisposable
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(BackgroundWorkerWalk));
        private UpdateProgressDelegate m_ProgressDelegate;
        private InformationDelegate    m_InformationDelegate;
        private bool          m_UseSerializeList;
        /// <summary>
        /// Holds the walk results; it is written on the worker thread and read by the completion
        /// handler after the walk ends.
        /// </summary>
        private IList<SnmpSensor_SnmpData>   m_Response;
        private BackgroundWorker  m_BackgroundworkerWalk;
        private TreeNode          m_Node;
        private bool              m_PrivadeMode;
        private string            m_Oid;
        private ReportItem        m_Reporter;
        private BackgroundWorkerTree m_CreateTree;
        private BackgroundThreading m_BackgroundThreadWalk;

        public UpdateProgressDelegate ProgressDelegate
        {
            get { return m_ProgressDelegate; }
            set { m_ProgressDelegate = value; }
        }

        public InformationDelegate InformationDelegate
        {
            get { return m_InformationDelegate; }
            set { m_InformationDelegate = value; }
        }
   
        public bool UseSerializeList
        {
            get { return m_UseSerializeList; }
            set { m_UseSerializeList = value; }
        }

        public IList<SnmpSensor_SnmpData> Response
        {
            // Created on first read, so the getter never returns null, even right after null is
            // assigned.
            get { return m_Response ?? (m_Response = new List<SnmpSensor_SnmpData>());}
            set { m_Response = value; }
        }

        public BackgroundWorker BackgroundWorkerDoWalk
        {
            get
            {
                // Made once and wired once to the three handlers; a worker assigned through the
                // setter gets none of these handlers from this class.
                if (m_BackgroundworkerWalk == null)
                {
                    m_BackgroundworkerWalk = new BackgroundWorker
                    {
                        WorkerReportsProgress      = true,
                        WorkerSupportsCancellation = true,
                    };
                    m_BackgroundworkerWalk.DoWork             += OnBackgroundWorkerWalkDoWork;
                    m_BackgroundworkerWalk.ProgressChanged    += OnBackgroundWorkerWalkProgressChanged;
                    m_BackgroundworkerWalk.RunWorkerCompleted += OnBackgroundWorkerWalkRunWorkerCompleted;
                }
                return m_BackgroundworkerWalk;
            }
            set { m_BackgroundworkerWalk = value; }
        }

        public TreeNode Node
        {
            get { return m_Node; }
            set { m_Node = value; }
        }

        public bool PrivadeMode
        {
            get { return m_PrivadeMode; }
            set { m_PrivadeMode = value; }
        }

        public string Oid
        {
            // Never returns null; an unset OID reads as an empty string.
            get { return m_Oid ?? (m_Oid = string.Empty); }
            set { m_Oid = value; }
        }

        public ReportItem Reporter
        {
            // By default the reporter sends its progress through the walk worker.
            get { return m_Reporter ?? (m_Reporter = new ReportItem {BackgroundWorker = BackgroundWorkerDoWalk }); }
            set { m_Reporter = value; }
        }

        public BackgroundWorkerTree CreateTree
        {
            get { return m_CreateTree; }
            set { m_CreateTree = value; }
        }

        private BackgroundThreading BackgroundThread
        {
            get { return m_BackgroundThreadWalk ?? (m_BackgroundThreadWalk = new BackgroundThreading()); }
            set { m_BackgroundThreadWalk = value; }
        }

        private void StartBackgroundThreadWalk()
        {
            // The background-thread walk only starts while the private node has no children yet.
            if (SensorTreeViewCreator.TreeView.FindPrivateNode().Nodes.Count == 0)
            {
                BackgroundThread.DoWalk(SensorTreeViewCreator.TreeView.SnmpSensor);
            }
        }

        public void StopBackgroundThread()
        {
            BackgroundThread.StopThread();
            SensorTreeViewCreator.TreeView.InvokeToDefaultCursor();
        }

        public void CreateNode(TreeNode pNode, bool pPrivateMode, UpdateProgressDelegate pProgessDelegate, InformationDelegate pInfoDelegate, IList<SnmpSensor_SnmpData> pResponse)
        {
            Response = new List<SnmpSensor_SnmpData>();
            Node          = pNode;
            // The OID is the second part of the node name split on underscores, so
            // "Walk_1.3.6.1.2.1" gives "1.3.6.1.2.1"; a name with no underscore throws
            // IndexOutOfRangeException.
            Oid           = pNode.Name.Split('_') [1];
            ProgressDelegate = pProgessDelegate;
            InformationDelegate = pInfoDelegate;
            PrivadeMode  = pPrivateMode;
            Response = pResponse;
            // Outside private mode a fresh walk always runs; in private mode the supplied results
            // go straight to the tree builder, with Length set to their count first.
            if (!PrivadeMode)
            {
                StartBackgroundWorker();
            }
            else if (pResponse != null)
            {
                SensorTreeViewCreator.Length = Response.Count;
                CreateTree = new BackgroundWorkerTree();
                CreateTree.Start(Node, Response, ProgressDelegate, InformationDelegate, BackgroundThread);
            }
            else
            {
                StopBackgroundThread();
                StartBackgroundWorker();
            }
        }

        private void StartBackgroundWorker()
        {
            try
            {
                // Any running background-thread walk is stopped before the worker starts, so the
                // two never walk the device at once.
                BackgroundThread.StopIfRunning();
                SnmpUtils.DoBackgroundWork = true;
                // RunWorkerAsync throws InvalidOperationException while the worker is still busy;
                // that case is only logged, and the progress display state is never sent.
                BackgroundWorkerDoWalk.RunWorkerAsync();
                InformationDelegate.Invoke(null, TreeNodeType.Unknown, DisplayState.Progress, null);
            }
            catch (InvalidOperationException e)
            {
                logger.ErrorFormat(Strings.LogDobackgroundworkerisBusy, e.Message);
            }
        }

        public bool IsBackgroundWorkerWalkBusy()
        {
            return BackgroundWorkerDoWalk.IsBusy ? true : false;
        }

        private void PerformWalk()
        {
            // A new reporter starting at 0 percent is passed to the walk so the walk can post its
            // own progress through this worker.
            Reporter = new ReportItem(BackgroundWorkerDoWalk, 0, Resources.ReportBuildList);
            // The tree view is rebuilt before walking when the sensor has changed, so the new
            // nodes attach to a current tree.
            if (SensorTreeViewCreator.IsSensorChanged())
            {
                SensorTreeViewCreator.TreeView.RecreateTreeView();
            }
            try
            {
                Response  =  SnmpMethods.Walk(SensorTreeViewCreator.TreeView.SnmpSensor, Oid, Reporter);
            }
            catch (SnmpException)
            {
                throw;
            }
            BackgroundWorkerDoWalk.ReportProgress(0, Resources.ReportDone);
        }

        private void OnBackgroundWorkerWalkDoWork(object pSender, DoWorkEventArgs pArgs)
        {
            try
            {
                // Runs on the worker thread; ProgressDelegate is called directly here, not through
                // ReportProgress.
                SensorTreeViewCreator.TreeView.InvokeToWaitCursor();
                Response = new List<SnmpSensor_SnmpData>();
                ProgressDelegate.Invoke(0, Resources.StartActionWalk);
                PerformWalk();
                BackgroundWorkerDoWalk.ReportProgress(0, Resources.WalkCompleted);
            }
            catch (SnmpException)
            {
                SensorTreeViewCreator.TreeView.InvokeToDefaultCursor();
                throw;
            }
        }

        private void OnBackgroundWorkerWalkProgressChanged(object pSender, ProgressChangedEventArgs pArgs)
        {
            try
            {
                // BackgroundWorker raises this on the context that called RunWorkerAsync, which
                // lets the delegate update the UI.
                ProgressDelegate.Invoke(pArgs.ProgressPercentage, pArgs.UserState.ToString());
            }
            catch (NullReferenceException){}
        }

        private void OnBackgroundWorkerWalkRunWorkerCompleted(object pSender, RunWorkerCompletedEventArgs pArgs)
        {
            if (pArgs.Error != null)
            {
                logger.Error(pArgs.Error.Message, pArgs.Error);
                SnmpUtils.DoBackgroundWork = false;
                InformationDelegate.Invoke(null, TreeNodeType.Unknown, DisplayState.Error, pArgs.Error.Message);
                return;
            }
            // When the walk was stopped, the existing tree builder is started again with the
            // current Response instead of a new one being made.
            if (!SensorTreeViewCreator.BWStopped())
            {
                SensorTreeViewCreator.Length = Response.Count;
                CreateTree                   = new BackgroundWorkerTree();
            }
            CreateTree.Start(Node, Response, ProgressDelegate, InformationDelegate, BackgroundThread);
        }

        protected virtual void Dispose(bool pDdisposing)
        {
            if (pDdisposing && m_BackgroundworkerWalk != null)
            {
                m_BackgroundworkerWalk.Dispose();
            }
            BackgroundWorkerDoWalk.Dispose();
        }

        /// <summary>
        /// Releases the walk worker through Dispose(bool) and tells the garbage collector not to
        /// finalize this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
