using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using log4net;

using Cysaren.Utils;
using Cysaren.ServerSentinel.NetworkLibrary.Sensors;
using Cysaren.ServerSentinel.NetworkLibrary.Properties;
using Cysaren.DataModel.Snmp;
using Cysaren.DataModel.TreeCreation;

namespace Cysaren.DataModel.Sensors.Snmp.Controls
{
    /// <summary>
    /// User control for panel with tree.
    /// </summary>
    public class UserControlTreeView : UserControl
    {
        #region fields

        /// <summary>
        /// reference to form where treeview is placed
        /// </summary>
        private Form m_Container;

        /// <summary>
        ///  node, which childrens are collapsed
        /// </summary>
        TreeNode m_ColllapseNode = null;

        /// <summary>
        ///  node for private search
        /// </summary>
        TreeNode m_PrivateRootNode = null;

        /// <summary>
        ///  view with parameters no.3 of Managed Object
        /// </summary>
        private OidView m_OidView;

        /// <summary>
        ///  image list used in tree, modified from resources
        /// </summary>
        private ImageList m_ImageList;

        /// <summary>
        /// logger object
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(UserControlTreeView));
        #endregion

        #region properties

        /// <summary>
        /// reference to form where treeview is placed
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private Form ContainerControl
        {
            get
            {
                return m_Container;
            }
            set
            {
                m_Container = value;
            }
        }

        /// <summary>
        /// reference to third step view from wizard.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OidView OidView
        {
            get
            {
                return m_OidView;
            }
            set
            {
                m_OidView = value;
            }
        }

  
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SnmpRequestSensor SnmpSensor
        {
            get
            {
                return OidView.SnmpSensor;
            }
        }
        
        /// <summary>
        /// this property work lazy loading - for build time loading will
        /// be happened by pictures
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private ImageList ImageList
        {
            get
            {
                if (m_ImageList == null)
                {
                    m_ImageList = new ImageList();
                    m_ImageList.Images.Add(Resources.FolderKey, (Image)Resources.Folder);
                    m_ImageList.Images.Add(Resources.LeftKey, (Image)Resources.Left);

                    m_ImageList.Images.Add(Resources.SelectedKey, (Image)Resources.Selected);
                    m_ImageList.Images.Add(Resources.NotifyKey, (Image)Resources.Notify);

                    m_ImageList.Images.Add(Resources.ObjectKey, (Image)Resources.Object);
                }

                return m_ImageList;
            }
            set
            {
                m_ImageList = value;
            }
        }
        #endregion

        /// <summary>
        /// Sets images from user input
        /// </summary>
        public void SetImage()
        {
            treeViewOid.ImageList = ImageList;
        }


        /// <summary>
        /// handle tree behaviours between scenarites adding and editing
        /// </summary>
        /// <param name="pMain">active control</param>
        public void LoadMainView(OidView pMain)
        {            
            OidView = pMain;
                                    
            SetPictureVisibility(DisplayState.None);
        }

       /// <summary>
       /// Constructor
       /// </summary>
        public UserControlTreeView()
        {
            // This call is required by the designer.
            InitializeComponent();
                        
            SensorTreeViewCreator.TreeView = this;
        }

        /// <summary>
        /// if user switches to wizard - application try clean up treeview and
        /// creates base nodes
        /// </summary>
        public void RecreateTreeView()
        {
            treeViewOid.Nodes.Clear();

            SensorTreeViewCreator.AddStandardNodes();

            m_PrivateRootNode = null;
        }

        /// <summary>
        /// Initialize tree - voluntime clean up tree depending on current state
        /// when pClear is called, tree structure will be initialized, etc.
        /// </summary>
        public void InitTree()
        {
            InitTree(false);
        }

        /// <summary>
        /// deselect node and all its subnodes
        /// </summary>
        /// <param name="pNode">node</param>
        private void DeSelectAllNodes(TreeNode pNode)
        {
            if (pNode.ImageIndex == ImageList.Images.IndexOfKey(Resources.SelectedKey))
            {
                pNode.ImageIndex = ImageList.Images.IndexOfKey(Resources.LeftKey);
                SensorTreeViewCreator.AddImage(ref pNode, TreeNodeType.Scalar);
            }

            foreach (TreeNode itemSub in pNode.Nodes)
            {
                DeSelectAllNodes(itemSub);
            }
        }

