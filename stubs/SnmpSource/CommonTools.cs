/*
 * Replacement of the CommonTools tree-list node model (not served), written from its callers: a node
 * with its column data, tag, image and child nodes.
 */
using System.Collections.ObjectModel;

namespace CommonTools
{
    public class Node
    {
        private object[] m_Data = new object[0];

        public Node()
        {
            Nodes = new NodeCollection(this);
        }

        public Node Parent { get; internal set; }

        public NodeCollection Nodes { get; private set; }

        public object Tag { get; set; }

        public int ImageId { get; set; }

        /// <summary>The column values of the node.</summary>
        public object this[int pColumn]
        {
            get { return pColumn < m_Data.Length ? m_Data[pColumn] : null; }
        }

        public void SetData(object[] pData)
        {
            m_Data = pData ?? new object[0];
        }
    }

    /// <summary>
    /// The child nodes of a node; adding sets, removing clears their parent.
    /// </summary>
    public class NodeCollection : Collection<Node>
    {
        private readonly Node m_Owner;

        public NodeCollection(Node pOwner)
        {
            m_Owner = pOwner;
        }

        protected override void InsertItem(int pIndex, Node pItem)
        {
            pItem.Parent = m_Owner;
            base.InsertItem(pIndex, pItem);
        }

        protected override void RemoveItem(int pIndex)
        {
            this[pIndex].Parent = null;
            base.RemoveItem(pIndex);
        }
    }
}
