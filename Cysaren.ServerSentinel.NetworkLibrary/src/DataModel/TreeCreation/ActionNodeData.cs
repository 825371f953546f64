/*
 * Wraps an SNMP action tree record as a tree node. InnerData accepts only SnmpActionTreeData, and
 * Oid, Accessibility, Name and Description read through to that stored record.
 */
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Snmp;
using Cysaren.DataModel.Utils;

namespace Cysaren.DataModel.TreeCreation {
	public class ActionNodeData<T> : NodeData<ITreeCreatorDataObject>
		where T : SnmpActionTreeData {

		private ITreeCreatorDataObject m_Config;

		#region Override

		public override ITreeCreatorDataObject InnerData {
			get { return m_Config; }
			set {

				// A value of the wrong type throws SnmpTreeCreationException before m_Config
				// changes, so the cast in ActionInnerData holds.
				if (!(value is SnmpActionTreeData)) {
					throw new SnmpTreeCreationException(SnmpTreeFormCreatorAction.Ⴐ(null, 1573648186, null, 6));
				}

				m_Config = value;
			}
		}

		#endregion

		public SnmpActionTreeData ActionInnerData {
			get { return (SnmpActionTreeData)m_Config; }
		}

		public string Oid {
			get { return ActionInnerData.Oid; }
		}

		public OidAccessState Accessibility {
			get { return ActionInnerData.Accessibility; }
		}

		public override string Name {
			get { return ActionInnerData.Name; }
		}

		public override string Description {
			get { return ActionInnerData.Description; }
		}

		// Constructor without parameter
		public ActionNodeData() { }

		public ActionNodeData(T pConfig, TreeNodeType pType) {
			// The T constraint already ensures an SnmpActionTreeData, so the field is set without
			// the setter's check.
			m_Config = pConfig;
			NodeType = pType;
		}
	}
}
