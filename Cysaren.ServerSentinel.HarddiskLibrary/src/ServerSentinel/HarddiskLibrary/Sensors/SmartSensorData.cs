using System;
using System.ComponentModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.HarddiskLibrary.Sensors
{
	/// <summary>
	/// Klass för smartresultat.
	/// </summary>
	[UnionSubclass(0, ExtendsType = typeof(SensorData))]
	[Key(1, Column = "SensorData_Id")]
	public class SmartSensorData :
		SensorData,
		IGenerateSubClassInterface
	{
		internal static readonly byte[] ႥႤ = new byte[105];
		#region Properties

		/// <summary>
		/// Resultat byts från DiskCheckSmart.
		/// </summary>
		[LocalizedDisplayName(typeof(SmartSensorData), cPropertyResult)]
		[LocalizedDescription(typeof(SmartSensorData), cPropertyResult)]
		[TemplateEngineSource(typeof(SmartSensorData), cPropertyResult, @"SensorData")]
		[TemplateEngineToolStripIcon("book16")]
		[ImportantProperty]
		[Visibility(Cysaren.DataModel.Attributes.Visibility.Expert)]
		[Browsable(false)]
		[ReadOnly(true)]
		public virtual string Result
		{
			get
			{
				return ResultBytes == null ?
					(null) : System.Text.Encoding.Unicode.GetString(ResultBytes);
			}
			set
			{
				ResultBytes = System.Text.Encoding.Unicode.GetBytes(value);
			}
		}

		#region Hidden

		/// <summary>
		/// Resultat byts från DiskCheckSmart.
		/// </summary>
		[PropertyAttribute(Type = "BinaryBlob")]
		[Visibility(Cysaren.DataModel.Attributes.Visibility.Expert)]
		[Browsable(false)]
		public virtual byte[] ResultBytes
		{
			get;
			set;
		}

		#endregion

		#endregion
		#region Methods

		/// <summary>
		/// Generates sensordata-object from internal properties.
		/// </summary>
		/// <returns>Sensordata-object with values set.</returns>
		public virtual SensorData GenerateInterface()
		{
			return GenerateInterface(Result);
		}

		/// <summary>
		/// Generates sensordata-object from internal properties.
		/// </summary>
		/// <returns>Sensordata-object with values set.</returns>
		public virtual SensorData GenerateInterface(string pResult)
		{
			// Generera sensordata
			if (String.IsNullOrEmpty(pResult))
			{
				return this;
			}
			ClassSpecifierSmart classspecifier = ClassSpecifierSmart.CreateClassSpecifier(new GeneratedValueList(pResult));
			var sensorData = CodeGenerator.Instance.CreateSensorDataInstance(classspecifier, DataOrigin) as SmartSensorData;
			DataOperation.ShallowCopyObject<SensorData>(this, sensorData);

			// Sätt alla värden i sensordata med correspondimg property för klassen/sensorn.
			classspecifier.ApplyData(sensorData, classspecifier.PropertyDefinitionData);
			return sensorData;
		}

		/// <summary>
		/// Spellagrings-strängen för dynamiskt skapad specificerare.
		/// </summary>
		[PropertyAttribute(Length = 1024)]
		[Visibility(Cysaren.DataModel.Attributes.Visibility.Expert)]
		[Browsable(false)]
		public virtual string CodeGeneratorSpecification
		{
			get { return m_CodeGeneratorSpecification; }
			set { m_CodeGeneratorSpecification = value.Truncate(1024); }
		}

		#endregion

		#region Members
		/// <summary>
		/// Egenskapsnamn för propertyn <see cref="Result"/>.
		/// </summary>
		public const string cPropertyResult = @"Result";
		private string m_CodeGeneratorSpecification;
		#endregion
	}
}
