/*
 * Maps SNMP action entries (ActionNodeData<SnmpActionTreeData>) onto CommonTools.Node trees for
 * the generic TreeFormCreator base. SetData copies the entry into a fresh SnmpActionTreeData kept
 * in the node's Tag, writes a three-column row (display name, access text, OID) and sets an image
 * by node type. GetData reverses this by reading the Tag back and turning ImageId into a node
 * type. The structural overrides treat a null node as the root and throw for it.
 */
using System;
using System.Collections.Generic;
using CommonTools;
using Cysaren.DataModel.Sensors.Snmp;
using Cysaren.DataModel.Snmp;

namespace Cysaren.DataModel.TreeCreation
{
    public class SnmpTreeFormCreatorAction : TreeFormCreator<ActionNodeData<SnmpActionTreeData>, CommonTools.Node>
    {
        /// <summary>Hidden-string lookup of the first commit: declared only, decodes nothing.</summary>
        internal static string Ⴐ(object p0, int p1, object p2, int p3) { return string.Empty; }

        protected override CommonTools.Node CreateNewNode()
        {
            return new CommonTools.Node();
        }

        /// <summary>
        /// A null node stands for the root, so asking for its parent is rejected.
        /// </summary>
        protected override CommonTools.Node GetParentOfNode(CommonTools.Node pNode)
        {
            if (pNode == null)
                throw new SnmpTreeCreationException("Root of tree have no parent");
            return pNode.Parent;
        }

        /// <summary>
        /// Children are added only under real nodes, because null means the root, whose children
        /// must not be changed here.
        /// </summary>
        protected override void AddChildToNode(CommonTools.Node pNode, CommonTools.Node pChild)
        {
            if (pNode == null)
                throw new SnmpTreeCreationException("Root of tree should not be changed beside description, name and state");
            pNode.Nodes.Add(pChild);
        }

        protected override void RemoveChildFromNode(CommonTools.Node pNode, CommonTools.Node pChild)
        {
            if (pNode == null)
                throw new SnmpTreeCreationException("Root of tree should not be changed beside description, name and state");
            pNode.Nodes.Remove(pChild);
        }

        /// <summary>
        /// Writes into the base class's CurrentNode, so the caller must position CurrentNode first.
        /// </summary>
        public override void SetData(ActionNodeData<SnmpActionTreeData> pNodeData)
        {
            SnmpActionTreeData actionTreeData;
            object[] data;
            CreateData(pNodeData, out actionTreeData, out data);
            CurrentNode.Tag = actionTreeData;
            this.CurrentNode.SetData(data);
            AddImage(this.CurrentNode, pNodeData.NodeType);
        }

        /// <summary>
        /// DataType and Accessibility come from ActionInnerData, while Name, Description and Oid
        /// come from InnerData. The row's access and OID columns instead use pNodeData's own
        /// Accessibility and Oid.
        /// </summary>
        private static void CreateData(ActionNodeData<SnmpActionTreeData> pNodeData, out SnmpActionTreeData pOidConfig, out object[] pData)
        {
            var oidConfig = new SnmpActionTreeData();
            oidConfig.DataType = pNodeData.ActionInnerData.DataType;
            oidConfig.Name = pNodeData.InnerData.Name;
            oidConfig.Description = pNodeData.InnerData.Description;
            oidConfig.Oid = pNodeData.InnerData.Oid;
            oidConfig.Accessibility = pNodeData.ActionInnerData.Accessibility;
            var item = new object[]
            {
              TreeUtils.GetNameOfNode(pNodeData.Oid, oidConfig.Name),
              SnmpUtils.ConvertOidAccessStateToString(pNodeData.Accessibility),
              pNodeData.Oid
            };

            pOidConfig = oidConfig;
            pData = item;
        }

        /// <summary>
        /// Same steps as the other overload, but aimed at the given node instead of CurrentNode.
        /// </summary>
        public override void SetData(ActionNodeData<SnmpActionTreeData> pNodeData, ref CommonTools.Node pNode)
        {
            SnmpActionTreeData actionTreeData;
            object[] data;
            CreateData(pNodeData, out actionTreeData, out data);
            pNode.Tag = actionTreeData;
            pNode.SetData(data);
            AddImage(ref pNode, pNodeData.NodeType);
        }

        /// <summary>
        /// Adds the child directly, without the root check that AddChildToNode applies.
        /// </summary>
        public override void SetChild(CommonTools.Node pNode, CommonTools.Node child)
        {
            pNode.Nodes.Add(child);
        }

        /// <summary>
        /// A node with no Tag yields an empty string rather than an OID.
        /// </summary>
        public override string GetTag(CommonTools.Node pNode)
        {
            try
            {
                var tag = (SnmpActionTreeData)pNode.Tag;
                return tag.Oid;
            }
            catch (NullReferenceException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// For an OID ending in the collector database configuration suffix, data type,
        /// accessibility and name are carried over from pNode; any other OID keeps only
        /// pNode.Accessibility.
        /// </summary>
        public override ActionNodeData<SnmpActionTreeData> CreateData(string pOid, ActionNodeData<SnmpActionTreeData> pNode)
        {
            SnmpActionTreeData actionTreeData = null;
            if (pOid.EndsWith(SnmpMetaManager.CollectorDatabaseConfigurationEnd, StringComparison.CurrentCulture))
            {

                actionTreeData = new SnmpActionTreeData(pOid, pNode.ActionInnerData.DataType, pNode.ActionInnerData.Accessibility, pNode.InnerData.Name);
            }
            else
            {
                actionTreeData = new SnmpActionTreeData(pOid, pNode.Accessibility);
            }
            return new ActionNodeData<SnmpActionTreeData>(actionTreeData, pNode.NodeType);

        }


        /// <summary>
        /// Node type is recovered from ImageId, so it depends on the image chosen when the data was
        /// set.
        /// </summary>
        public override ActionNodeData<SnmpActionTreeData> GetData(CommonTools.Node pNode)
        {
            var oidConfig = (SnmpActionTreeData)pNode.Tag;
            return new ActionNodeData<SnmpActionTreeData>(oidConfig, GetNodeType(pNode.ImageId));
        }

        public override void SetImageIndex(Node pNode, int pIndex)
        {
            pNode.ImageId = pIndex;
        }
    }
}
