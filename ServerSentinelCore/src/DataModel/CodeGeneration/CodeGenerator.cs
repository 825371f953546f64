using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Cysaren.ServerSentinel.Core.Sensors;
using log4net;
using NHibernate.Linq;
using System.Globalization;
using Cysaren.ServerSentinel.Core.Properties;
using System.Windows.Forms;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;

namespace Cysaren.DataModel.CodeGeneration
{
    /// <summary>
    /// The code generator is able to generate cs code for type specifications. 
    /// It is able to process sensordata definition specification and can 
    /// generate code for a class that implements the sensordata interface
    /// the specified type name.
    /// If the type specification is new to the code gerenator, new source 
    /// code will be generated compiled and loaded to memory.
    /// If the type has been already created, than the given type is
    /// reused from the cache.
    /// </summary>
    public class CodeGenerator
    {
        public static CodeGenerator Instance
        {
            get
            {
                lock (m_InstanceLock)
                {
                    if (m_Instance == null)
                        m_Instance = new CodeGenerator();
                    return m_Instance;
                }
            }
        }
        public static bool CodeGenerationExceptionOccured { get; set; }
        private static readonly ILog logger = LogManager.GetLogger(typeof(CodeGenerator));
        private static CodeGenerator m_Instance;
        private static readonly object m_InstanceLock = new object();
        // caches the generated code and assemblies.
        private readonly Dictionary<string, IClassSpecifier> m_CodeGeneratorCache = new Dictionary<string, IClassSpecifier>();

        // disabling the default constructor.
        private CodeGenerator()
        {

        }


        /// <summary>
        /// Returns an instance of the class using the dynamic type
        /// creation. For a given class specificaton the stored infromation
        /// is analyzed and an instance of type is generated. The type is based on the
        /// definition. There is only one type for one definition. For different
        /// definitions different types are generated.
        /// Based on a given type definition a new instance of a class 
        /// will be created. A type will be created only during the first access
        /// during the whole lifetime of the server process.
        /// All operations related to the creation of
        /// types has to be performed under a lock of the m_CodeGeneratorCache dictionary.
        /// The singleton design pattern is relaxed on purpose, because we might want
        /// more than one instance of the code generator in the future in case we would
        /// like to insulate more than one domain using a codegenerator.
        /// 
        /// </summary>
        /// <param name="pSensorDataSpecifier"></param>
        /// <param name="pDataOrigin"></param>
        /// <returns></returns>
        public SensorData CreateSensorDataInstance(IClassSpecifier pSensorDataSpecifier, Sensor pDataOrigin )
        {
            SensorData result = null;
            try
            {
                var typeName = pSensorDataSpecifier.TypeNameFull;

                // If the lock is being held by another thread, it waits.
                lock (m_CodeGeneratorCache)
                {
                    // If the type specification is not known to the CodeGenerator
                    // it acquires a new type using CodeCompiler.
                    if (!m_CodeGeneratorCache.ContainsKey(typeName))
                    {
                        try
                        {
                            CodeCompiler.CompileSensorData(pSensorDataSpecifier);
                            m_CodeGeneratorCache.Add(pSensorDataSpecifier.TypeNameFull, pSensorDataSpecifier);

                        }
                        catch (CodeGenerationException ex)
                        {
                            HandleCodeGenerationException(ex);

                        }
                    }
                }
                // creating an instance of the given type typename from the related assembly.
                result = ExecutionHost.CreateInstance<SensorData>(typeName);
                // the creation of the instance failed with an unexpected reason.
                if (result == null)
                    throw new CodeGenerationException(String.Format(CultureInfo.CurrentCulture, Resources.LLogUnknownTypeErrorMessage, typeName));
                result.DataOrigin = pDataOrigin;
            }
            catch (Exception ex)
            {

                logger.ErrorFormat(CultureInfo.CurrentCulture, ex.Message);
                if (CodeGenerationExceptionOccured)
                    result = new SensorData();
                else
                    throw;
            }
            return result;
        }

        /// <summary>
        /// Returns an instance of sensor data based on the specification of
        /// sensor object. It handles the difference between fixed and dynamically
        /// created sensordata for a particular sensor.
        /// </summary>
        /// <param name="pSensor"></param>
        /// <returns></returns>
        public static SensorData CreateSensorDataInstance(Sensor pSensor)
        {
            var sensorData = pSensor as IUseCodeGeneration;
            if (sensorData != null)
            {
                if (sensorData.ClassSpecifier != null)
                    return Instance.CreateSensorDataInstance(sensorData.ClassSpecifier, pSensor );
                return null;
            }

            var sensorDataWithCodeGenerator = pSensor.SensorData as IGenerateSubClassInterface;

            if (sensorDataWithCodeGenerator != null)
            {
                if (string.IsNullOrEmpty(sensorDataWithCodeGenerator.CodeGeneratorSpecification))
                {
                    try
                    {
                        using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
                        using (var t = session.BeginTransaction())
                        {
                            var sensorDataTask = session.Query<SensorData>().Where(j => j.DataOrigin.Id == pSensor.Id).First();
                            return (sensorDataTask as IGenerateSubClassInterface).GenerateInterface();
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.ErrorFormat(CultureInfo.CurrentCulture, Resources.LLogCreateSensorDataFailed, pSensor.Id, ex.Message);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns all generated classes deriving from the given class.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pBaseType"></param>
        /// <returns></returns>
        public List<T> GetDataTypeDerivingFrom<T>(Type pBaseType)
            where T:IClassSpecifier
        {
            List<T> result = new List<T>();
            lock (m_CodeGeneratorCache)
            {
                
                foreach (var item in m_CodeGeneratorCache.Values)
                {
                    if (pBaseType.IsInstanceOfType(item))
                    {
                        result.Add((T)item);
                    }
                }
            }
            return result;
        }

        public static void HandleCodeGenerationException(Exception pException)
        {
            // For the first time let the user know about the exception
            // and restart the application to give him a chance to recover.
            if (!CodeGenerationExceptionOccured)
            {
                CodeGenerationExceptionOccured = true;
                MessageBox.Show(String.Format(CultureInfo.CurrentCulture, 
                   Resources.ApplicationRestartText,
                      Resources.LLogCodeGenException, pException.Message)
                    , Resources.ApplicationRestart, MessageBoxButtons.OK, MessageBoxIcon.Information);
                CodeGenerationExceptionOccured = false;
                Environment.Exit(-1);
            }
        }
        /// <summary>
        /// Deregisters a datatype to allow the creation of a new
        /// datatype eventually with a new defintion. This will be used
        /// during the replacing and removing an older assembly.
        /// </summary>
        /// <param name="pTypespecifier"></param>
        public void DeregisterDatatype( IClassSpecifier pTypespecifier)
        {
            lock (m_CodeGeneratorCache)
            {
                while (m_CodeGeneratorCache.ContainsKey(pTypespecifier.TypeNameFull))
                {
                    m_CodeGeneratorCache.Remove(pTypespecifier.TypeNameFull);
                }
            }
        }

    }
}