        /// <summary>
        /// clean up tree, etc.
        /// </summary>
        /// <param name="pClear"></param>
        /// <example>
        /// <code>
        /// InitTree(true);
        /// 
        /// InitTree(false);
        /// </code>
        /// </example>
        public void InitTree(bool pClear)
        {
            if (pClear)
            {
                RecreateTreeView();
                SensorTreeViewCreator.StopBackgroundThread();
            }
            else
            {
                if (!SensorTreeViewCreator.IsSensorChanged())
                {
                    foreach (TreeNode item in treeViewOid.Nodes)
                    {
                        DeSelectAllNodes(item);
                    }

                    if (SnmpSensor != null)
                    {
                        TreeNode[] find = null;
                        foreach (SnmpSensor_SnmpData itemOid in SnmpSensor.OidList)
                        {
                            string name = MIBAccess.GetNameByOid(itemOid.Oid);

                            if (!string.IsNullOrEmpty(name))
                            {
                                find = treeViewOid.Nodes.Find(name, true);
                                if (find != null)
                                {
                                    // name found
                                    if (find.Length > 0)
                                    {
                                        // expand parent nodes
                                        ForceExpand(find[0]);

                                        // highlight items in tree view
                                        SensorTreeViewCreator.AddImage(ref find[0], TreeNodeType.Selected);

                                        continue;
                                    }
                                }
                            }

                            // proceed OID path, not name
                            find = treeViewOid.Nodes.Find(itemOid.Oid, true);
                            if (find != null)
                            {
                                if (find.Length > 0)
                                {
                                    SensorTreeViewCreator.AddImage(ref find[0], TreeNodeType.Selected);
                                }
                            }
                        }
                    }
                }
            }

            if (SelectedNode != null)
            {
                if (SelectedNode.ImageIndex == ImageList.Images.IndexOfKey(Resources.SelectedKey))
                {
                    OidView.SelectButtonText = Resources.Deselect;
                    return;
                }

                if (SelectedNode.ImageIndex == ImageList.Images.IndexOfKey(Resources.LeftKey))
                {
                    OidView.SelectButtonText = Resources.Select;
                }
            }
        }

        /// <summary>
        /// Finds node for private OID path.
        /// </summary>
        public TreeNode FindPrivateNode()
        {
            TreeNode result = new TreeNode();

            TreeNode[] found = treeViewOid.Nodes.Find(SensorTreeViewCreator.PrivatePath, true);
            result = found.Length > 0 ? found[0] : null;

            if (result == null)
            {
                throw new SnmpTreeCreationException(Resources.CouldntCreateTree);
            }

            return result;
        }

        #region cursor handling

        private void ToWaitCursor()
        {
            this.Cursor = Cursors.WaitCursor;
        }

        private void ToDefaultCursor()
        {
            this.Cursor = Cursors.Default;
        }

        public void InvokeToDefaultCursor()
        {
            this.Invoke(new MethodInvoker(this.ToDefaultCursor));
        }

        public void InvokeToWaitCursor()
        {
            this.Invoke(new MethodInvoker(this.ToWaitCursor));
        }
        #endregion

        /// <summary>
        /// expand complete List
        /// </summary>
        public void ExpandAll()
        {
            treeViewOid.ExpandAll();
        }

        /// <summary>
        /// expand all parent nodes
        /// </summary>
        /// <param name="pNode">end node</param>
        public static void ForceExpand(TreeNode pNode)
        {
            TreeNode node = pNode;
            Stack<TreeNode> nodeList = new Stack<TreeNode>();

            while (node.Parent != null)
            {
                if (node.Parent.IsExpanded)
                {
                    break;
                }

                node = node.Parent;
                nodeList.Push(node);
            }

            while (nodeList.Count > 0)
            {
                node = nodeList.Pop();
                node.Expand();
            }

            // expand lastly to parent
            if (pNode.Parent != null)
            {
                pNode.Parent.Expand();
            }
        }


        /// <summary>
        /// Add node to root.
        /// </summary>
        /// <param name="pNode">node to add</param>
        public void AppendRoot(TreeNode pNode)
        {
            treeViewOid.Nodes.Add(pNode);
        }


