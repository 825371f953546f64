/*
 * Keeps one chart view per sensor, keyed by the sensor GUID that each view carries. The indexer,
 * Add and Contains all take that GUID from a Sensor or a view, so callers never build keys
 * themselves. ReadXml deserializes each child ChartView element in order and adds it through Add.
 * WriteXml serializes every view back in the dictionary's enumeration order.
 */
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
	[Serializable]
	[XmlRoot( "ChartViews" )]
	public sealed class ChartViewConfigCollection : Dictionary<Guid, ChartViewConfig>, IXmlSerializable
	{
		/// <summary>A type the hidden-string calls name (typeof); it holds nothing.</summary>
		internal sealed class b { }

		/// <summary>
		/// The getter throws KeyNotFoundException when the sensor has no view. The setter adds a
		/// view or replaces the existing one.
		/// </summary>
		public ChartViewConfig this[ Sensor pSensor ]
		{
			get { return base[pSensor.GUID]; }
			set { base[pSensor.GUID] = value; }
		}

		public ChartViewConfigCollection() : base()
		{
			//empty ctor
		}

		/// <summary>
		/// Dictionary implements ISerializable, so this constructor lets binary deserialization of
		/// a [Serializable] subclass rebuild its entries.
		/// </summary>
		private ChartViewConfigCollection( SerializationInfo pSerializationInfo , StreamingContext pStreamingContext ) : base( pSerializationInfo , pStreamingContext )
		{
		}

		public void Add( ChartViewConfig pChartViewConfig )
		{
			if ( pChartViewConfig == null )
			{
				throw ( new ArgumentNullException( "pChartViewConfig" ) );
			}
			// A second view for the same sensor GUID throws ArgumentException instead of replacing
			// the first one.
			base.Add( pChartViewConfig.SensorGuid , pChartViewConfig );
		}

		public Boolean Contains( Sensor pSensor )
		{
			if ( pSensor == null )
			{
				throw ( new ArgumentNullException( "pSensor" ) );
			}

			return ( this.ContainsKey( pSensor.GUID ) );
		}

		#region - IXmlSerializable -

		XmlSchema IXmlSerializable.GetSchema()
		{
			return ( null );
		}

		void IXmlSerializable.ReadXml( XmlReader pReader )
		{
			pReader.MoveToContent();

			if ( pReader.ReadStartElementEX() == true )
			{
				var vSerializer = new XmlSerializer( typeof( ChartViewConfig ) );
				while ( pReader.NodeType != XmlNodeType.EndElement )
				{
					var vChartViewConfig = vSerializer.Deserialize( pReader ) as ChartViewConfig;
					// If a child does not deserialize to a ChartViewConfig, the result is null and
					// Add throws ArgumentNullException. Duplicate GUIDs in the file throw from the
					// base Add.
					this.Add( vChartViewConfig );

					pReader.MoveToContent();
				}
				pReader.ReadEndElement();
			}
		}

		void IXmlSerializable.WriteXml( XmlWriter pWriter )
		{
			var vSerializer = new XmlSerializer( typeof( ChartViewConfig ) );
			this.Values.ForEach( x => vSerializer.Serialize( pWriter , x ) );
		}

		#endregion

	}
}
