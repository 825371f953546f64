using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.ServerSentinel.Core.Configuration
{
	/// <summary>
	/// Represents a collection of grid-view configurations.
	/// </summary>
	[Serializable]
	[XmlRoot("GridViews")]
	public sealed class GridViewConfigCollection : Dictionary<Guid, GridViewConfig>, IXmlSerializable
	{
		/// <summary>
		/// Returns or writes a grid-view configuration for the given sensor.
		/// </summary>
		/// <param name="pSensor">The sensor.</param>
		/// <returns>The grid-view configuration of the sensor.</returns>
		public GridViewConfig this[Sensor pSensor]
		{
			get { return this[pSensor.GUID]; }
			set { this[pSensor.GUID] = value; }
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="GridViewConfigCollection"></see> class.
		/// </summary>
		public GridViewConfigCollection() { }
		/// <summary>
		/// Initializes a new instance of the <see cref="GridViewConfigCollection"></see> class.
		/// </summary>
		/// <param name="pSerializationInfo">The serialization info.</param>
		/// <param name="pStreamingContext">The streaming context.</param>
		private GridViewConfigCollection(SerializationInfo pSerializationInfo, StreamingContext pStreamingContext)
			: base(pSerializationInfo, pStreamingContext) { }
		/// <summary>
		/// Adds the given grid-view configuration.
		/// </summary>
		/// <param name="pGridViewConfig">The grid-view configuration to add.</param>
		/// <exception cref="System.ArgumentNullException">The grid view configuration is null or empty.</exception>
		public void Add(GridViewConfig pGridViewConfig)
		{
			if (pGridViewConfig == null)
			{
				throw new ArgumentNullException("pGridViewConfig");
			}
			
			Add(pGridViewConfig.SensorGuid, pGridViewConfig);
		}
		/// <summary>
		/// Checks whether the given sensor is already used.
		/// </summary>
		/// <param name="pSensor">The sensor.</param>
		/// <returns>True if the given sensor is used.</returns>
		public bool Contains(Sensor pSensor)
		{
			if (pSensor == null)
			{
				throw new ArgumentNullException("pSensor");
			}

			return ContainsKey(pSensor.GUID);
		}
		/// <summary>
		/// Removes a grid-view configuration for the given sensor.
		/// </summary>
		/// <param name="pSensor">The sensor.</param>
		/// <exception cref="System.ArgumentNullException">The sensor is null or empty.</exception>
		public void Remove(Sensor pSensor)
		{
			if (pSensor == null)
			{
				throw new ArgumentNullException("pSensor");
			}
			
			Remove(pSensor.GUID);
		}
		//IXmlSerializable implementation
		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}
		void IXmlSerializable.ReadXml(XmlReader pReader)
		{
			pReader.MoveToContent();
			if (pReader.ReadStartElementEX())
			{
				XmlSerializer serializer = new XmlSerializer(typeof(GridViewConfig));
				do
				{
					GridViewConfig gridViewConfig = serializer.Deserialize(pReader) as GridViewConfig;
					Add(gridViewConfig);
					pReader.MoveToContent();
				}
				while (pReader.NodeType != XmlNodeType.EndElement);
				pReader.ReadEndElement();
			}
		}
		void IXmlSerializable.WriteXml(XmlWriter pWriter)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(GridViewConfig));
			Values.ForEach(x => serializer.Serialize(pWriter, x));
		}
	}
}
