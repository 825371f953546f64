/*
 * Builds a node tree from collected responses on a BackgroundWorker and hands the result to the
 * shared sensor tree view. Start stores the response list, root node and the two callbacks, then
 * either appends an already available node at once or stops the given thread and runs the worker.
 * The DoWork handler converts the responses and builds the tree off the UI thread. The completion
 * handler restores the cursor, appends the tree in private or normal form, reports the done state
 * and clears SnmpUtils.DoBackgroundWork.
 */
namespace Cysaren.DataModel.Sensors.Snmp
{
    using Cysaren.DataModel.Snmp;
    using Cysaren.DataModel.TreeCreation;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class BackgroundWorkerTree : IDisposable
    {
        /// <summary>
        /// Responses for the current walk; reading them through Response never yields null.
        /// </summary>
        private IList<SnmpSensor_SnmpData> m_Response;
        private InformationDelegate m_InformationDelegate;
        private UpdateProgressDelegate m_ProgressDelegate;
        private TreeNode m_RootNode;
        private TreeNode m_Node;
        private BackgroundWorker m_BackgroundWorkerTreeCreator;

        public IList<SnmpSensor_SnmpData> Response
        {
            get
            {
                // Because the list is created on read, assigning null through the setter gives a
                // fresh empty list on the next read.
                if (this.m_Response == null)
                {
                    this.m_Response = new List<SnmpSensor_SnmpData>();
                }
                return this.m_Response;
            }
            set
            {
                this.m_Response = value;
            }
        }

        public InformationDelegate InformationDelegate
        {
            get
            {
                return this.m_InformationDelegate;
            }
            set
            {
                this.m_InformationDelegate = value;
            }
        }

        public UpdateProgressDelegate ProgressDelegate
        {
            get
            {
                return this.m_ProgressDelegate;
            }
            set
            {
                this.m_ProgressDelegate = value;
            }
        }

        public TreeNode RootNode
        {
            get
            {
                return this.m_RootNode;
            }
            set
            {
                this.m_RootNode = value;
            }
        }

        public TreeNode Node
        {
            get
            {
                return this.m_Node;
            }
            set
            {
                this.m_Node = value;
            }
        }

        public BackgroundWorker BackgroundWorkerTreeCreator
        {
            get
            {
                // The worker is created on first access with progress reporting and cancellation
                // enabled and all three handlers attached, so the handlers are attached once per
                // created worker; a worker assigned through the setter gets none of them.
                if (this.m_BackgroundWorkerTreeCreator == null)
                {
                    this.m_BackgroundWorkerTreeCreator = new BackgroundWorker();
                    this.m_BackgroundWorkerTreeCreator.WorkerReportsProgress = true;
                    this.m_BackgroundWorkerTreeCreator.WorkerSupportsCancellation = true;
                    this.m_BackgroundWorkerTreeCreator.DoWork += new DoWorkEventHandler(this.OnBackgroundWorkerTreeDoWork);
                    this.m_BackgroundWorkerTreeCreator.ProgressChanged += new ProgressChangedEventHandler(this.OnBackgroundWorkerTreeProgressChanged);
                    this.m_BackgroundWorkerTreeCreator.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnBackgroundWorkerTreeRunWorkerCompleted);
                }
                return this.m_BackgroundWorkerTreeCreator;
            }
            set
            {
                this.m_BackgroundWorkerTreeCreator = value;
            }
        }

        public bool PrivadeMode
        {
            get
            {
                // Recomputed from RootNode on every read, so it follows whatever root was last
                // passed to Start.
                return SensorTreeViewCreator.IsPrivateNode(this.RootNode);
            }
        }