        /// <summary>
        /// append private folder node
        /// </summary>
        /// <param name="pNode">node</param>
        public void InvokeAppendPrivateWalk(TreeNode pNode)
        {
            m_PrivateRootNode = pNode;

            this.Invoke(new MethodInvoker(this.AppendPrivateWalk));
        }

        /// <summary>
        /// append private folder node
        /// </summary>
        public void AppendPrivateWalk()
        {
            if (m_PrivateRootNode != null)
            {
                // progress bar is not needed
                this.OidView.SetVisibilityPictureBox(DisplayState.Done);
                
                return;
            }            
        }

        /// <summary>
        /// Append OID to root node
        /// </summary>
        /// <param name="pResponse">response items</param>
        /// <param name="pNode">OID subnode</param>
        /// <param name="pRoot">root node</param>
        public void AppendTreeNode(IList<SnmpSensor_SnmpData> pResponse, TreeNode pNode, TreeNode pRoot)
        {
            if (pResponse.Count > 0)
            {
                if (pNode.Nodes.Count == 0)
                {
                    TreeNode result = SensorTreeViewCreator.StartToCreateTree(TreeUtils.ConvertList(pResponse));

                    pRoot.Nodes.Clear();
                    
                    foreach (TreeNode item in result.Nodes)
                    {
                        pRoot.Nodes.Add(item);
                    }
                }
                else
                {
                    foreach (TreeNode item in pNode.Nodes)
                    {
                        pRoot.Nodes.Add(item);
                    }
                }
            }

            ChechIfSelected(pRoot);
        }

