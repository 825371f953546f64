using System;
using System.Collections.Generic;
using Cysaren.DataModel.CodeGeneration;

namespace Cysaren.ServerSentinel.Core.Sensors {

	using Collection = List<PropDef>;

	/// <summary>
	///   Specifies data type of database sensors.
	/// </summary>
	public class ClassSpecifierDatabase : ClassSpecifierBase {
		private readonly string m_Result;

		private Collection m_PropertyDefinitions;

		public override IEnumerable<PropDef> PropertyDefinitionData {
			get {
				if (m_PropertyDefinitions == null)
					m_PropertyDefinitions = GetPropertyDefinitionData(new GeneratedValueList(m_Result));
				return m_PropertyDefinitions;
			}
		}

		/// <summary>
		///   Initializes a new instance of the <see cref = "ClassSpecifierDatabase" /> class.
		/// </summary>
		public ClassSpecifierDatabase(string pTypeName, string pResult)
			: base(pTypeName) {
			m_Result = pResult;
			BaseType = typeof(DatabaseSensorData);
		}

		/// <summary>
		///   Extracts property defintion data from a <see cref="GeneratedValueList"/>.
		/// </summary>
		/// <param name="pValue">Value to be parsed.</param>
		/// <returns>Enumerator that enumerates the <b>PropertyDefinitionDatas.</b></returns>
		public static Collection GetPropertyDefinitionData(GeneratedValueList pValue) {
			Collection propDefCollection = new Collection();
			foreach (GeneratedValue value in pValue) {
				PropDef propDef = new PropDef();
				propDef.Name = value.Key;
				propDef.Value = value.Value;
				propDef.Type = value.Type;
				propDefCollection.Add(propDef);
			}

			return propDefCollection;
		}

		public override string DescriptionOf(PropDef pPropertyDefinition) {
			string tag = pPropertyDefinition.Tag as string;
			if (tag == null)
				return String.Empty;

			return tag;
		}

		public override string DisplayNameOf(PropDef pPropertyDefinition) {
			return pPropertyDefinition.Name;
		}
	}
}
