/*
 * Wraps an SNMP sensor tree record as a tree node. InnerData is limited to SnmpTreeData, and Oid,
 * Name and Description are read from it.
 */
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Snmp;
using Cysaren.DataModel.Utils;

namespace Cysaren.DataModel.TreeCreation {
	public class SensorNodeData<T> : NodeData<ITreeCreatorDataObject>
		where T : SnmpTreeData {

		private ITreeCreatorDataObject m_Config;

		#region Override

		public override ITreeCreatorDataObject InnerData {
			get { return m_Config; }
			set {

				// Any other type throws SnmpTreeCreationException and leaves the stored record
				// unchanged.
				if (!(value is SnmpTreeData)) {
					throw new SnmpTreeCreationException(SnmpTreeFormCreatorAction.Ⴐ(null, 1573648189, null, 1));
				}

				m_Config = value;
			}
		}

		#endregion

		public SnmpTreeData SensorInnerData {
			get { return (SnmpTreeData)m_Config; }
		}

		public string Oid {
			get { return SensorInnerData.Oid; }
		}

		public OidAccessState Accessibility {
			// Sensors report OK whatever the stored record holds.
			get { return OidAccessState.OK; }
		}

		public override string Name {
			get { return SensorInnerData.Name; }
		}

		public override string Description {
			get { return SensorInnerData.Description; }
		}

		// Constructor without parameter
		public SensorNodeData() { }

		public SensorNodeData(T pConfig, TreeNodeType pType) {
			// Goes through the InnerData setter, so the type check runs here too.
			InnerData = pConfig;
			NodeType = pType;
		}
	}
}
