using System;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.Core.Configuration
{
	/// <summary>
	/// Represents a grid-view column configuration.
	/// </summary>
	[XmlRoot("Column")]
	public sealed class ColumnConfig : IXmlSerializable
	{
		private string m_Id;
		private int m_Index;
		private bool m_IsVisible;
		private double m_Width;
		/// <summary>
		/// Gets the identifier.
		/// </summary>
		public string ID
		{
			get { return m_Id; }
		}
		/// <summary>
		/// Gets or sets the index.
		/// </summary>
		public int Index
		{
			get { return m_Index; }
			set { m_Index = value; }
		}
		/// <summary>
		/// Gets or sets a flag indicating whether this column is visible.
		/// </summary>
		public bool IsVisible
		{
			get { return m_IsVisible; }
			set { m_IsVisible = value; }
		}
		/// <summary>
		/// Gets or sets the width.
		/// </summary>
		public double Width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}
		/// <summary>
		/// Prevents a default instance of the <see cref="ColumnConfig"></see> class from being created.
		/// </summary>
		private ColumnConfig() { }
		/// <summary>
		/// Initializes a new instance of the <see cref="ColumnConfig"></see> class.
		/// </summary>
		/// <param name="pId">The identifier.</param>
		public ColumnConfig(string pId)
		{
			m_Id = pId;
		}
		//IXmlSerializable implementation
		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}
		void IXmlSerializable.ReadXml(XmlReader pReader)
		{
			pReader.MoveToContent();
			m_Id = pReader.GetAttribute(this.GetPropertyName<ColumnConfig, String>(x => x.ID));
			if (pReader.ReadStartElementEX())
			{
				pReader.MoveToContent();
				m_Index = pReader.ReadElementContentAsInt();
				m_IsVisible = pReader.ReadElementContentAsBoolean();
				m_Width = pReader.ReadElementContentAsDouble();
				pReader.ReadEndElement();
			}
		}
		void IXmlSerializable.WriteXml(XmlWriter pWriter)
		{
			pWriter.WriteAttributeString(this.GetPropertyName<ColumnConfig, String>(x => x.ID), m_Id);
			pWriter.WriteElementString(this.GetPropertyName<ColumnConfig, Int32>(x => x.Index), m_Index.ToString(CultureInfo.InvariantCulture));
			pWriter.WriteElementString(this.GetPropertyName<ColumnConfig, Boolean>(x => x.IsVisible), m_IsVisible.ToString().ToLowerInvariant());
			pWriter.WriteElementString(this.GetPropertyName<ColumnConfig, Double>(x => x.Width), m_Width.ToString(CultureInfo.InvariantCulture));
		}
	}
}
