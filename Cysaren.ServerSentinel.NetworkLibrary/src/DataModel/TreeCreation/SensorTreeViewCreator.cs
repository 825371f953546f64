using Cysaren.ServerSentinel.NetworkLibrary.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.DataModel.Snmp;
using Cysaren.DataModel.Actions.Snmp.Controls;
using Cysaren.DataModel.Sensors.Snmp.Controls;
using Cysaren.DataModel.Sensors.Snmp;
using Cysaren.DataModel.TreeCreation;
using log4net;
using System.Globalization;

namespace Cysaren.DataModel.TreeCreation
{
    /// <summary>
    /// Represents a tree creator for snmp sensor configuration.
    /// </summary>
    public static class SensorTreeViewCreator
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(SensorTreeViewCreator));
        private const string cNodeNoCreatePrefix = "NoteCreate";
        private const string cNodePrefix = "NoteDontCreate";
        private static double m_LastTickCount = 0;
        private static string m_IP = null;
        private static long m_LastSensorID = 0;
        private static bool m_Canceled = false;
        private static UserControlTreeView m_TreeView = null;
        private static BackgroundWorkerWalk m_BackgroundWorker = null;

        private static IList<SnmpSensor_SnmpData> m_Response = null;

        private static TreeNode m_Node = null;

        private static UpdateProgressDelegate m_UpdateProgress = null;

        private static int m_Length = 0;

        /// <summary>
        /// Gets or sets the last tick count.
        /// </summary>
        /// <value>The last tick count.</value>
        public static double LastTickCount
        {
            get { return m_LastTickCount; }
            set { m_LastTickCount = value; }
        }


        /// <summary>
        /// Gets or sets the IP.
        /// </summary>
        /// <value>The IP.</value>
        private static string IP
        {
            get
            {
                if (m_IP == null) m_IP = string.Empty;
                return SensorTreeViewCreator.m_IP;
            }
            set
            {
                SensorTreeViewCreator.m_IP = value;
            }
        }
        /// <summary>
        /// Gets or sets the last sensor id.
        /// </summary>
        /// <value>The last sensor id.</value>
        private static long LastSensorId
        {
            get { return m_LastSensorID; }
            set { m_LastSensorID = value; }
        }

        /// <summary>
        /// TreeView for adding trees to.
        /// </summary>
        public static UserControlTreeView TreeView
        {
            get { return m_TreeView; }
            set { m_TreeView = value; }
        }


        /// <summary>
        /// Gets the private path.
        /// </summary>
        /// <value>The private path.</value>
        public static string PrivatePath
        {
            get
            {
                return string.Format(CultureInfo.CurrentCulture, "{0}.{1}", Resources.TreeNodePrefix, Resources.PrivatePath);
            }
        }

        /// <summary>
        /// Gets or sets the BackgroundWorker.
        /// </summary>
        /// <value>The background worker.</value>
        public static BackgroundWorkerWalk BackgroundWorker
        {
            get { return m_BackgroundWorker; }
            set { m_BackgroundWorker = value; }
        }




        /// <summary>
        /// Gets or sets the response.
        /// </summary>
        /// <value>The response.</value>
        public static IList<SnmpSensor_SnmpData> Response
        {
            get { return m_Response; }
            set { m_Response = value; }
        }


        /// <summary>
        /// Gets or sets the node.
        /// </summary>
        /// <value>The node.</value>
        public static TreeNode Node
        {
            get { return m_Node; }
            set { m_Node = value; }
        }

        /// <summary>
        /// Gets or sets the update progress.
        /// </summary>
        /// <value>The update progress.</value>
        public static UpdateProgressDelegate UpdateProgress
        {
            get { return m_UpdateProgress; }
            set { m_UpdateProgress = value; }
        }

        /// <summary>
        /// Gets or sets the length.
        /// </summary>
        /// <value>The length.</value>
        public static int Length
        {
            get { return m_Length; }
            set { m_Length = value; }
        }


        /// <summary>
        /// Adds the image.
        /// </summary>
        /// <param name="pNode">The node.</param>
        /// <param name="pType">Type of the node.</param>
        public static void AddImage(TreeNode pNode, TreeNodeType pType)
        {
            switch (pType)
            {
                case TreeNodeType.Folder:
                    pNode.ImageIndex = 0;
                    pNode.SelectedImageIndex = 0;
                    break;
                case TreeNodeType.Scalar:
                    pNode.ImageIndex = 1;
                    pNode.SelectedImageIndex = 1;
                    break;
                case TreeNodeType.Notifications:
                    pNode.ImageIndex = 3;
                    pNode.SelectedImageIndex = 3;
                    break;
                case TreeNodeType.Objects:
                    pNode.ImageIndex = 4;
                    pNode.SelectedImageIndex = 4;
                    break;
                case TreeNodeType.Selected:
                    pNode.ImageIndex = 2;
                    pNode.SelectedImageIndex = 2;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Gets the type of the tree node.
        /// </summary>
        /// <param name="pNode">The node.</param>
        /// <returns></returns>
        public static TreeNodeType GetTreeNodeType(TreeNode pNode)
        {
            switch (pNode.ImageIndex)
            {
                case 0:
                    return TreeNodeType.Folder;
                case 1:
                    return TreeNodeType.Scalar;
                case 3:
                    return TreeNodeType.Notifications;
                case 4:
                    return TreeNodeType.Objects;
                case 2:
                    return TreeNodeType.Selected;
                default: break;
            }
            return TreeNodeType.Folder;
        }


        /// <summary>
        /// Adds the image.
        /// </summary>
        /// <param name="pNode">The node.</param>
        /// <param name="pType">Type of the node.</param>
        public static void AddImage(ref TreeNode pNode, TreeNodeType pType)
        {
            switch (pType)
            {
                case TreeNodeType.Folder:
                    pNode.ImageIndex = 0;
                    pNode.SelectedImageIndex = 0;
                    break;
                case TreeNodeType.Scalar:
                    pNode.ImageIndex = 1;
                    pNode.SelectedImageIndex = 1;
                    break;
                case TreeNodeType.Notifications:
                    pNode.ImageIndex = 3;
                    pNode.SelectedImageIndex = 3;
                    break;
                case TreeNodeType.Objects:
                    pNode.ImageIndex = 4;
                    pNode.SelectedImageIndex = 4;
                    break;
                case TreeNodeType.Selected:
                    pNode.ImageIndex = 2;
                    pNode.SelectedImageIndex = 2;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Creates the data.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pOid">The p oid.</param>
        /// <param name="pDisplayName">Display name of the p.</param>
        /// <returns></returns>
        private static SensorNodeData<T> CreateData<T>(string pOid, string pDisplayName) where T : SnmpTreeData, new()
        {
            T lTreeData = new T();

            lTreeData.Oid = pOid;
            lTreeData.Name = pDisplayName;

            return new SensorNodeData<T>(lTreeData, TreeNodeType.Folder);
        }

        /// <summary>
        /// Creates the data.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pOid">The p oid.</param>
        /// <param name="pDisplayName">Display name of the p.</param>
        /// <param name="pNodeType">Type of the p node.</param>
        /// <returns></returns>
        private static SensorNodeData<T> CreateData<T>(string pOid, string pDisplayName, TreeNodeType pNodeType) where T : SnmpTreeData, new()
        {
            T lTreeData = new T();

            lTreeData.Oid = pOid;
            lTreeData.Name = pDisplayName;

            return new SensorNodeData<T>(lTreeData, pNodeType);
        }

        /// <summary>
        /// Creates the TreeView node.
        /// </summary>
        /// <param name="pName">Name of the node.</param>
        /// <param name="pTag">The p tag.</param>
        /// <param name="pType">Type of the node.</param>
        /// <param name="pPrefix">The prefix.</param>
        /// <returns></returns>
        private static TreeNode CreateTreeNode(string pName, string pTag, TreeNodeType pType, string pPrefix)
        {
            TreeNode lNode = null;

            lNode = new TreeNode();
            lNode.Name = pPrefix + "_" + pName;
            if (string.IsNullOrEmpty(pPrefix))
            {
                lNode.Name = pName;
            }
            lNode.Text = pTag;

            AddImage(ref lNode, pType);

            return lNode;
        }

        /// <summary>
        /// Creates the TreeView node.
        /// </summary>
        /// <param name="pText">Name of the node.</param>
        /// <param name="pTag">The tag.</param>
        /// <param name="pType">Type of the node.</param>
        /// <param name="pNode">The node.</param>
        /// <param name="pPrefix">The prefix.</param>
        /// <returns></returns>
        private static TreeNode CreateTreeNode(string pText, string pTag, TreeNodeType pType, TreeNode pNode, string pPrefix)
        {
            TreeNode lNode = null;

            lNode = CreateTreeNode(pText, pTag, pType, pPrefix);
            lNode.Nodes.Add(pNode);
            return lNode;
        }


        /// <summary>
        /// Creates the TreeView node.
        /// </summary>
        /// <param name="pName">Name of the node.</param>
        /// <param name="pText">The p text.</param>
        /// <param name="pType">Type of the node.</param>
        /// <param name="pNode">The p node.</param>
        /// <param name="pPrefix">The prefix.</param>
        /// <returns></returns>
        private static TreeNode CreateTreeNode(string pName, string pText, TreeNodeType pType, TreeNode[] pNode, string pPrefix)
        {
            TreeNode lNode = null;

            lNode = CreateTreeNode(pName, pText, pType, pPrefix);
            lNode.Nodes.AddRange(pNode);
            return lNode;
        }

        /// <summary>
        /// Adds the standard root nodes: the MIB-2 subtree and the private subtree, each read from
        /// the agent when it is first selected.
        /// </summary>
        public static void AddStandardNodes()
        {
            TreeView.AppendRoot(CreateTreeNode("1.3.6.1.2.1", "mib-2", TreeNodeType.Folder, Resources.OIDNodePrefix));
            TreeView.AppendRoot(CreateTreeNode("." + Resources.PrivatePath, "private", TreeNodeType.Folder, Resources.OIDNodePrefix));
        }

        /// <summary>
        /// Stops the background thread.
        /// </summary>
        public static void StopBackgroundThread()
        {
            if (BackgroundWorker != null)
            {
                BackgroundWorker.StopBackgroundThread();
            }
        }

        /// <summary>
        /// Walks the delegate.
        /// </summary>
        /// <param name="pResponse">The response.</param>
        public static void WalkDelegate(IList<SnmpSensor_SnmpData> pResponse)
        {
            Response = pResponse;
        }

        /// <summary>
        /// Walks the node delegate.
        /// </summary>
        /// <param name="pNode">The node.</param>
        public static void WalkNodeDelegate(TreeNode pNode)
        {
            Node = pNode;
        }

        /// <summary>
        /// Determines whether [is sensor changed].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is sensor changed]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsSensorChanged()
        {
            if (LastSensorId.Equals(TreeView.SnmpSensor.Id))
            {
                if (IP.Equals(TreeView.SnmpSensor.IP))
                {
                    return false;
                }
                IP = TreeView.SnmpSensor.IP;
                return true;
            }
            LastSensorId = TreeView.SnmpSensor.Id;
            IP = TreeView.SnmpSensor.IP;
            return true;
        }

        /// <summary>
        /// Determines whether [is private node] [the specified p node].
        /// </summary>
        /// <param name="pNode">The p node.</param>
        /// <returns>
        /// 	<c>true</c> if [is private node] [the specified p node]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsPrivateNode(TreeNode pNode)
        {
            if (pNode.Name.Equals(PrivatePath))
                return true;
            return false;
        }

        /// <summary>
        /// Folders the selected.
        /// </summary>
        /// <param name="pNode">The node.</param>
        /// <param name="pProgress">The progress.</param>
        /// <param name="pInformation">The information.</param>
        /// <param name="pTreeView">The tree view.</param>
        public static void FolderSelected(TreeNode pNode, UpdateProgressDelegate pProgress, InformationDelegate pInformation, UserControlTreeView pTreeView)
        {
            TreeView = pTreeView;
            string[] lSplit = pNode.Name.Split('_');
            string lSelectedItem = string.Empty;
            if (lSplit.Length > 1)
            {
                lSelectedItem = lSplit[1];
            }
            else
            {
                lSelectedItem = lSplit[0];
            }
            string lInformation = string.Empty;
            UpdateProgress = pProgress;
            try
            {
                if (pNode.Name.StartsWith(Resources.ConfigNodePrefix, StringComparison.CurrentCulture))
                {
                    int lNodes = pNode.GetNodeCount(false);
                    if (lNodes == 0)
                    {
                        lInformation += string.Format(CultureInfo.CurrentCulture, Resources.NoChildFound);
                    }
                    else if (lNodes == 1)
                    {
                        lInformation += string.Format(CultureInfo.CurrentCulture, Resources.ChildFound);
                    }
                    else
                    {
                        lInformation += string.Format(CultureInfo.CurrentCulture, Resources.ChildsFound, lNodes);
                    }
                }
                else if (pNode.Name.StartsWith(Resources.OIDNodePrefix, StringComparison.CurrentCulture))
                {
                    if (pNode.Nodes.Count == 0)
                    {
                        // no childs
                        TrySNMPWalk(pNode, pProgress, pInformation);
                    }
                    else
                    {
                        lInformation = string.Format(CultureInfo.CurrentCulture, Resources.FoundOID, pNode.GetNodeCount(true));
                    }
                }
                else // no special prefix
                {
                    lInformation = string.Format(CultureInfo.CurrentCulture, Resources.FoundOID, pNode.GetNodeCount(true));
                }
            }
            finally
            {
                pInformation(lSelectedItem, GetTreeNodeType(pNode), DisplayState.Info, lInformation);
            }
        }

        /// <summary>
        /// Releases the cancel.
        /// </summary>
        public static void ReleaseCancel()
        {
            m_Canceled = false;
        }

        /// <summary>
        /// Cancels the walk.
        /// </summary>
        public static void CancelWalk()
        {
            m_Canceled = true;
            if (BackgroundWorker != null)
            {
                BackgroundWorker.BackgroundWorkerDoWalk.CancelAsync();
            }
        }

        /// <summary>
        /// Nodes the selected.
        /// </summary>
        /// <param name="pNode">The node.</param>
        /// <param name="pDelegate">The delegate.</param>
        public static void NodeSelected(TreeNode pNode, InformationDelegate pDelegate, UserControlTreeView pTreeView)
        {
            TreeView = pTreeView;
            string lSelected = string.Empty;
            try
            {
                lSelected = pNode.Name.Split('_')[1];
            }
            catch (System.NullReferenceException)
            {
                lSelected = string.Empty;
            }
            catch (System.IndexOutOfRangeException)
            {
                SnmpTreeData lTag = (SnmpTreeData)pNode.Tag;
                if (lTag != null)
                    lSelected = lTag.Oid;
                else
                    return;
            }
            pDelegate(lSelected, GetTreeNodeType(pNode), DisplayState.Info, Resources.ItemSelected);
        }

        /// <summary>
        /// Trys the SNMP walk.
        /// </summary>
        /// <param name="pNode">The node.</param>
        /// <param name="pProgress">The progress.</param>
        /// <param name="pInformation">The information.</param>
        private static void TrySNMPWalk(TreeNode pNode, UpdateProgressDelegate pProgress, InformationDelegate pInformation)
        {
            try
            {
                m_Canceled = false;
                BackgroundWorker = new BackgroundWorkerWalk();
                BackgroundWorker.CreateNode(pNode, IsPrivateNode(pNode),
                    pProgress, pInformation,
                    Response);
            }
            catch (SnmpException ex)
            {
                logger.ErrorFormat(CultureInfo.CurrentCulture, ex.Message);
            }
        }

        /// <summary>
        /// Determines whether [is BW stopped].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is BW stopped]; otherwise, <c>false</c>.
        /// </returns>
        public static bool BWStopped()
        {
            return m_Canceled;
        }

        /// <summary>
        /// Adds the lower node.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pCreator">The creator.</param>
        /// <param name="pCurrentData">The current data.</param>
        /// <param name="pParentData">The parent data.</param>
        private static void AddLowerNode<T>(ref ITreeCreator<SensorNodeData<T>, TreeNode> pCreator,
            SensorNodeData<T> pCurrentData, ref SensorNodeData<T> pParentData) where T : SnmpTreeData, new()
        {
            pCreator.AddChildNode(pCurrentData);
            pParentData = pCurrentData;
        }

        /// <summary>
        /// Starts to create tree.
        /// </summary>
        /// <param name="pList">The list.</param>
        /// <returns></returns>
        public static TreeNode StartToCreateTree(IList<SnmpTreeData> pList)
        {
            try
            {
                SnmpTreeFormCreatorSensor lCreator = new SnmpTreeFormCreatorSensor();
                CreateTree<SnmpTreeData>(pList, lCreator);
                return lCreator.RootNode;
            }
            finally
            {
                TreeView.InvokeToDefaultCursor();
                SnmpUtils.DoBackgroundWork = false;
            }
        }

        /// <summary>
        /// Creates the tree.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pList">The list.</param>
        /// <param name="pCreator">The TreeView creator.</param>
        public static void CreateTree<T>(IList<T> pList, ITreeCreator<SensorNodeData<T>, TreeNode> pCreator) where T : SnmpTreeData, new()
        {
            pCreator.SelectRoot();
            string lOID = string.Empty;
            T lTreeData = default(T);
            bool lIsFirstNode = true;
            SensorNodeData<T> lParentData = new SensorNodeData<T>();
            SensorNodeData<T> lData = new SensorNodeData<T>();

            if (pList == null) return;
            if (pList.Count == 0) return;

            for (int lLoop = 0; lLoop < pList.Count; lLoop++)
            {
                if (BWStopped() == true) return;

                SnmpTreeData lTree = pList[lLoop];
                lOID = lTree.Oid;
                lTreeData = new T();
                lTreeData.Name = lTree.Name;
                lTreeData.Description = lTree.Description;
                lTreeData.Oid = lOID.Substring(0, lOID.Length);
                lData = new SensorNodeData<T>(lTreeData, TreeNodeType.Folder);
                if (lIsFirstNode == true)
                {
                    lIsFirstNode = false;
                    lTreeData = new T();
                    lTreeData.Oid = TreeUtils.GetParentOid(lOID);
                    lParentData = new SensorNodeData<T>(lTreeData, TreeNodeType.Folder);
                }
                pCreator.InitTree(lData, lParentData);

                if (System.Environment.TickCount - LastTickCount > Cysaren.ServerSentinel.NetworkLibrary.Sensors.SnmpSensorConst.cDefaultReportInterval)
                {
                    UpdateProgress(TreeUtils.CalculatePercent(lLoop, pList.Count), Resources.CreateTree);
                    LastTickCount = System.Environment.TickCount;
                }
                switch (pCreator.KindOfNewNode(lData, lParentData))
                {
                    case NodeType.Sibling:
                        pCreator.AddSiblingNode(lData);
                        break;
                    case NodeType.High:
                        {
                            AddLowerNode<T>(ref pCreator, lData, ref lParentData);
                            lTreeData = new T();
                            lTreeData.Oid = TreeUtils.GetParentOid(lData.Oid);
                            lParentData = new SensorNodeData<T>(lTreeData, TreeNodeType.Folder);
                        }
                        break;
                    case NodeType.Low:
                        {
                            lTreeData = new T();
                            lTreeData.Oid = lData.Oid.Substring(0, lData.Oid.Length - 2);
                            lParentData = new SensorNodeData<T>(lTreeData, TreeNodeType.Folder);
                            AddLowerNode<T>(ref pCreator, lData, ref lParentData);
                        }
                        break;
                    default: break;
                }
                pCreator.AddParentNode(lParentData);
                pCreator.IsParentChanged();
                if (pList.Count != (lLoop + 1))
                {
                    lTreeData = new T();
                    lTreeData.Oid = TreeUtils.GetParentOid(lOID);
                    lParentData = new SensorNodeData<T>(lTreeData, TreeNodeType.Folder);
                }
            }
            pCreator.SelectRoot();
        }
    }
}
