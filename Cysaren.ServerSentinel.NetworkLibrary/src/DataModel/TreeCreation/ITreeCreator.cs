using System.Windows.Forms;
using Cysaren.DataModel.Sensors.Snmp.Controls;
using Cysaren.DataModel.Snmp;

namespace Cysaren.DataModel.TreeCreation
{
    /// <summary>
    /// Interface to define common <see cref="SnmpTreeCreator"/> functions.
    /// </summary>
    /// <typeparam name="T">Gneric type: Used to run in genericly as a <see cref="ITreeCreatorDataObject"/></typeparam>
    /// <typeparam name="NODE">Generic type: This should be a <see cref="TreeNode"/></typeparam>
    public interface ITreeCreator<T, NODE>
    {
        #region Select node methods
        /// <summary>Select root node in user interface. In case of a <see cref="TreeView"/> this is the uppermost node.</summary>
        void SelectRoot();

        /// <summary>Get the root node in user interface.</summary>
        NODE RootNode { get; }

        /// <summary>Select the parent node of the current selected node in user interface.</summary>
        /// <returns>The parent could be selected by the current node is down as a child and not as a sibling this function returns false.</returns>
        bool SelectParent();
        #endregion

        #region Add node to tree - Recursive
        /// <summary>Add a parent node based on the <see cref="ITreeCreatorDataObject"/>
        /// to the current selected node as a sibling.</summary>
        /// <param name="pNodeData">Data holder with OID, description and name</param>
        void AddParentNode(T pNodeData);

        /// <summary>Add a parent to the <see cref="RootNode"/> as a sibling.</summary>
        /// <param name="pNodeData">Data holder with OID, description and name.</param>
        void AddParentNodeAtCurrentPosition(T pNodeData);

        /// <summary>Adds the root node to the tree based on the current selected node as a sibling.</summary>
        void AddRootNodeAtCurrentPosition();

        /// <summary>Add a node to the Current selected box as sibling.</summary>
        /// <param name="pCurrentNode">Data holder with OID, description and name.</param>
        void AddSiblingNode(T pCurrentNode);

        /// <summary>Sets a new root node in the tree. Deletes all child and checked states. Also deletes existing parent link.</summary>
        void InitTree(T pCurrentNode, T pParentNode);

        /// <summary>Adds a node as a direct child of the current node.</summary>
        /// <param name="pNodeData">Data holder with OID, description and name.</param>
        void AddChildNode(T pNodeData);

        /// <summary>Add a node as a direct child of the <see cref="RootNode"/>.</summary>
        /// <param name="pNodeData">Data holder of OID, description and name.</param>
        void AddChildNodeAtCurrentPosition(T pNodeData);

        /// <summary>Adds a node to the root node. Without deleting any information. Call of <see cref="InitTree"/> non necessary.</summary>
        /// <param name="pNodeData">Data holder of OID, description and name.</param>
        void ExtendRootNode(T pNodeData);

        /// <summary>Set new values for current node.</summary>
        /// <param name="pNodeData">Data holder with OID, description and name.</param>
        void SetData(T pNodeData);

        /// <summary>
        /// Checks if user has changed current node type down to parent or up to child after insert the initial root node.
        /// </summary>
        /// <returns>True if user has changed the type of new tree node.</returns>
        bool IsParentChanged();
        #endregion

        #region Helper methods
        /// <summary>Check level between nodes.</summary>
        /// <param name="pParent">The parrent node</param>
        /// <param name="pCurrent">The current selected node</param>
        /// <returns>Level offset between two nodes. Minus one if set down.</returns>
        int LevelToHigh(NODE pParent, NODE pCurrent);

        /// <summary>Check which kind of node the clicked item will be. There are three options 
        /// <see cref="NodeType.Sibling"/>, <see cref="NodeType.High"/> and <see cref="NodeType.Low"/></summary>
        /// <param name="pCurrent">Node witch not will be added.</param>
        /// <param name="pParent">Node witch could be added.</param>
        /// <returns>State labeled in <see cref="NodeType"/></returns>
        NodeType KindOfNewNode(T pCurrent, T pParent);
        #endregion
    }
}
