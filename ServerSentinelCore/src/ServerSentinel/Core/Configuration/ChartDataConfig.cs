/*
 * Holds one chart series entry, an ID and a visibility flag, and turns it into a Data element and
 * back. The ID goes into an attribute, and IsVisible goes into a child element.
 */
using Cysaren.ExtensionMethods;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.Core.Configuration
{
	[XmlRoot( "Data" )]
	public sealed class ChartDataConfig : IXmlSerializable
	{
		private String m_Id;
		private Boolean m_IsVisible;

		public String ID { get { return m_Id; } }
		public Boolean IsVisible { get { return m_IsVisible; } set { m_IsVisible = value; } }

		private ChartDataConfig() : base()
		{
			//empty ctor needed for serializer
		}

		public ChartDataConfig( String pId ) : this()
		{
			m_Id = pId;
		}

		#region - IXmlSerializable -

		XmlSchema IXmlSerializable.GetSchema()
		{
			return ( null );
		}

		void IXmlSerializable.ReadXml( XmlReader pReader )
		{
			pReader.MoveToContent();

			// The attribute name comes from GetPropertyName on ID. WriteXml uses the same call, so
			// the names used for reading and writing stay matched.
			m_Id = pReader.GetAttribute( this.GetPropertyName( x => x.ID ) );

			// The visibility child is read only when ReadStartElementEX returns true.
			if ( pReader.ReadStartElementEX() == true )
			{
				m_IsVisible = pReader.ReadElementContentAsBoolean();
			}
			pReader.ReadEndElement();
		}

		void IXmlSerializable.WriteXml( XmlWriter pWriter )
		{
			pWriter.WriteAttributeString( this.GetPropertyName( x => x.ID ), m_Id );
			// Boolean.ToString gives "True" or "False". Lowercasing gives "true" or "false", which
			// ReadElementContentAsBoolean parses as an xsd boolean.
			pWriter.WriteElementString( this.GetPropertyName( x => x.IsVisible ), m_IsVisible.ToString().ToLowerInvariant() );
		}

		#endregion

	}
}
