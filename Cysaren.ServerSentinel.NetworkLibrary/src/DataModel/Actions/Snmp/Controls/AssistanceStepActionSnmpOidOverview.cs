/*
 * The OID-overview step of the SNMP action assistant, written from its callers (ActionSnmp,
 * AssistanceFormActionSnmp, ActionTreeViewCreator): when first shown it walks the agent in the
 * background and shows the answer as a tree; checking an OID adds it to the action's list,
 * unchecking removes it. The walk and the tree building call back from worker threads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonTools;
using Cysaren.DataModel.Snmp;
using Cysaren.DataModel.TreeCreation;
using Cysaren.ServerSentinel.NetworkLibrary.Actions;
using Cysaren.ServerSentinel.NetworkLibrary.Properties;

namespace Cysaren.DataModel.Actions.Snmp.Controls
{
    public class AssistanceStepActionSnmpOidOverview : AssistanceStepContainer
    {
        /// <summary>
        /// Stays checked across shows, so the agent is walked only once.
        /// </summary>
        private TreeView treeViewOid;
        private Label labelMessage;
        private PictureBox pictureBoxMessage;
        private ImageList imageListNodes;
        private bool m_WalkStarted;
        /// <summary>
        /// True while the tree's check states are set from code, so OnTreeViewOidAfterCheck leaves
        /// the action's list alone.
        /// </summary>
        private bool m_Updating;

        public AssistanceStepActionSnmpOidOverview()
        {
            InitializeComponent();
        }

        public AssistanceStepActionSnmpOidOverview(AssistanceFormActionSnmp pForm)
            : this()
        {
            AssistanceParent = pForm;
        }

        public override string SubTitle
        {
            get { return Resources.ActionSecondStep; }
        }

        public AssistanceFormActionSnmp AssistanceForm
        {
            // The `as` cast binds before `??`. The containing form is used only when no parent is
            // set and that form is an AssistanceFormActionSnmp.
            get { return AssistanceParent ?? FindForm() as AssistanceFormActionSnmp; }
        }

        public ActionSnmp ActionSnmp
        {
            get { return AssistanceForm == null ? null : AssistanceForm.ActionSnmp; }
        }

        /// <summary>Checking a node changes the action's list only while this is false.</summary>
        public bool SuppressClickEvent { get; set; }

        private void InitializeComponent()
        {
            imageListNodes = new ImageList();
            foreach (System.Drawing.Image lImage in new System.Drawing.Image[] { Resources.Folder, Resources.Object, Resources.Request, Resources.Notify, Resources.Selected })
                imageListNodes.Images.Add(lImage ?? new System.Drawing.Bitmap(16, 16));
            treeViewOid = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true, HideSelection = false, ImageList = imageListNodes, Name = "treeViewOid" };
            treeViewOid.AfterCheck += OnTreeViewOidAfterCheck;
            pictureBoxMessage = new PictureBox { Dock = DockStyle.Left, Width = 24, SizeMode = PictureBoxSizeMode.CenterImage, Name = "pictureBoxMessage" };
            labelMessage = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft, Name = "labelMessage" };
            Panel lPanelMessage = new Panel { Dock = DockStyle.Bottom, Height = 26 };
            lPanelMessage.Controls.Add(labelMessage);
            lPanelMessage.Controls.Add(pictureBoxMessage);
            Controls.Add(treeViewOid);
            Controls.Add(lPanelMessage);
            Name = "AssistanceStepActionSnmpOidOverview";
        }

        protected override void OnLoad(EventArgs pArgs)
        {
            base.OnLoad(pArgs);
            // OnLoad and OnVisibleChanged both try to start the walk; StartWalk lets it run only
            // once.
            StartWalk();
        }

        protected override void OnVisibleChanged(EventArgs pArgs)
        {
            base.OnVisibleChanged(pArgs);
            StartWalk();
        }

        /// <summary>Walks the agent the first time the step is shown.</summary>
        private void StartWalk()
        {
            // Waits until the step is visible and an action is reachable; the flag is set before
            // the walk starts, so a later call does nothing.
            if (!Visible || m_WalkStarted || ActionSnmp == null)
                return;
            m_WalkStarted = true;
            ActionTreeViewCreator.StartBackgroundWalk(this, UpdateProgress, ShowInformation);
        }

        /// <summary>
        /// Runs the call through Invoke, which waits for it, when it comes from another thread
        /// after the handle exists. Otherwise it runs it directly.
        /// </summary>
        private void OnUI(MethodInvoker pMethod)
        {
            if (IsHandleCreated && InvokeRequired)
                Invoke(pMethod);
            else
                pMethod();
        }

        private void UpdateProgress(int pProgress, string pState)
        {
            // Fills Resources.ProgressState in the current culture, with the progress as {0} and
            // the state text as {1}.
            OnUI(() => labelMessage.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.ProgressState, pProgress, pState));
        }

        private void ShowInformation(string pPath, TreeNodeType pNode, DisplayState pState, string pMessage)
        {
            // A null message clears the label.
            OnUI(() => labelMessage.Text = pMessage ?? string.Empty);
            SetPictureVisibility(pState);
        }

        public void SetPictureVisibility(DisplayState pState)
        {
            OnUI(() =>
            {
                pictureBoxMessage.Visible = pState != DisplayState.None;
                // None hides the picture. Error, Done and Info show their own icons, and any other
                // state shows the activity icon.
                pictureBoxMessage.Image = pState == DisplayState.Error ? Resources.Error : pState == DisplayState.Done ? Resources.OK : pState == DisplayState.Info ? Resources.Info : Resources.Activity;
            });
        }

        public void ToWaitCursor()
        {
            OnUI(() => Cursor = Cursors.WaitCursor);
        }

        public void ToDefaultCursor()
        {
            OnUI(() => Cursor = Cursors.Default);
        }

        public void ClearItem()
        {
            OnUI(() => treeViewOid.Nodes.Clear());
        }

        /// <summary>Shows the tree of <paramref name="pNode"/>; OIDs already in the action's list are checked.</summary>
        public void AddRoot(Node pNode)
        {
            if (pNode == null)
                return;
            OnUI(() =>
            {
                // The OIDs already in the action's list are collected first, so their nodes come
                // up checked.
                HashSet<string> lSelected = new HashSet<string>();
                foreach (SnmpSensor_ActionOidSet lItem in ActionSnmp.ActionOIDList)
                    lSelected.Add(lItem.Oid);
                // The flag keeps the check changes made while building the tree from going back
                // into the action's list. BeginUpdate and EndUpdate hold repainting until all
                // nodes are added.
                m_Updating = true;
                treeViewOid.BeginUpdate();
                treeViewOid.Nodes.Add(CreateTreeNode(pNode, lSelected));
                // Expands the first root node of the tree.
                treeViewOid.Nodes[0].Expand();
                treeViewOid.EndUpdate();
                m_Updating = false;
            });
        }

        private static TreeNode CreateTreeNode(Node pNode, HashSet<string> pSelected)
        {
            SnmpActionTreeData lData = pNode.Tag as SnmpActionTreeData;
            // The text is pNode[0], two spaces, pNode[2] in parentheses, two spaces, then
            // pNode[1], with trailing spaces cut. With "a", "" and "b" it is "a  (b)".
            TreeNode lResult = new TreeNode(string.Format("{0}  ({1})  {2}", pNode[0], pNode[2], pNode[1]).TrimEnd(), pNode.ImageId, pNode.ImageId) { Tag = lData };
            // A node is checked only if its Tag is SnmpActionTreeData whose Oid is in the selected
            // set; the children are built the same way.
            lResult.Checked = lData != null && pSelected.Contains(lData.Oid);
            foreach (Node lChild in pNode.Nodes)
                lResult.Nodes.Add(CreateTreeNode(lChild, pSelected));
            return lResult;
        }

        /// <summary>Unchecks the node of <paramref name="pItem"/> after it left the action's list.</summary>
        public void UpdateList(SnmpSensor_ActionOidSet pItem)
        {
            OnUI(() =>
            {
                m_Updating = true;
                // The flag keeps these unchecks from calling RemoveItemFromList again.
                UncheckNode(treeViewOid.Nodes, pItem.Oid);
                m_Updating = false;
            });
        }

        /// <summary>
        /// Searches depth-first and unchecks every node with that OID, not only the first one.
        /// </summary>
        private static void UncheckNode(TreeNodeCollection pNodes, string pOid)
        {
            foreach (TreeNode lNode in pNodes)
            {
                SnmpActionTreeData lData = lNode.Tag as SnmpActionTreeData;
                if (lData != null && lData.Oid == pOid)
                    lNode.Checked = false;
                UncheckNode(lNode.Nodes, pOid);
            }
        }

        private void OnTreeViewOidAfterCheck(object pSender, TreeViewEventArgs pArgs)
        {
            SnmpActionTreeData lData = pArgs.Node.Tag as SnmpActionTreeData;
            // Ignores check changes made from code, clicks while SuppressClickEvent is set, and
            // nodes that have no OID.
            if (m_Updating || SuppressClickEvent || lData == null || string.IsNullOrEmpty(lData.Oid))
                return;
            // A fresh item built from the node's data; NewValue keeps its empty default.
            SnmpSensor_ActionOidSet lItem = new SnmpSensor_ActionOidSet
            {
                Oid = lData.Oid,
                Name = lData.Name,
                Description = lData.Description,
                DataType = lData.DataType,
                Value = lData.Value,
                Accessibility = lData.Accessibility
            };
            // The flag stays set while the action's list changes, so any tree updates that come
            // back from it do not re-enter here. The finally block clears it even if the list call
            // throws.
            m_Updating = true;
            try
            {
                if (pArgs.Node.Checked)
                    ActionSnmp.AddItemToList(lItem);
                else
                    ActionSnmp.RemoveItemFromList(lItem);
            }
            finally
            {
                m_Updating = false;
            }
        }
    }
}
