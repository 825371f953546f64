/*
 * Holds persisted SNMP sensor data and turns its raw result into an instance of a generated
 * subclass whose properties are defined by ClassSpecifierSnmp. The result text is kept as a UTF-16
 * byte blob, and Result converts to and from it. The string overload of GenerateInterface copies
 * this object's SensorData state into the new instance, while the list overload copies same-named
 * writable properties from another sensor data object by reflection. ResultList and DeleteEntries
 * read or remove the OID references stored for a sensor data id.
 */
using System;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Globalization;
using System.Reflection;
using System.Text;

using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Sensors.Snmp;
using Cysaren.DataModel.Sensors.Snmp.Controls;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.TemplateEngine;
using Cysaren.Utils;

using log4net;

using NHibernate;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.NetworkLibrary.Sensors
{
    /// <summary>
    /// Overall Sensor Data
    /// </summary>
    [UnionSubclass(0, ExtendsType = typeof(SensorData))]
    [Key(1, Column = "SensorData_Id")]
    public class SnmpSensorData : SensorData, IGenerateSubClassInterface, IMergeGenerator
    {
        public const string cPropertyResult = "Result";

        /// <summary>
        /// Snmp result
        /// </summary>
        [Browsable(false), Visibility(Visibility.Hidden)]
        [LocalizedDescription(typeof(SnmpSensorData), cPropertyResult)]
        [LocalizedDisplayName(typeof(SnmpSensorData), cPropertyResult)]
        [ReadOnly(true)]
        [TemplateEngine.TemplateEngineSource(typeof(SnmpSensorData), cPropertyResult, "SensorData")]
        [TemplateEngine.TemplateEngineToolStripIcon("book16")]
        [ImportantProperty]
        public virtual string Result
        {
            get
            {
                // Encoding.Unicode is UTF-16, so each character takes at least two bytes in the
                // blob; null stays null in both directions.
                Byte[] lResultBytes = ResultBytes;
                return lResultBytes != null ? Encoding.Unicode.GetString(lResultBytes) : null;
            }
            set { ResultBytes = value != null ? Encoding.Unicode.GetBytes(value) : null; }
        }

        /// <summary>
        /// Carries the BinaryBlob Property mapping; Result has no mapping attribute of its own and
        /// only converts to and from these bytes.
        /// </summary>
        [Property(Type = "BinaryBlob")]
        [Visibility(Visibility.Hidden)]
        [Browsable(false)]
        public virtual Byte[] ResultBytes { get; set; }

        private string m_CodeGeneratorSpecification;
        /// <summary>
        /// Contains the command for the sensor code generation
        /// </summary>
        [Browsable(false), Visibility(Visibility.Hidden)]
        [Property(Length = 1024)]
        public virtual string CodeGeneratorSpecification
        {
            get { return m_CodeGeneratorSpecification; }
            // Cut to 1024 characters to match the mapped column length.
            set { m_CodeGeneratorSpecification = value.Truncate(1024); }
        }

        /// <summary>
        /// Generate a real sensor data instance.
        /// </summary>
        /// <returns>The real sensor data.</returns>
        public virtual SensorData GenerateInterface()
        {
            return GenerateInterface(Result);
        }

        public virtual SensorData GenerateInterface(string pResult)
        {
            // With no result text there is nothing to generate, so the object itself is returned
            // unchanged.
            if (String.IsNullOrEmpty(pResult))
                return this;
            var lSpecifier = SnmpSensor.CreateClassSpecifier(new GeneratedValueList(pResult));
            // The as cast gives null if the created instance is not an SnmpSensorData.
            var lReturnValue = CodeGenerator.Instance.CreateSensorDataInstance(lSpecifier, DataOrigin) as SnmpSensorData;
            // State is copied through the SensorData view first, then ApplyData sets the
            // OID-derived properties on top.
            DataOperation.ShallowCopyObject<SensorData>(this, lReturnValue);
            lSpecifier.ApplyData(lReturnValue, lSpecifier.PropertyDefinitionData);

            return lReturnValue;
        }

        public virtual SensorData GenerateInterface(GeneratedValueList pResult, SensorData pSensorData)
        {
            // Only null returns early; unlike the string overload, an empty list still produces a
            // generated instance.
            if (pResult == null)
                return this;
            var lSpecifier = SnmpSensor.CreateClassSpecifier(pResult);
            var lReturnValue = CodeGenerator.Instance.CreateSensorDataInstance(lSpecifier, DataOrigin) as SnmpSensorData;
            // A fresh definition list built from pResult is passed rather than the specifier's own
            // cached list.
            lSpecifier.ApplyData(lReturnValue, DataModel.Sensors.Snmp.ClassSpecifierSnmp.GetPropertyDefinitionData(pResult));

            // Properties are read from pSensorData's runtime type and matched by name on the new
            // instance, skipping missing or read-only ones. Because this runs after ApplyData, a
            // matching property on pSensorData overwrites the value ApplyData set.
            var lProperties = pSensorData.GetType().GetProperties();
            foreach (var currentDataProperty in lProperties)
            {
                // Exceptions thrown inside a getter or setter arrive as TargetInvocationException
                // and are swallowed, so one failing property does not stop the rest.
                try
                {
                    var lValue = currentDataProperty.GetValue(pSensorData, null);
                    var lPropertyInfo = lReturnValue.GetType().GetProperty(currentDataProperty.Name);
                    if (lPropertyInfo == null)
                        continue;
                    if (!lPropertyInfo.CanWrite)
                        continue;
                    lPropertyInfo.SetValue(lReturnValue, lValue, null);
                }
                catch (TargetInvocationException)
                {
                }
                catch (NotImplementedException)
                {
                }
            }
            return lReturnValue;
        }

        /// <summary>
        /// Builds the list from the id passed in, not from this object's Id.
        /// </summary>
        public virtual GeneratedValueList ResultList(long pID)
        {
            var lReturnValue = new GeneratedValueList();

            foreach (var currentSnmpSensorOID in OIDReferenceAccess.GetAllOIDForSensorData(pID))
            {
                // Each entry gets the stored OID and type only; its value is left unset.
                var lGeneratedValue = new GeneratedValue { Key = currentSnmpSensorOID.ObjectIdentifier };
                lGeneratedValue.Type = currentSnmpSensorOID.ObjectType;
                lReturnValue.Add(lGeneratedValue);
            }
            return lReturnValue;
        }

        public virtual bool KeyEquals(string pValueA, string pValueB)
        {
            // Compares the keys as GeneratedValue instances rather than as plain strings.
            return GeneratedValue.Equals(new GeneratedValue(pValueA), new GeneratedValue(pValueB));
        }

        public virtual void DeleteEntries(ISession pSession)
        {
            // Deletes every OID reference stored for this object's Id; any failure is logged with
            // its message and rethrown unchanged.
            try
            {
                foreach (var currentOIDReference in OIDReferenceAccess.GetAllOIDForSensorData(Id))
                {
                    pSession.Delete(currentOIDReference);
                }
            }
            catch (Exception exc)
            {
                logger.ErrorFormat(CultureInfo.CurrentCulture, NetworkLibrary_SensorData_DeleteAllData_Error_resX, exc.Message);
                throw;
            }
        }
        public virtual void DeleteEntries(IStatelessSession pSession)
        {
            // Same deletion through a stateless session, logged with its own message on failure.
            try
            {
                foreach (var currentOIDReference in OIDReferenceAccess.GetAllOIDForSensorData(Id))
                {
                    pSession.Delete(currentOIDReference);
                }
            }
            catch (Exception exc)
            {
                logger.ErrorFormat(CultureInfo.CurrentCulture, NetworkLibrary_SensorData_DeleteAllStatelessSessionData_Error_resX, exc.Message);
                throw;
            }
        }
        /// <summary>
        /// Shared by both DeleteEntries overloads.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(SnmpSensorData));
        private const string NetworkLibrary_SensorData_DeleteAllData_Error_resX = "The OID references of the sensor data could not be deleted: {0}";
        private const string NetworkLibrary_SensorData_DeleteAllStatelessSessionData_Error_resX = "The OID references of the sensor data could not be deleted (stateless session): {0}";
    }
}