        public void Start(TreeNode pRootNode, IList<SnmpSensor_SnmpData> pResponse, UpdateProgressDelegate pProgressDelegate, InformationDelegate pInformationDelegate, BackgroundThreading pThread)
        {
            this.Response = pResponse;
            this.RootNode = pRootNode;
            this.ProgressDelegate = pProgressDelegate;
            this.InformationDelegate = pInformationDelegate;
            // Node is taken from shared SensorTreeViewCreator state before deciding whether a
            // build is needed.
            this.Node = SensorTreeViewCreator.Node;
            // A shared node with no children is appended at once in normal mode, skipping the
            // worker and all of its completion reporting.
            if (this.Node != null && this.Node.Nodes.Count == 0)
            {
                this.AppendTreeNode(false, this.Node);
                return;
            }
            // Any running background thread is stopped before this worker starts.
            pThread.StopIfRunning();
            this.BackgroundWorkerTreeCreator.RunWorkerAsync();
        }

        private void AppendTreeNode(bool pMode, TreeNode pNode)
        {
            // True routes through the private-walk append; false passes the response list and root
            // node to the normal append.
            if (pMode)
            {
                SensorTreeViewCreator.TreeView.InvokeAppendPrivateWalk(pNode);
            }
            else
            {
                SensorTreeViewCreator.TreeView.AppendTreeNode(this.Response, pNode, this.RootNode);
            }
        }

        private void OnBackgroundWorkerTreeDoWork(object pSender, DoWorkEventArgs pArgs)
        {
            // Runs on the worker thread, so this callback is invoked off the UI thread.
            this.ProgressDelegate(0, "Collecting native data from SNMP.");
            // With no responses, Node keeps the value set in Start, which may be null; in normal
            // mode the completion handler then reports that no data arrived.
            if (this.Response.Count != 0)
            {
                this.Node = SensorTreeViewCreator.StartToCreateTree(TreeUtils.ConvertList(this.Response));
            }
        }

        private void OnBackgroundWorkerTreeProgressChanged(object pSender, ProgressChangedEventArgs pArgs)
        {
            // Forwards the worker's reported percentage and state text to the same callback used
            // for direct progress messages.
            this.ProgressDelegate(pArgs.ProgressPercentage, pArgs.UserState.ToString());
        }

        private void OnBackgroundWorkerTreeRunWorkerCompleted(object pSender, RunWorkerCompletedEventArgs pArgs)
        {
            SensorTreeViewCreator.TreeView.InvokeToDefaultCursor();
            // A failed build leaves no usable node, so it is reported like an empty result.
            if (pArgs.Error != null)
            {
                this.Node = null;
            }
            // Private mode is decided by the root node, not by the tree that was built; a missing
            // node is reported through the no-data path.
            if (this.PrivadeMode && this.Node != null)
            {
                // The response count is written into the node's tag before the private append, so
                // the appended node carries the number of collected entries.
                SnmpTreeData tag = (SnmpTreeData) this.Node.Tag;
                if (tag != null)
                {
                    tag.CountOID = this.Response.Count;
                    this.Node.Tag = tag;
                }
                this.AppendTreeNode(true, this.Node);
                this.InformationDelegate(null, SensorTreeViewCreator.GetTreeNodeType(this.Node), DisplayState.Done, null);
                this.ProgressDelegate(100, "Ready.");
            }
            else
            {
                // Reports Unknown and clears the background flag before returning early, so no
                // append or further callback happens.
                if (this.Node == null)
                {
                    this.ProgressDelegate(100, "No data received.");
                    this.InformationDelegate(null, TreeNodeType.Unknown, DisplayState.Done, null);
                    SnmpUtils.DoBackgroundWork = false;
                    return;
                }
                // A built node without children is not appended, but the done state is still
                // reported below.
                if (this.Node.Nodes.Count != 0)
                {
                    this.AppendTreeNode(false, this.Node);
                }
            }
            this.InformationDelegate(null, SensorTreeViewCreator.GetTreeNodeType(this.Node), DisplayState.Done, null);
            this.ProgressDelegate(100, "Load others walk.");
            // Cleared on both completing paths so other code sees that background work has
            // finished.
            SnmpUtils.DoBackgroundWork = false;
        }

        protected virtual void Dispose(bool pDisposing)
        {
            // The worker is released only on explicit disposal and only if it was ever created.
            if (pDisposing && this.m_BackgroundWorkerTreeCreator != null)
            {
                this.m_BackgroundWorkerTreeCreator.Dispose();
                this.BackgroundWorkerTreeCreator.Dispose();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
