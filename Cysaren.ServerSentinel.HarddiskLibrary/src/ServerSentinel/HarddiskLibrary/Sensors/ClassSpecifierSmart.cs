using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.HarddiskLibrary.Resources;

namespace Cysaren.ServerSentinel.HarddiskLibrary.Sensors
{
	/// <summary>
	/// Specifikationsklass för smartresultat.
	/// </summary>
	public class ClassSpecifierSmart :
		ClassSpecifierBase
	{
		internal static readonly byte[] ႷႰ = new byte[204];
		#region Constructors

		/// <summary>
		/// Returnerar en instance av <see cref="ClassSpecifierSmart"/>.
		/// </summary>
		/// <param name="pTypeName">Namn på klassen.</param>
		/// <param name="pResult">Resultatet från anropet som skallgöras.</param>
		public ClassSpecifierSmart(string pTypeName, string pResult)
			: base(pTypeName)
		{
			m_Result = pResult;
			BaseType = typeof(SmartSensorData);
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Skapar propertyn.
		/// </summary>
		public override IEnumerable<PropDef> PropertyDefinitionData
		{
			get
			{
				if (m_PropertyDefinitions == null)
				{
					m_PropertyDefinitions = GetPropertyDefinitionData(new GeneratedValueList(m_Result));
				}

				return m_PropertyDefinitions;
			}
		}

		/// <summary>
		/// Returnerar lokaliserad beskrivning för given egenskap
		/// </summary>
		/// <param name="pPropertyDefinition"></param>
		/// <returns></returns>
		public override string DescriptionOf(PropDef pPropertyDefinition)
		{
			string description;
			description = RemoteResourceHelper.RemoteResourceInstance.GetString(pPropertyDefinition.Name + "Description");
			if (description != null) return description;
			else return string.Empty;
		}

		/// <summary>
		/// Returnerar lokaliserat visningsnamn för angiven egenskap
		/// </summary>
		/// <param name="pPropertyDefinition"></param>
		/// <returns></returns>
		public override string DisplayNameOf(PropDef pPropertyDefinition)
		{
			string displayName;
			displayName = RemoteResourceHelper.RemoteResourceInstance.GetString(pPropertyDefinition.Name);
			if (!string.IsNullOrEmpty(displayName)) return displayName;
			else return pPropertyDefinition.Name;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Skapar <see cref="ClassSpecifierSmart"/> från givet meddelande.
		/// </summary>
		/// <param name="pMessage">Meddelande som skall omvandlas till <see cref="ClassSpecifierSmart"/>.</param>
		/// <returns>Returnerar <see cref="ClassSpecifierSmart"/>.</returns>
		public static ClassSpecifierSmart CreateClassSpecifier(GeneratedValueList pMessage)
		{
			var className = string.Empty;
			foreach (GeneratedValue val in pMessage)
			{
				className = className + @"_" + val.Key + @"_" + val.Type;
			}
			using (MD5 md5 = MD5.Create())
			{
				md5.Initialize();
				byte[] hash = md5.ComputeHash(new ASCIIEncoding().GetBytes(className));
				var sb = new StringBuilder(SmartSensor.ClassspecifierSmartPrefix.Length + 1 + (md5.HashSize >> 3));
				sb.Append(SmartSensor.ClassspecifierSmartPrefix);
				foreach (byte b in hash)
				{
					sb.Append(string.Format(CultureInfo.CurrentCulture, @"{0:x2}", b));
				}
				return new ClassSpecifierSmart(sb.ToString(), pMessage.ToString());
			}
		}

		/// <summary>
		/// Skapar <see cref="PropDef"/>-data för angivet värde.
		/// </summary>
		/// <param name="pValue">Värde.</param>
		/// <returns>Returnerar <see cref="PropDef"/>-data för angivet värde.</returns>
		public static List<PropDef> GetPropertyDefinitionData(GeneratedValueList pValue)
		{
			var result = new List<PropDef>();
			PropDef propertyDefinitionData;
			foreach (GeneratedValue value in pValue)
			{
				propertyDefinitionData = new PropDef();
				propertyDefinitionData.Name = value.Key;
				propertyDefinitionData.Type = value.Type;
				propertyDefinitionData.Value = value.Value;
				result.Add(propertyDefinitionData);
			}

			return result;
		}
		#endregion

		#region Members

		private readonly string m_Result;
		private List<PropDef> m_PropertyDefinitions;

		#endregion
	}
}
