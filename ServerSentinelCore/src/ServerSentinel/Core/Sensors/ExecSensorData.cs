/*
 * Holds the result of running an external command as a persisted sensor data row: its captured
 * error and output text and its exit code, plus a parse result and a generator specification that
 * are hidden from display. The GenerateInterface overloads turn a parse result into an instance
 * built by the code generator. ExecSensor.CreateClassSpecifier describes the class from a
 * GeneratedValueList, and CodeGenerator.Instance creates it for the same DataOrigin. Values are
 * then carried over either from this object or from another sensor data object. With no parse
 * result, the object itself is returned unchanged.
 */
using System;
using System.ComponentModel;

using NHibernate.Mapping.Attributes;


using Cysaren.ExtensionMethods;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Utils;
using Cysaren.DataModel.ListView;
using Cysaren.TemplateEngine;
using Cysaren.Utils;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    /// <summary>PseudoSensor ExecSensorData</summary>
    [UnionSubclass(0, ExtendsType = typeof(SensorData))]
    [Key(1, Column = "SensorData_Id")]
    public class ExecSensorData : SensorData, IGenerateSubClassInterface
    {
        #region Property names
        private const string cPropertyErrorStreamContent = "ErrorStreamContent";
        private const string cPropertyOutputStreamContent = "OutputStreamContent";
        private const string cPropertyExitCode = "ExitCode";
        #endregion

        #region Fields: Members

        // ErrorStreamContent
        private string m_ErrorStreamContent;

        // OutputStreamContent
        private string m_OutputStreamContent;

        // ExitCode
        private int m_ExitCode;

        // ParseResult
        private string m_ParseResult;

        // CodeGeneratorSpecification
        private string m_CodeGeneratorSpecification;

        #endregion Fields: Members

        #region Properties: Database

        [Cysaren.TemplateEngine.TemplateEngineSource("ErrorStreamContent", "SensorData")]
        [Cysaren.Utils.LocalizedDisplayName(typeof(ExecSensorData), "ErrorStreamContent")]
        [Cysaren.Utils.LocalizedDescription(typeof(ExecSensorData), "ErrorStreamContent_Description")]
        [Cysaren.DataModel.ListView.ListViewDisplay(typeof(Cysaren.DataModel.ListView.DefaultDefinition))]
        [Cysaren.TemplateEngine.TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
        [PropertyAttribute(Length = 3999)]
        public virtual string ErrorStreamContent
        {
            get { return m_ErrorStreamContent; }
            set
            {
                // A null value is ignored and the earlier text kept; any other text is cut to 3999
                // characters to match the column length.
                if (value == null) return;
                m_ErrorStreamContent = value.Truncate(3999);
            }
        }

        [TemplateEngineSource("OutputStreamContent", "SensorData")]
        [LocalizedDisplayName(typeof(ExecSensorData), "OutputStreamContent")]
        [ListViewDisplay(typeof(OutputStreamContentDefinition))]
        [TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
        [LocalizedDescription(typeof(ExecSensorData), "OutputStreamContent_Description")]
        [PropertyAttribute(Length = 3999)]
        public virtual string OutputStreamContent
        {
            get { return m_OutputStreamContent; }
            set
            {
                // Same rule as ErrorStreamContent: null keeps the old value, longer text is cut to
                // 3999 characters.
                if (value == null) return;
                m_OutputStreamContent = value.Truncate(3999);
            }
        }

        [ImportantProperty]
        [TemplateEngineSource("ExitCode", "SensorData")]
        [LocalizedDisplayName(typeof(ExecSensorData), "ExitCode")]
        [Cysaren.DataModel.ListView.ListViewDisplay(typeof(Cysaren.DataModel.ListView.DefaultDefinition))]
        [Cysaren.TemplateEngine.TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
        [LocalizedDescription(typeof(ExecSensorData), "ExitCode_Description")]
        [PropertyAttribute]
        public virtual int ExitCode 
        {
            get { return m_ExitCode; }
            set { m_ExitCode = value; }
        }

        /// <summary>
        /// The parameterless GenerateInterface reads this string. It is hidden from the property
        /// grid and capped at 2048 characters.
        /// </summary>
        [Visibility(Visibility.None)]
        [ImportantProperty]
        [ReadOnly(true)]
        [PropertyAttribute(Length = 2048)]
        [System.ComponentModel.Browsable(false)]
        public virtual string ParseResult
        {
            get { return m_ParseResult; }
            set { m_ParseResult = value.Truncate(2048); }
        }

        /// <summary>
        /// Hidden from display and capped at 1024 characters, the column length declared in
        /// PropertyAttribute.
        /// </summary>
        [Visibility(Visibility.None)]
        [System.ComponentModel.Browsable(false)]
        [PropertyAttribute(Length = 1024)]
        public virtual string CodeGeneratorSpecification
        {
            get { return m_CodeGeneratorSpecification; }
            set { m_CodeGeneratorSpecification = value.Truncate(1024); }
        }
        #endregion Properties: Database

        #region Member functions: Code generation
        public virtual SensorData GenerateInterface()
        {
            // Uses the stored ParseResult, so it returns this object until a non-empty parse
            // result has been assigned.
            return GenerateInterface(ParseResult);
        }
        public virtual SensorData GenerateInterface(string pResult)
        {
            ExecSensorData extData;
            // A null or empty result produces no new instance; the caller gets this object back.
            if (String.IsNullOrEmpty(pResult)) return this;

            var classSpecifierExec = ExecSensor.CreateClassSpecifier(new GeneratedValueList(pResult));
            extData = Cysaren.DataModel.CodeGeneration.CodeGenerator.Instance.CreateSensorDataInstance(classSpecifierExec, DataOrigin) as ExecSensorData;
            // This object's values are copied into the new instance by this object's runtime type.
            // ApplyData runs after the copy, so anything it sets is not overwritten by the copied
            // values.
            Cysaren.DataModel.Utils.DataOperation.ShallowCopyObject(this, GetType(), extData);
            classSpecifierExec.ApplyData(extData, classSpecifierExec.PropertyDefinitionData);
            return extData;
        }

        /// <summary>
        /// The order here is the reverse of the string overload. Parsed values are applied first,
        /// and then pSensorData's property values are copied over them. Where both set the same
        /// property, for example ExitCode, the value from pSensorData is the one kept.
        /// </summary>
        public virtual SensorData GenerateInterface(GeneratedValueList pResult, SensorData pSensorData)
        {
            // When the value list is null, pSensorData is not read at all and this object is
            // returned.
            if (pResult == null) return this;
            var classSpecifierExec = ExecSensor.CreateClassSpecifier(pResult);
            var currentData = Cysaren.DataModel.CodeGeneration.CodeGenerator.Instance.CreateSensorDataInstance(classSpecifierExec, DataOrigin) as ExecSensorData;

            // The definition data comes from the static GetPropertyDefinitionData on the value
            // list, not from the specifier's PropertyDefinitionData as in the string overload.
            classSpecifierExec.ApplyData(currentData, ClassSpecifierExec.GetPropertyDefinitionData(pResult));
            var properties = pSensorData.GetType().GetProperties();
            foreach (var propertyItem in properties)
            {
                var val = propertyItem.GetValue(pSensorData, null);
                // Properties are matched by name on the new instance's runtime type; names it
                // lacks or cannot write are skipped.
                var property = currentData.GetType().GetProperty(propertyItem.Name);
                if (property != null && property.CanWrite)
                {
                    property.SetValue(currentData, val, null);
                }
            }
            return currentData;
        }
        #endregion Member functions: Code generation
    }
}
