/*
 * Adapts the generic tree builder to WinForms, building TreeNode items from SNMP sensor node data.
 * The base class drives construction through the create, parent and child hooks and fills
 * CurrentNode through SetData. Each node's Tag holds a copy of its SnmpTreeData. GetTag and
 * GetData read that Tag back, and GetData also recovers the node type from the node's image index.
 */
#region

using System;
using System.Windows.Forms;
using Cysaren.DataModel.Sensors.Snmp;
using Cysaren.DataModel.Snmp;

#endregion

namespace Cysaren.DataModel.TreeCreation
{
	public class SnmpTreeFormCreatorSensor : TreeFormCreator<SensorNodeData<SnmpTreeData>, TreeNode>
	{
		protected override TreeNode CreateNewNode()
		{
			return new TreeNode();
		}

		/// <summary>
		/// A null node raises the tree-creation exception, while a top-level node returns null
		/// because its Parent is null.
		/// </summary>
		protected override TreeNode GetParentOfNode(TreeNode pNode)
		{
			if (pNode == null)
				throw new SnmpTreeCreationException(MessageStrings.BUILDERR_ADDTREENODE_NULL);

			return pNode.Parent;
		}

		protected override void AddChildToNode(TreeNode pNode, TreeNode pChild)
		{
			if (pNode == null)
				throw new SnmpTreeCreationException(MessageStrings.BUILDERR_ADDTREENODE_NULL);

			pNode.Nodes.Add(pChild);
		}

		protected override void RemoveChildFromNode(TreeNode pNode, TreeNode pChild)
		{
			if (pNode == null)
				throw new SnmpTreeCreationException(MessageStrings.BUILDERR_ADDTREENODE_NULL);

			pNode.Nodes.Remove(pChild);
		}

		/// <summary>
		/// The label comes from the node name, with the config OID used when that name is empty or
		/// numeric.
		/// </summary>
		public override void SetData(SensorNodeData<SnmpTreeData> pNodeData)
		{
			SnmpTreeData tempConfigData;
			object[] tempData;

			CreateData(pNodeData, out tempConfigData, out tempData);

			string tempOutFormat = TreeUtils.GetNameOfNode(pNodeData.Oid, tempConfigData.Name);

			if (string.IsNullOrEmpty(tempOutFormat))
				tempOutFormat = tempConfigData.Oid;

			int tempValue;

			// For example, if the name resolves to "5", the parse succeeds and the config OID
			// replaces it as both Name and Text.
			if (Int32.TryParse(tempOutFormat, out tempValue))
			{
				tempOutFormat = tempConfigData.Oid;
			}

			CurrentNode.Tag = tempConfigData;
			CurrentNode.Name = tempOutFormat;
			CurrentNode.Text = tempOutFormat;

			AddImage(CurrentNode, pNodeData.NodeType);
		}

		private static void CreateData(SensorNodeData<SnmpTreeData> pNodeData, out SnmpTreeData pOidConfig, out object[] pData)
		{
			// Only Name, Description and Oid are copied into a new SnmpTreeData, so the Tag never
			// shares the inner data object.
			var tempOidConfig = new SnmpTreeData();
			tempOidConfig.Name = pNodeData.InnerData.Name;
			tempOidConfig.Description = pNodeData.InnerData.Description;
			tempOidConfig.Oid = pNodeData.InnerData.Oid;

			var tempData = new object[3];
			tempData[0] = TreeUtils.GetNameOfNode(pNodeData.Oid, tempOidConfig.Name);
			tempData[1] = SnmpUtils.ConvertOidAccessStateToString(pNodeData.Accessibility);
			tempData[2] = pNodeData.Oid;

			pOidConfig = tempOidConfig;
			pData = tempData;
		}

		public override void SetData(SensorNodeData<SnmpTreeData> pNodeData, ref TreeNode pNode)
		{
			SnmpTreeData tempSnmpTreeData;
			object[] tempData;

			CreateData(pNodeData, out tempSnmpTreeData, out tempData);

			pNode.Tag = tempSnmpTreeData;

			string tempOutFormat = TreeUtils.GetNameOfNode(pNodeData.Oid, tempSnmpTreeData.Name);

			if (string.IsNullOrEmpty(tempOutFormat))
				tempOutFormat = tempSnmpTreeData.Oid;

			// Unlike the CurrentNode overload, Name is keyed by the sensor OID, and numeric labels
			// are kept as Text.
			pNode.Name = pNodeData.Oid;
			pNode.Text = tempOutFormat;

			AddImage(ref pNode, pNodeData.NodeType);
		}

		public override void SetChild(TreeNode pNode, TreeNode pChild)
		{
			pNode.Nodes.Add(pChild);
		}

		public override string GetTag(TreeNode pNode)
		{
			// A null node or null Tag raises NullReferenceException and yields an empty string.
			try
			{
				var tempConfigData = (SnmpTreeData) (pNode.Tag);
				return tempConfigData.Oid;
			}
			catch (NullReferenceException)
			{
				return String.Empty;
			}
		}

		/// <summary>
		/// The new data carries only the given OID and keeps the node type of pNode.
		/// </summary>
		public override SensorNodeData<SnmpTreeData> CreateData(string pOid, SensorNodeData<SnmpTreeData> pNode)
		{
			var tempSnmpTreeData = new SnmpTreeData(pOid);
			return new SensorNodeData<SnmpTreeData>(tempSnmpTreeData, pNode.NodeType);
		}

		public override SensorNodeData<SnmpTreeData> GetData(TreeNode pNode)
		{
			var tempSnmpTreeData = (SnmpTreeData) (pNode.Tag);
			// The image index must map back to a type through GetNodeType.
			return new SensorNodeData<SnmpTreeData>(tempSnmpTreeData, GetNodeType(pNode.ImageIndex));
		}

		private static void SetImage(ref TreeNode pNode, int pValue)
		{
			// Setting both indexes keeps the same icon when the node is selected.
			pNode.ImageIndex = pValue;
			pNode.SelectedImageIndex = pValue;
		}

		public override void SetImageIndex(TreeNode pNode, int pIndex)
		{
			SetImage(ref pNode, pIndex);
		}
	}
}
