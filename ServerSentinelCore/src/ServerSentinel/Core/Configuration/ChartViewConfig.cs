/*
 * Holds one sensor's chart view: the sensor's name and GUID, plus its series entries. Each entry
 * is looked up by its ID. On XML read, the name and GUID come from attributes. After that, each
 * child Data element is deserialized through ChartDataConfig's own XML handling and added in
 * document order. Writing goes the other way and emits the series in the collection's order.
 */
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Sensors;
using System;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.Core.Configuration
{
	[XmlRoot( "ChartView" )]
	public sealed class ChartViewConfig : KeyedCollection<string, ChartDataConfig>, IXmlSerializable
	{
		public string Name { get; private set; }
		public Guid SensorGuid { get; private set; }

		public ChartViewConfig() : base()
		{
			//empty ctor
		}

		/// <summary>
		/// Copies the sensor's Name and GUID at this moment, so later changes to the sensor are not
		/// reflected here.
		/// </summary>
		public ChartViewConfig( Sensor pSensor ) : this()
		{
			Name = pSensor.Name;
			SensorGuid = pSensor.GUID;
		}

		/// <summary>
		/// Each series is keyed by its ID, so adding two series with the same ID throws
		/// ArgumentException.
		/// </summary>
		protected override string GetKeyForItem( ChartDataConfig pItem )
		{
			return pItem.ID;
		}

		#region - IXmlSerializable -

		XmlSchema IXmlSerializable.GetSchema()
		{
			return ( null );
		}

		void IXmlSerializable.ReadXml( XmlReader pReader )
		{
			pReader.MoveToContent();

			String vSensorGuidString;

			Name = pReader.GetAttribute( this.GetPropertyName( x => x.Name ) );
			vSensorGuidString = pReader.GetAttribute( this.GetPropertyName( x => x.SensorGuid ) );
			// A missing GUID attribute makes Guid.Parse throw ArgumentNullException, and a
			// malformed one makes it throw FormatException, so the view fails to load.
			SensorGuid = Guid.Parse( vSensorGuidString );

			if ( pReader.ReadStartElementEX() == true )
			{
				var vSerializer = new XmlSerializer( typeof( ChartDataConfig ) );
				// MoveToContent after each child skips whitespace, so this check sees either the
				// next Data element or the closing ChartView tag.
				while ( pReader.NodeType != XmlNodeType.EndElement )
				{
					var vChartDataConfig = vSerializer.Deserialize( pReader ) as ChartDataConfig;

					this.Add( vChartDataConfig );

					pReader.MoveToContent();
				}
				pReader.ReadEndElement();
			}
		}

		void IXmlSerializable.WriteXml( XmlWriter pWriter )
		{
			pWriter.WriteAttributeString( this.GetPropertyName( x => x.Name ), this.Name );
			pWriter.WriteAttributeString( this.GetPropertyName( x => x.SensorGuid ), this.SensorGuid.ToString() );

			var vSerializer = new XmlSerializer( typeof( ChartDataConfig ) );
			this.Items.ForEach( x => vSerializer.Serialize( pWriter, x ) );
		}

		#endregion

	}
}
