/*
 * Holds the grid column layout for one sensor as a collection of ColumnConfig items keyed by their
 * ID, and reads and writes itself as a GridView XML element. WriteXml emits the sensor GUID as an
 * attribute, then one serialized element per column; ReadXml reads that attribute back, then
 * deserializes child elements until it reaches the closing tag.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.ServerSentinel.Core.Configuration
{
    [XmlRoot("GridView")]
    public sealed class GridViewConfig : KeyedCollection<string, ColumnConfig>, IXmlSerializable
    {
        internal const string cPublisherUrlEnglish = "https://www.example.com/en/";
        /// <summary>A type the hidden-string calls name (typeof); it holds nothing.</summary>
        internal sealed class d { }

        #region Private Fields

        private Guid m_SensorGuid;

        #endregion Private Fields



        #region Public Properties

        public Guid SensorGuid
        {
            get
            {
                return m_SensorGuid;
            }
            set
            {
                m_SensorGuid = value;
            }
        }

        #endregion Public Properties



        #region Public Constructors

        public GridViewConfig()
        {
        }

        public GridViewConfig(Sensor pSensor)
        {
            m_SensorGuid = pSensor.GUID;
        }

        #endregion Public Constructors

        /// <summary>
        /// Columns are keyed by ID, so adding a second column with the same ID throws
        /// ArgumentException, also while ReadXml is loading.
        /// </summary>
        protected override string GetKeyForItem(ColumnConfig pItem)
        {
            return pItem.ID;
        }

        #region IXmlSerializable Members

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader pReader)
        {
            pReader.MoveToContent();

            // Sensor Guid
            var GuidAttribute = pReader.GetAttribute(this.GetPropertyName(x => x.SensorGuid));
            if (GuidAttribute != null)
                m_SensorGuid = Guid.Parse(GuidAttribute);

            if (!pReader.ReadStartElementEX())
                return;

            var serializer = new XmlSerializer(typeof(ColumnConfig));

            do
            {
                var Column = serializer.Deserialize(pReader) as ColumnConfig;
                this.Add(Column);
                // MoveToContent skips whitespace between column elements, so the loop test sees
                // either the next column or the GridView end tag.
                pReader.MoveToContent();
            } while (pReader.NodeType != XmlNodeType.EndElement);

            // Consumes the GridView end tag so the outer reader continues after this element.
            pReader.ReadEndElement();
        }

        void IXmlSerializable.WriteXml(XmlWriter pWriter)
        {
            var pWriterLocal = pWriter;
            var guid = Guid.Empty;
            if (!guid.Equals(m_SensorGuid))
                pWriterLocal.WriteAttributeString(this.GetPropertyName(x => x.SensorGuid), m_SensorGuid.ToString());

            var serializer = new XmlSerializer(typeof(ColumnConfig));
            this.Items.ForEach(x => serializer.Serialize(pWriterLocal, x));
        }

        #endregion IXmlSerializable Members
    }
}
