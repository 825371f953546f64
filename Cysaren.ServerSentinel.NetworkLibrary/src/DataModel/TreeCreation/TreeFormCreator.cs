/*
 * Builds and edits a generic UI tree of NODE objects from data items keyed by dot-separated Oid
 * strings. Node storage, tags, images and parent/child wiring are left to subclasses through
 * abstract members. A cursor (CurrentNode) and a RootNode, both created lazily, are the shared
 * state; most insertion methods work relative to the cursor and move it. AddParentNode climbs
 * toward a common ancestor using LevelToHigh on node tags, stacking a new root when the top is
 * reached. AddChildNode descends by deriving successive child Oids, and those Oids come from
 * TreeUtils and are wrapped into T by CreateData.
 */
using System;
using System.Windows.Forms;
using log4net;
using Cysaren.DataModel.Snmp;
using Cysaren.DataModel.Sensors.Snmp;
namespace Cysaren.DataModel.TreeCreation
{
    /// <summary>
    /// NODE needs a parameterless constructor because CreateNewNode and the scratch nodes in
    /// GetNode, NodeExists and ParentExists call new NODE().
    /// </summary>
    public abstract class TreeFormCreator<T, NODE> : ITreeCreator<T, NODE>
    where T : NodeData<ITreeCreatorDataObject>
    where NODE : new()
    {
        /// <summary>
        /// Takes no node; each call in this class comes with CurrentNode on the node being filled,
        /// while the ref overload fills an explicit node such as a fresh scratch node.
        /// </summary>
        public abstract void SetData(T pNodeData);
        public abstract void SetData(T pNodeData, ref NODE pTemp);
        public abstract T CreateData(string pOid, T pNode);
        public abstract void SetImageIndex(NODE pTemp, int pIndex);
        public abstract void SetChild(NODE pNode, NODE pChild);
        /// <summary>
        /// Tags are used as dot-separated Oid strings: LevelToHigh splits them on '.', NodeExists
        /// compares them for equality and ParentExists by substring.
        /// </summary>
        public abstract string GetTag(NODE pNode);
        protected abstract NODE GetParentOfNode(NODE pNode);
        protected abstract void AddChildToNode(NODE pNode, NODE pChild);
        protected abstract void RemoveChildFromNode(NODE pNode, NODE pChild);
        public abstract T GetData(NODE pNode);


        #region member variables
        /// <summary>
        /// Cursor that the insertion methods read and move; it stays null until first read through
        /// CurrentNode.
        /// </summary>
        private NODE m_CurrentNode;
        private NODE m_RootNode;
        /// <summary>
        /// Set to true by ExtendRootNode and AddParentNodeAtCurrentPosition when the parent data is
        /// empty or equals the cursor node's Oid; no method in this class sets it back to false.
        /// </summary>
        private bool m_ResetParent;

        private T m_CurrentData;

        private static readonly ILog logger = LogManager.GetLogger(typeof(TreeFormCreator<T, NODE>));

        #endregion

        #region properties
        public NODE CurrentNode
        {
            get
            {
                // A first read creates a detached node via CreateNewNode, so reads never return
                // null; assigning null only makes the next read create another node.
                if (m_CurrentNode == null)
                {
                    m_CurrentNode = CreateNewNode();
                }
                return m_CurrentNode;
            }
            set
            {
                m_CurrentNode = value;
            }
        }

        public NODE RootNode
        {
            get
            {
                // Created independently of CurrentNode, so until InitTree or a root-building
                // method assigns it, the cursor and the root are separate unlinked nodes.
                if (m_RootNode == null)
                {
                    m_RootNode = CreateNewNode();
                }
                return m_RootNode;
            }
            set
            {
                m_RootNode = value;
            }
        }
    
        public bool ResetParent
        {
            get
            {
                return m_ResetParent;
                }
            set
            {
                m_ResetParent = value;
            }
        }

        public T CurrentData
        {
            get { return m_CurrentData; }
            set { m_CurrentData = value; }
        }

        #endregion

        #region public methods
        /// <summary>
        /// Returns false without moving when the cursor already is the root (reference comparison),
        /// which AddParentNode uses as the signal to stack a new root.
        /// </summary>
        public bool SelectParent()
        {
            if (object.ReferenceEquals(CurrentNode, RootNode))
            {
                return false;
            }
            else
            {
                CurrentNode = GetParentOfNode(CurrentNode);
            }
            return true;
        }


        /// <summary>
        /// Reports the ResetParent flag as is; reading it does not clear it.
        /// </summary>
        public bool IsParentChanged()
        {
            return ResetParent;
        }

        /// <summary>
        /// The cursor node goes under a new RootNode, the cursor moves to that root, and the root
        /// receives the parent Oid derived from pNodeData relative to the old cursor node's data.
        /// If pNodeData is empty or equals the cursor node's Oid, nothing is added and only
        /// ResetParent is raised.
        /// </summary>
        public void ExtendRootNode(T pNodeData)
        {
            if (CompareParentData(pNodeData))
            {
                ResetParent = true;
                return;
            }

            // Read before the cursor moves, since GetParentData needs the old node's data as its
            // reference.
            T temp = GetData(CurrentNode);

            RootNode = CreateNewNode();

            AddChildToNode(RootNode, CurrentNode);

            CurrentNode = RootNode;

            SetData(this.GetParentData(pNodeData, temp));
        }
    
        public void AddParentNode(T pNodeData)
        {

            // Scratch node used only to obtain the tag of pNodeData for LevelToHigh; it is not
            // added to the tree.
            NODE temp = CreateNewNode();

            SetData(pNodeData, ref temp);
    
            NODE currentNode = CurrentNode;
            CurrentNode = currentNode;
            int levelsUp = LevelToHigh(temp, CurrentNode);

            // Climbs levelsUp - 1 times; each failed SelectParent means the cursor is the root, so
            // a new root holding the parent Oid is stacked above it and the cursor moves onto it.
            for (int level = 1; level < levelsUp; level++)
            {
                if (!SelectParent())
                {
                    //Top wurde erreicht
                    AddRootNodeAtCurrentPosition();
                }
            }

            AddParentNodeAtCurrentPosition(pNodeData);
        }

        /// <summary>
        /// Does nothing more when the cursor is the root (handed to ExtendRootNode), when the
        /// cursor already has that tag, or when the existing parent matches, in which case
        /// ParentExists has already moved the cursor up.
        /// </summary>
        public void AddParentNodeAtCurrentPosition(T pNodeData)
        {
            if (object.ReferenceEquals(CurrentNode, RootNode))
            {
                ExtendRootNode(pNodeData);
                return;
            }

            // parentNodeF stays empty while it is spliced in; its data is written at the end, once
            // the cursor points at it.
            NODE parentNodeF = CreateNewNode();
            NODE newParentNodeF = CreateNewNode();
            SetData(pNodeData, ref newParentNodeF);

            //versuche vorhandene ParentNode zu finden
            NODE currentParent;
            if (NodeExists(pNodeData, CurrentNode))
            {
                return;
            }

            currentParent = GetParentOfNode(CurrentNode);
            // ParentExists moves the cursor to currentParent itself when it returns true, so
            // returning here leaves the cursor on the matching parent.
            if (ParentExists(pNodeData, currentParent))
            {
                //Parent eingefügt.
                return;
            }
            else
            {
                // Order matters: the cursor node is detached first, then the new node takes its
                // slot under currentParent and adopts it. On SnmpTreeCreationException the error
                // is logged and the method returns with the cursor unmoved.
                try
                {
                //Neuen Parent hier CurrentNode einfügen.
                RemoveChildFromNode(currentParent, CurrentNode);
                AddChildToNode(currentParent, parentNodeF);
                AddChildToNode(parentNodeF, CurrentNode);
                }
                catch (SnmpTreeCreationException ex)
                {
                logger.ErrorFormat("{0}", ex.Message);
                logger.DebugFormat("{0}", ex.ToString());
                return;
                }
            }

            // Evaluated while the cursor is still the old child: if pNodeData is empty or equals
            // that child's Oid, the new parent gets pNodeData itself and ResetParent is raised;
            // otherwise it gets the parent Oid of pNodeData.
            if (CompareParentData(pNodeData))
            {
                CurrentNode = parentNodeF;
                SetData(pNodeData);
                ResetParent = true;
            }
            else
            {
                CurrentNode = parentNodeF;
                SetData(GetParentData(pNodeData));
            }
        }


        /// <summary>
        /// Unlike ExtendRootNode this always adds a root, deriving its Oid from the cursor node's
        /// own data, which must be read before the cursor moves to the new root.
        /// </summary>
        public void AddRootNodeAtCurrentPosition()
        {
            RootNode = CreateNewNode();
 
            AddChildToNode(RootNode, CurrentNode);

            T parentData = GetParentData(GetData(CurrentNode));
 
            CurrentNode = RootNode;
 
            SetData(parentData);
        }
        
        /// <summary>
        /// Appends an empty node under the cursor and moves into it before SetData, so the data
        /// lands on the new child. Expects CurrentData to be set, as AddChildNode does first; when
        /// pNodeData carries that Oid the stored data is written marked Scalar, otherwise pNodeData
        /// is written unchanged.
        /// </summary>
        public void AddChildNodeAtCurrentPosition(T pNodeData)
        {
            T next;
            NODE parentNodeF = CreateNewNode();                
            AddChildToNode(CurrentNode, parentNodeF);
            CurrentNode = parentNodeF;
            if (CurrentData.Oid.Equals(pNodeData.Oid))
            {
                next = CurrentData;
                next.NodeType = TreeNodeType.Scalar;
                SetData(next);
            }
            else
            {
                SetData(pNodeData);
            }
        }

        /// <summary>
        /// Descends from the cursor toward pNodeData, adding one node per child Oid derived by
        /// GetChildData, with the cursor following each new node.
        /// </summary>
        public void AddChildNode(T pNodeData)
        {
            CurrentData = pNodeData;   
            T parent = pNodeData;
            T temp = pNodeData;
            T next;

            while (true)
            {
                next = GetChildData(parent, GetData(CurrentNode));

                // Stops when the derived Oid is empty or the cursor node has no Oid; only the
                // second case still adds pNodeData.
                if (CompareChildData(next))
                {
                    if (IsDataEmpty(next))
                    {
                        return;
                    }
                    //Wir sind am Ende des Baums angekommen.
                    AddChildNodeAtCurrentPosition(pNodeData);
                    return;
                }

                AddChildNodeAtCurrentPosition(next);
                // Stops once a step yields the same Oid as the previous one, or on the first pass
                // the target Oid itself; temp tracks the last added Oid.
                if (IsDataEqual(next,temp))
                {
                    //Wir sind am letzte anzulegenen Knoten angekommen.
                    return;
                }
                temp = next;
            }
        }
    
        /// <summary>
        /// Adds a node for pCurrentNode under the cursor's parent and moves the cursor to that
        /// parent. Without a parent, a new parent carrying the parent Oid of pCurrentNode is
        /// created holding the new node plus an extra empty node; this parent is not attached to
        /// the rest of the tree here.
        /// </summary>
        public void AddSiblingNode(T pCurrentNode)
        {
            NODE newNodeF = CreateNewNode();
            SetData(pCurrentNode, ref newNodeF);
            NODE siblingNodeF = CreateNewNode();

            NODE parentNodeF = GetParentOfNode(CurrentNode);
            if (parentNodeF == null)
            {
                parentNodeF = CreateNewNode();
                SetData(GetParentData(pCurrentNode), ref parentNodeF);

                AddChildToNode(parentNodeF, newNodeF);
                AddChildToNode(parentNodeF, siblingNodeF);
            }
            else
            {
                AddChildToNode(parentNodeF, newNodeF);
            }
        
            
            CurrentNode = parentNodeF;
        }
    
        /// <summary>
        /// Counts leading tag segments shared by the two nodes. A mismatch returns current length
        /// minus matches; a shorter parent tag ends in IndexOutOfRangeException and adds one, e.g.
        /// current 1.3.6 and parent 1.3 give 3 + 1 - 2 = 2. A parent tag equal to or extending the
        /// current one gives 1.
        /// </summary>
        public int LevelToHigh(NODE pParent, NODE pCurrent)
        {
            //die Zahl der Level 
            int level = 0;

            string[] currentSplit = GetTag(pCurrent).Split('.');

            string[] parentSplit = GetTag(pParent).Split('.');
       
            int levelsUp = 0;
            try
            {
                for (int i = 0; i < currentSplit.Length; i++)
                {
                    if (currentSplit[i].Equals(parentSplit[i]))
                    {
                        level++;
                    }
                    else
                    {
                        levelsUp = currentSplit.Length - level;
                        return levelsUp;
                    }
                }
            }
            catch (IndexOutOfRangeException)
            {
                levelsUp = currentSplit.Length + 1 - level;
                return levelsUp;
            }
            return currentSplit.Length + 1 - level;
        }

        public NodeType KindOfNewNode(T pCurrent, T pParent)
        {
            if (pCurrent.Oid.Equals(pParent.Oid.ToString()) || pCurrent.Oid.StartsWith(pParent.Oid.ToString() + ".", StringComparison.Ordinal))
            {
                //Parent ist kleiner
                int parentLength = pParent.Oid.ToString().Split('.').Length;
                if ((pCurrent.Oid.Split('.').Length - parentLength) >= 1)
                {
                    return NodeType.Low;
                }
                else
                {
                    return NodeType.Sibling;
                }
            }
            return NodeType.High;
        }

        public void SelectRoot()
        {
            CurrentNode = RootNode;
        }
        #endregion
    
        #region protected Methods
        /// <summary>
        /// Factory for nodes created by the insertion methods; GetNode, NodeExists and ParentExists
        /// use new NODE() directly, so an override does not affect them.
        /// </summary>
        protected virtual NODE CreateNewNode()
        {
            return new NODE();
        }
        #endregion

        #region private methods 
        /// <summary>
        /// Builds a detached node for pNodeData without touching the cursor or the tree.
        /// </summary>
        public NODE GetNode(T pNodeData)
        {
            NODE temp = new NODE();

            SetData(pNodeData, ref temp);
            
            return temp;
        }

        /// <summary>
        /// True only when the tag SetData gives pNodeData equals pNode's tag exactly; the scratch
        /// node is not added to the tree.
        /// </summary>
        public bool NodeExists(T pNodeData, NODE pNode)
        {
            NODE temp = new NODE();

            SetData(pNodeData, ref temp);
            if (GetTag(temp).Equals(GetTag(pNode)))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// On a match it also moves the cursor to its parent, which AddParentNodeAtCurrentPosition
        /// relies on when it returns early.
        /// </summary>
        public bool ParentExists(T pNodeData, NODE pParentNode)
        {
            NODE temp = new NODE();

            SetData(GetParentData(pNodeData), ref temp);
            //Ja es reicht hier ein Vergleich mit Contains.
            if (GetTag(temp).Contains(GetTag(pParentNode)))
            {
                CurrentNode = GetParentOfNode(CurrentNode);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps 0..4 to node types and anything else to Folder; this numbering differs from the
        /// image indexes in AddImage, where 1 is Objects and 2 is Scalar.
        /// </summary>
        public TreeNodeType GetNodeType(int pIndex)
        {
            switch (pIndex)
            {
                case 0:
                    {
                        return TreeNodeType.Folder;
                    }
                case 1:
                    {
                        return TreeNodeType.Scalar;
                    }
                case 2:
                    {
                        return TreeNodeType.Selected;
                    }
                case 3:
                    {
                        return TreeNodeType.Notifications;
                    }
                case 4:
                    {
                        return TreeNodeType.Objects;
                    }
                default:
                    {
                        return TreeNodeType.Folder;
                    }
            }
 
        }

        /// <summary>
        /// Builds a two-level tree: the cursor node gets pCurrentNode as Scalar, a new node linked
        /// above it by SetChild gets pParentNode as Folder, and that upper node becomes both cursor
        /// and RootNode. Both arguments have their NodeType overwritten.
        /// </summary>
        public void InitTree(T pCurrentNode, T pParentNode)
        {
            NODE currentNode;
            
            pCurrentNode.NodeType = TreeNodeType.Scalar;
            pParentNode.NodeType = TreeNodeType.Folder;
            SetData(pCurrentNode);
            
            currentNode = CreateNewNode();
 
            SetChild(currentNode, CurrentNode);
            CurrentNode = currentNode;
            
            SetData(pParentNode);

            RootNode = CurrentNode;
        }

        public bool IsDataEmpty(T pData)
        {
            if (string.IsNullOrEmpty(pData.Oid))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool IsDataEqual(T pPre, T pPost)
        {
            if (pPre.Oid.Equals(pPost.Oid))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when pParent has no Oid or has the cursor node's Oid; both callers raise
        /// ResetParent in that case.
        /// </summary>
        public bool CompareParentData(T pParent)
        {
            T temp;
            if (string.IsNullOrEmpty(pParent.Oid))
            {
                return true;
            }
            else
            {
                temp = GetData(CurrentNode);
            }           

            if (temp.Oid.Equals(pParent.Oid))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only emptiness is tested: true when pChild has no Oid or the cursor node has none, which
        /// AddChildNode reads as the end of the descent.
        /// </summary>
        public bool CompareChildData(T pChild)
        {
            T temp;
            
            if (string.IsNullOrEmpty(pChild.Oid))
            {
                return true;
            }
            else
            {
                temp = GetData(CurrentNode);
            }

            if (string.IsNullOrEmpty(temp.Oid))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// If TreeUtils.GetParentOid throws ArgumentOutOfRangeException, the node's own Oid is
        /// reused, so the result carries the same Oid instead of an error.
        /// </summary>
        public T GetParentData(T pNodeData)
        {
            try
            {
                string oid = TreeUtils.GetParentOid(pNodeData.Oid);
                return CreateData(oid, pNodeData);
            }
            catch (ArgumentOutOfRangeException)
            {
                return CreateData(pNodeData.Oid, pNodeData);
            }
        }

        /// <summary>
        /// The child Oid is derived from the target's Oid and the length of the cursor node's Oid.
        /// A NullReferenceException, for instance from a cursor node without Oid, yields data with
        /// an empty Oid, which AddChildNode treats as the end.
        /// </summary>
        public T GetChildData(T pNodeData, T pCurrent)
        {
            try
            {
                string childOid = TreeUtils.GetChildOid(pNodeData.Oid, pCurrent.Oid.Length);
                return CreateData(childOid, pNodeData);
            }
            catch (NullReferenceException)
            {
                //das gesuchte Kind wurde gefunden wir wollen ein Knoten wie den wir gefunden haben einfügen.
                return CreateData(string.Empty, pNodeData);
            }
        }

        /// <summary>
        /// Same fallback as the one-argument overload, but the parent Oid is computed relative to
        /// pParent's Oid.
        /// </summary>
        public T GetParentData(T pNodeData, T pParent)
        {
            try
            {
                string parentOid = TreeUtils.GetParentOid(pNodeData.Oid, pParent.Oid);
                return CreateData(parentOid, pNodeData);
            }
            catch(ArgumentOutOfRangeException)
            {
                return CreateData(pNodeData.Oid, pNodeData);
            }
        }



        /// <summary>
        /// Image indexes: Folder 0, Objects 1, Scalar 2, Notifications 3, Selected 4; any other
        /// type leaves the image unchanged. pNode is never reassigned, so this ref overload behaves
        /// like the by-value one.
        /// </summary>
        public void AddImage(ref NODE pNode, TreeNodeType pType)
        {
            switch (pType)
            {
                case TreeNodeType.Folder:
                    { 
                        SetImageIndex(pNode, 0); 
                        break;
                    }
                case TreeNodeType.Scalar:
                    {
                        SetImageIndex(pNode, 2); 
                        break;
                    }
                case TreeNodeType.Notifications:
                    { 
                        SetImageIndex(pNode, 3); 
                        break;
                    }
                case TreeNodeType.Objects:
                    {
                        SetImageIndex(pNode, 1); 
                        break;
                    }
                case TreeNodeType.Selected:
                    {
                        SetImageIndex(pNode, 4); 
                        break;
                    }
            }
        }

        /// <summary>
        /// By-value counterpart of the overload above, for callers without a ref variable.
        /// </summary>
        public void AddImage(NODE pNode, TreeNodeType pType)
        {
            switch (pType)
            {
                case TreeNodeType.Folder:
                    { 
                        SetImageIndex(pNode, 0); 
                        break; 
                    }
                case TreeNodeType.Scalar:
                    { 
                        SetImageIndex(pNode, 2);
                        break; 
                    }
                case TreeNodeType.Notifications:
                    { 
                        SetImageIndex(pNode, 3); 
                        break; 
                    }
                case TreeNodeType.Objects:
                    { 
                        SetImageIndex(pNode, 1); 
                        break; 
                    }
                case TreeNodeType.Selected:
                    {
                        SetImageIndex(pNode, 4); 
                        break; 
                    }
            }
        }

        #endregion
    }
}