        /// <summary>
        /// highlight seleted nodes
        /// </summary>
        private void ChechIfSelected(TreeNode pNode)
        {
            string searchStringPath = string.Empty;

            // WalkSearch
            if (pNode.Name.Split('_').Length > 1)
            {
                // clean up result
                searchStringPath = pNode.Name.Split('_')[1];
            }

            foreach (SnmpSensor_SnmpData item in SnmpSensor.OidList)
            {
                if (!item.Oid.StartsWith(searchStringPath, StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }
                
                TreeNode[] find = pNode.Nodes.Find(item.Oid, true);
                if (find == null)
                {
                    continue;
                }

                if (find.Length == 0)
                {
                    // WalkSearch comp.
                    if (!item.Oid.EndsWith(".0", StringComparison.CurrentCultureIgnoreCase))
                    {
                        continue;
                    }

                    // clean up result
                    find = pNode.Nodes.Find(MIBAccess.GetNameByOid(item.Oid), true);

                    if (find == null)
                    {
                        break;
                    }
                    //  End of WalkSearch comp.

                    if (find.Length == 0)
                    {
                        break;
                    }
                }

                SelectItem(find[0], false);
            }
        }

        /// <summary>
        /// Append OID to root node
        /// </summary>
        /// <param name="pNode">OID subnode</param>
        /// <param name="pRoot">root node</param>
        public void AppendTreeNode(TreeNode pNode, TreeNode pRoot)
        {
            pRoot.Nodes.Clear();

            if (IsParent(pNode, pRoot))
            {
                foreach (TreeNode item in pNode.Nodes)
                {
                    pRoot.Nodes.Add(item);
                }                
            }
            else
            {
                // create parent for subnode
                TreeNode subroot = CreateParent(pNode);
                if (subroot == pNode)
                {
                    return;
                }

                // and append again
                AppendTreeNode(subroot, pRoot);
            }
        }

        /// <summary>
        /// Get information about OID tree creation. 
        /// </summary>
        /// <param name="pProgress">progress</param>
        /// <param name="pState">oid processing informatiom</param>
        private void DisplayResult(int pProgress, string pState)
        {
            if (SensorTreeViewCreator.BackgroundWorker.IsBackgroundWorkerWalkBusy())
            {
                this.OidView.SetMessage(string.Format(CultureInfo.CurrentCulture, Resources.ProgressState, pProgress, pState), DisplayState.Progress);
                return;
            }

            this.OidView.SetMessage(string.Format(CultureInfo.CurrentCulture, Resources.ProgressStateTree, pProgress, pState), DisplayState.Progress);
        }

        /// <summary>
        /// Get information about OID tree creation. 
        /// </summary>
        /// <param name="pValue">present state</param>
        public void SetPictureVisibility(DisplayState pValue)
        {
            this.OidView.SetVisibilityPictureBox(pValue);
        }

        /// <summary>
        /// Get information about OID tree creation. 
        /// </summary>
        /// <param name="pProgress">progress</param>
        /// <param name="pState">oid processing informatiom</param>
        public void UpdateProgress(int pProgress, string pState)
        {
            if (this.IsHandleCreated)
            {
                this.BeginInvoke(new UpdateProgressDelegate(DisplayResult), pProgress, pState);
            }
        }

        /// <summary>
        /// set information about progress state
        /// </summary>
        /// <param name="pPath">OID identifier</param>
        /// <param name="pNodeType">node type - folder or node</param>
        /// <param name="pState">picture display state</param>
        /// <param name="pMessage">informative message</param>
        private void SetInformation(string pPath, TreeNodeType pNodeType, DisplayState pState, string pMessage)
        {
            if (!string.IsNullOrEmpty(pPath))
            {
                this.OidView.FillInfo(pPath, pNodeType);                

            }

            // update visibility for progress bar
            this.OidView.SetVisibilityPictureBox(pState);

            if (!string.IsNullOrEmpty(pMessage))
            {
                this.OidView.SetInfoMessage(string.Format(CultureInfo.CurrentCulture, pMessage));
            }
        }

        /// <summary>
        /// get information about state of node
        /// </summary>
        /// <param name="pNode">OID subnode</param>
        /// <param name="pRoot">OID node</param>
        /// <returns>true = root has item; false = root doesn't have item</returns>
        /// <example>
        /// <code>
        /// if (!this.IsParent(pNode, pRoot))           
        /// </code>
        /// </example>
        private static bool IsParent(TreeNode pNode, TreeNode pRoot)
        {
            SnmpTreeData snmpData = (SnmpTreeData)pNode.Tag;
            if (snmpData == null)
            {
                return false;
            }

            if (pRoot.Name.Contains(snmpData.Oid))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// create parent node
        /// </summary>
        /// <param name="pChild">create parent node</param>
        /// <returns></returns>
        private static TreeNode CreateParent(TreeNode pChild)
        {
            SnmpTreeData snmpData = (SnmpTreeData)pChild.Tag;
            if (snmpData == null || snmpData.Oid.LastIndexOf('.') < 0)
            {
                return pChild;
            }

            // joint path - create parent node on a copy: the child keeps its own OID
            snmpData = new SnmpTreeData(snmpData.Oid.Substring(0, snmpData.Oid.LastIndexOf('.')), snmpData.DataType, snmpData.Name, snmpData.Description, snmpData.Value, snmpData.Access);

            TreeNode result = new TreeNode();
            result.Tag = snmpData;
            result.Text = snmpData.Oid;

            result.Nodes.Add(pChild);

            return result;
        }

        /// <summary>
        /// create list of items
        /// </summary>
        /// <param name="pList">source list</param>
        /// <param name="pResult">result list</param>
        /// <param name="pSearchParameter">search string</param>
        /// <returns>final list</returns>
        private static IList<SnmpSensor_SnmpData> GetItemInList(IList<SnmpSensor_SnmpData> pList, ref IList<SnmpSensor_SnmpData> pResult, string pSearchParameter)
        {
            foreach (SnmpSensor_SnmpData item in new List<SnmpSensor_SnmpData>(pList))
            {
                if (item.ObjectIdentifier.StartsWith(pSearchParameter, StringComparison.CurrentCulture))
                {
                    // remove found sysName and sysDescr to independent list
                    pList.Remove(item);
                    pResult.Add(item);
                }
            }

            return pResult;
        }

        /// <summary>
        /// find out if item is in list oidList
        /// </summary>
        /// <param name="pOid">oid</param>
        /// <returns>true = item is in list; false = item isn't in list</returns>        
        /// <example>
        /// <code>ContainsOidList("1.3.9.9.9.9.9")</code>
        /// </example>
        private bool ContainsOidList(string pOid)
        {
            foreach (SnmpSensor_SnmpData item in SnmpSensor.OidList)
            {
                if (item.ObjectIdentifier.Equals(pOid))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// update info about selected OID
        /// </summary>
        public void UpdateSelectedOid()
        {
            foreach (SnmpSensor_SnmpData itemOid in SnmpSensor.OidList)
            {
                TreeNode[] found = treeViewOid.Nodes.Find(itemOid.ObjectIdentifier, true);
                if (found.Length == 0)
                {
                    continue;
                }

                TreeNode find = found[0];

                if (find.ImageIndex == 1)
                {
                    SensorTreeViewCreator.AddImage(ref find, TreeNodeType.Selected);
                }
            }
        }

        /// <summary>
        /// get information about activity
        /// </summary>
        /// <param name="pSender">sender</param>
        /// <param name="pArgs">event arguments</param>
        private void OnTreeViewOidAfterSelect(object pSender, TreeViewEventArgs pArgs)
        {
            // no object selected
            OidView.SelectButtonEnabled = false;

            // nic nedelej - nastala uz akce na serveru
            if (SnmpUtils.DoBackgroundWork)
            {                
                return;
            }

            if ((pArgs.Node.ImageIndex == ImageList.Images.IndexOfKey(Resources.SelectedKey)) ||
                (pArgs.Node.ImageIndex == ImageList.Images.IndexOfKey(Resources.LeftKey)) ||
                SnmpUtils.IsNumber(pArgs.Node.Name))
            {
                if (pArgs.Node.ImageIndex != ImageList.Images.IndexOfKey(Resources.FolderKey))
                {
                    OidView.SelectButtonEnabled = true;
                }

                if (pArgs.Node.ImageIndex == ImageList.Images.IndexOfKey(Resources.SelectedKey))
                {
                    OidView.SelectButtonText = Resources.Deselect;
                }
                else
                {
                    if (pArgs.Node.ImageIndex == ImageList.Images.IndexOfKey(Resources.LeftKey))
                    {
                        OidView.SelectButtonText = Resources.Select;
                    }
                }

                SensorTreeViewCreator.NodeSelected(pArgs.Node, new InformationDelegate(SetInformation), this);
                return;
            }

            // folder selected
            if (pArgs.Node.ImageIndex == ImageList.Images.IndexOfKey(Resources.FolderKey))
            {
                if (SensorTreeViewCreator.BWStopped())
                {
                    // bad manual handle!!
                    this.Cursor = Cursors.Default;
                    SensorTreeViewCreator.ReleaseCancel();
                    return;
                }

                SensorTreeViewCreator.FolderSelected(pArgs.Node, new UpdateProgressDelegate(UpdateProgress), new InformationDelegate(SetInformation), this);
            }
        }

        /// <summary>
        /// get information about activity
        /// </summary>
        /// <param name="pSender">sender</param>
        /// <param name="pArgs">event arguments</param>
        private void OnTreeViewOidAfterExpand(object pSender, TreeViewEventArgs pArgs)
        {
            TreeNode node = pArgs.Node;

            if (node.Nodes.Count == 0)
            {
                return;
            }
        }

        /// <summary>
        /// get information about activity
        /// </summary>
        /// <param name="pSender">sender</param>
        /// <param name="pArgs">event arguments</param>
        private void OnTreeViewOidBeforeExpand(object pSender, TreeViewCancelEventArgs pArgs)
        {
            TreeNode node = pArgs.Node;

            if (node == null)
            {
                return;
            }

            foreach (TreeNode item in node.Nodes)
            {
                if (ContainsOidList(item.Text))
                {
                    SensorTreeViewCreator.AddImage(item, TreeNodeType.Selected);
                }
            }
        }

        /// <summary>
        /// I want to use mouse down event for showing context menu
        /// </summary>
        /// <param name="pSender">sender</param>
        /// <param name="pArgs">event arguments</param>
        /// <remarks>
        /// link url - http://stackoverflow.com/questions/1376615/how-to-show-context-menu-the-same-way-as-left-click-with-c-sharp
        /// </remarks>
        private void OnTreeViewOidMouseDown(object pSender, MouseEventArgs pArgs)
        {
            // Get the node at clicked location
            TreeNode node = this.treeViewOid.GetNodeAt(pArgs.X, pArgs.Y);

            if (node == null)
            {
                return;
            }

            treeViewOid.SelectedNode = node;

            if (node.ImageIndex == ImageList.Images.IndexOfKey(Resources.LeftKey))
            {
                contextMenu.Items[0].Enabled = true;
                contextMenu.Items[1].Enabled = false;
            }
            else
            {
                if (node.ImageIndex == ImageList.Images.IndexOfKey(Resources.SelectedKey))
                {
                    contextMenu.Items[0].Enabled = false;
                    contextMenu.Items[1].Enabled = true;
                }
                else
                {
                    contextMenu.Items[0].Enabled = false;
                    contextMenu.Items[1].Enabled = false;

                    contextMenu.Items[2].Enabled = true;
                    contextMenu.Items[3].Enabled = true;

                    return;
                }
            }

            contextMenu.Items[2].Enabled = false;
            contextMenu.Items[3].Enabled = false;
        }

        /// <summary>
        /// Select context menu handler for contextMenu
        /// </summary>
        /// <param name="pSender">sender</param>
        /// <param name="pArgs">event arguments</param>
        private void OnToolStripMenuItemSelectClick(object pSender, EventArgs pArgs)
        {
            TreeNode node = treeViewOid.SelectedNode;

            if (node == null)
            {
                return;
            }

            SelectItem(node);
        }        

        /// <summary>
        /// Expand see all context menu handler for contextMenu
        /// </summary>
        /// <param name="pSender">sender</param>
        /// <param name="pArgs">event arguments</param>
        private void OnToolStripMenuItemExpandClick(object pSender, EventArgs pArgs)
        {
            TreeNode node = treeViewOid.SelectedNode;

            if (node == null)
            {
                return;
            }

            if (node.Nodes == null)
            {
                return;
            }

            if (node.Nodes.Count == 0)
            {
                return;
            }

            node.ExpandAll();
        }

        /// <summary>
        /// Collapse context menu handler for contextMenu
        /// </summary>
        /// <param name="pSender">sender</param>
        /// <param name="pArgs">event arguments</param>
        private void OnToolStripMenuItemCollapseClick(object pSender, EventArgs pArgs)
        {
            TreeNode node = treeViewOid.SelectedNode;

            if (node == null)
            {
                return;
            }

            m_ColllapseNode = node;
            CollapseAllChildren(node);
        }

        /// <summary>
        /// Deselect context menu handler for contextMenu
        /// </summary>
        /// <param name="pSender">sender</param>
        /// <param name="pArgs">event arguments</param>
        private void OnToolStripMenuItemDeselectClick(object pSender, EventArgs pArgs)
        {
            TreeNode node = treeViewOid.SelectedNode;

            if (node == null)
            {
                return;
            }

            DeselectItem(node);
        }
               
        /// <summary>
        /// recursive method. It finds last item in path
        /// </summary>
        /// <param name="pRoot">root</param>
        private void CollapseAllChildren(TreeNode pRoot)
        {
            if (pRoot == null)
            {
                return;
            }

            if (pRoot.Nodes.Count == 0)
            {
                if (pRoot.Parent != null)
                {
                    pRoot.Parent.Collapse();
                }
                return;
            }

            foreach (TreeNode item in pRoot.Nodes)
            {
                CollapseAllChildren(item);
            }
        }
        #region selection permission

       /// <summary>
        /// return selected node
        /// </summary>
        public TreeNode SelectedNode
        {
            get
            {
                return treeViewOid.SelectedNode;
            }
        }

        /// <summary>
        /// Buttons processing.
        /// </summary>
        /// <param name="pNode">tree node</param>
        public void DeselectItem(TreeNode pNode)
        {
            try
            {
                SnmpTreeData snmpData = (SnmpTreeData)pNode.Tag;

                if (pNode.ImageIndex == ImageList.Images.IndexOfKey(Resources.SelectedKey))
                {
                    SnmpSensor.RemoveItemFromOidList(snmpData.Oid, snmpData.Name);

                    SensorTreeViewCreator.AddImage(ref pNode, TreeNodeType.Scalar);
                }

                OidView.SelectButtonText = Resources.Select;
            }
            catch (NullReferenceException nRef)
            {
                // if previously bound node doesn't exist -> what happen if NULL 
                logger.ErrorFormat("Deselecting of tree node failed: {0}", nRef.Message);
            }
            catch (SnmpException snmpE)
            {
                // SnmpSensor was null, SnmpSensor.RemoveItemFromOidList
                logger.ErrorFormat("Removing of OID from sensor failed: {0}", snmpE.Message);
            }
        }

        /// <summary>
        /// Buttons processing.
        /// </summary>
        /// <param name="pNode">tree node</param>
        public void SelectItem(TreeNode pNode)
        {
            SelectItem(pNode, true);
        }

        /// <summary>
        /// Buttons processing.
        /// </summary>
        /// <param name="pNode">tree node</param>
        /// <param name="pAddToList">if we should add item to list</param>
        public void SelectItem(TreeNode pNode, bool pAddToList)
        {
            try
            {
                if (pNode.ImageIndex == 1)
                {
                    // for every application runnning -> clear of list would be not nice
                    if (pAddToList)
                    {
                        SnmpTreeData snmpData = (SnmpTreeData)pNode.Tag;

                        SnmpSensor_SnmpData item = new SnmpSensor_SnmpData(snmpData.Oid, snmpData.Value, snmpData.DataType, MIBAccess.GetDescriptionByOid(pNode.Text), MIBAccess.GetNameByOid(pNode.Text), MIBAccess.GetAccessByOid(pNode.Text));

                        SnmpSensor.AddItemToOidList(item);
                    }

                    SensorTreeViewCreator.AddImage(ref pNode, TreeNodeType.Selected);

                    OidView.SelectButtonText = Resources.Deselect;
                }
            }
            catch (NullReferenceException nRef)
            {
                logger.ErrorFormat("Selecting of tree node failed: {0}", nRef.Message);
            }
            catch (SnmpException snmpE)
            {
                logger.ErrorFormat("Adding of OID to sensor failed: {0}", snmpE.Message);
            }
        }
        #endregion

        /// <summary>
        /// move to initial state
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void treeViewOid_KeyUp(object sender, KeyEventArgs e)
        {
            // refresh tree
            if ((e.Control == true) && (e.KeyCode == Keys.D))
            {
                InitTree();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTreeView));
            this.components = new System.ComponentModel.Container();
            this.treeViewOid = new System.Windows.Forms.TreeView();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDeselect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExpand = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCollapse = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeViewOid
            // 
            this.treeViewOid.ContextMenuStrip = this.contextMenu;
            resources.ApplyResources(this.treeViewOid, "treeViewOid");
            this.treeViewOid.Name = "treeViewOid";
            this.treeViewOid.ShowLines = false;
            this.treeViewOid.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnTreeViewOidBeforeExpand);
            this.treeViewOid.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeViewOidAfterExpand);
            this.treeViewOid.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeViewOidAfterSelect);
            this.treeViewOid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeViewOid_KeyUp);
            this.treeViewOid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTreeViewOidMouseDown);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.toolStripMenuItemSelect,
                                                      this.toolStripMenuItemDeselect,
                                                      this.toolStripMenuItemExpand,
                                                      this.toolStripMenuItemCollapse});
            this.contextMenu.Name = "contextMenu";
            resources.ApplyResources(this.contextMenu, "contextMenu");
            // 
            // toolStripMenuItemSelect
            // 
            this.toolStripMenuItemSelect.Name = "toolStripMenuItemSelect";
            resources.ApplyResources(this.toolStripMenuItemSelect, "toolStripMenuItemSelect");
            this.toolStripMenuItemSelect.Click += new System.EventHandler(this.OnToolStripMenuItemSelectClick);
            // 
            // toolStripMenuItemDeselect
            // 
            this.toolStripMenuItemDeselect.Name = "toolStripMenuItemDeselect";
            resources.ApplyResources(this.toolStripMenuItemDeselect, "toolStripMenuItemDeselect");
            this.toolStripMenuItemDeselect.Click += new System.EventHandler(this.OnToolStripMenuItemDeselectClick);
            // 
            // toolStripMenuItemExpand
            // 
            this.toolStripMenuItemExpand.Name = "toolStripMenuItemExpand";
            resources.ApplyResources(this.toolStripMenuItemExpand, "toolStripMenuItemExpand");
            this.toolStripMenuItemExpand.Click += new System.EventHandler(this.OnToolStripMenuItemExpandClick);
            // 
            // toolStripMenuItemCollapse
            // 
            this.toolStripMenuItemCollapse.Name = "toolStripMenuItemCollapse";
            resources.ApplyResources(this.toolStripMenuItemCollapse, "toolStripMenuItemCollapse");
            this.toolStripMenuItemCollapse.Click += new System.EventHandler(this.OnToolStripMenuItemCollapseClick);
            // 
            // UserControlTreeView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeViewOid);
            this.Name = "UserControlTreeView";
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView treeViewOid;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSelect;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDeselect;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExpand;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCollapse;
    }
}
