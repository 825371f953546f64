/*
 * Builds, compiles and caches a query object for each sensor data type, each implementing
 * IQuerySensorData. CachedFactory turns the requested type into a cache key and returns the cached
 * instance if there is one. Otherwise it calls CreateQuerySensorDataInstance, which runs
 * GenerateCode, then CreateExecutionClass, then CompileInMemory, then the shared ExecutionHost.
 * CreateExecutionClass turns the two query templates into method bodies by replacing {SensorData}
 * with the type's full name. When the type fails the interface check or compilation fails, the
 * shared DefaultQuerySensorData is returned and nothing is added to the cache.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cysaren.ServerSentinel.Core.Configuration;
using Microsoft.CSharp;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.ServerSentinel.Core.Sensors;
using log4net;
using NHibernate;

using System.IO;
using System.Data;

namespace Cysaren.DataModel.Management
{
    public static class QuerySensorData
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(QuerySensorData));

        //use a dictionary to map sensor data types to query sensor data instances
        private static readonly Dictionary<Type, IQuerySensorData> m_QueryDictionary = new Dictionary<Type, IQuerySensorData>();

        /// <summary>
        /// Returns the cache dictionary itself, not a copy; CachedFactory locks on this same object
        /// for each lookup and insert it performs.
        /// </summary>
        public static Dictionary<Type, IQuerySensorData> QueryDictionary
        {
            get
            {
                return m_QueryDictionary;
            }
        }

        /// <summary>
        /// Backing field for the fallback query object, set on first access of
        /// DefaultQuerySensorData and reused afterwards.
        /// </summary>
        private static IQuerySensorData m_DefaultQuerySensorData;

        /// <summary>
        /// Fallback returned when the type chain has no IGenerateSubClassInterface type or when
        /// generating or compiling the query class yields no instance.
        /// </summary>
        public static IQuerySensorData DefaultQuerySensorData
        {
            get
            {
                if(m_DefaultQuerySensorData == null)
                {
                    m_DefaultQuerySensorData = new DefaultQuerySensorData();
                }
                return m_DefaultQuerySensorData;
            }
        }

        /// <summary>
        /// One host is shared by every compiled query class; each new assembly is registered into
        /// it before an instance is requested.
        /// </summary>
        private static ExecutionHost m_ExecutionHost;

        private static ExecutionHost ExecutionHost
        {
            get
            {
                if(m_ExecutionHost == null)
                {
                    m_ExecutionHost = new ExecutionHost();
                }
                return m_ExecutionHost;
            }
        }

        /// <summary>
        /// Resolves a sensor data type to its query object, generating and compiling code only on
        /// the first request for a given key; later calls with the same key return the same
        /// instance.
        /// </summary>
        public static IQuerySensorData CachedFactory(Type pSensorDataDatatype)
        {
            // Steps up exactly one level, so a generated subclass and the class it extends share
            // one cache entry and one compiled query class.
            if (typeof(ICompilerServiceGenerated).IsAssignableFrom(pSensorDataDatatype)) // a generated class is stored as the class it extends
                pSensorDataDatatype = pSensorDataDatatype.BaseType;
            Type senDatDatatype = pSensorDataDatatype;
            
            // Only logs; the fallback decision itself is made after the loop below.
            if (!typeof(IGenerateSubClassInterface).IsAssignableFrom(senDatDatatype)) //no Cysaren.DataModel interface support?
            {
                logger.Info("Type does not support the IGenerateSubClassInterface. Creating default QuerySensorData");
            }

            // Walks up the base chain while the interface check fails, keeping in
            // pSensorDataDatatype the type checked just before senDatDatatype; reaching null means
            // no type in the chain passed.
            while (senDatDatatype != null && !typeof(IGenerateSubClassInterface).IsAssignableFrom(senDatDatatype)) //loop in case of extended SensorData class
            {
                pSensorDataDatatype = senDatDatatype;
                senDatDatatype = pSensorDataDatatype.BaseType;
            }

            // The default is returned without caching, so this path repeats the walk on every call
            // for such a type.
            if (senDatDatatype == null)
            {
                return DefaultQuerySensorData;
            }

            // The whole check, compile and add sequence runs under the lock, so two threads asking
            // for the same new type cannot both compile it or both call Add with the same key.
            lock (QueryDictionary) //synchronize dictionary access
            {
                try
                {
                    if (QueryDictionary.ContainsKey(pSensorDataDatatype))
                    {
                        //return from cache
                        return QueryDictionary[pSensorDataDatatype];
                    }
                    else
                    {
                        // generate code only if not yet cached
                        IQuerySensorData querySensorData = CreateQuerySensorDataInstance(pSensorDataDatatype);
                        // A failed compile leaves the cache untouched, so the next request for
                        // this type retries generation instead of reusing the default.
                        if (querySensorData != null)
                        {
                            QueryDictionary.Add(pSensorDataDatatype, querySensorData);
                        }
                        else
                        {
                            return DefaultQuerySensorData;
                        }

                        return querySensorData; //return dynamically generated QuerySensorData.cs
                    }
                }
                catch (KeyNotFoundException keyNotFoundException)
                {
                    // Same create-and-cache path as the miss branch above, taken if a lookup
                    // raises KeyNotFoundException.
                    IQuerySensorData querySensorData = CreateQuerySensorDataInstance(pSensorDataDatatype);
                    if (querySensorData != null)
                    {
                        QueryDictionary.Add(pSensorDataDatatype, querySensorData);
                    }
                    else
                    {
                        return DefaultQuerySensorData;
                    }

                    return querySensorData; //return dynamically generated QuerySensorData.cs
                }
            }
        }

        /// <summary>
        /// Method body text for the generated QuerySensorData method; it names the parameters
        /// declared in CreateExecutionClass, so renaming either side breaks the compile. Rows match
        /// on the sensor's Id, the from bound is inclusive and the to bound exclusive. For example,
        /// from 10:00 to 11:00 keeps a 10:00 row but drops an 11:00 one. Results are newest first,
        /// and a limit of 0 or less returns every match.
        /// </summary>
        const string cSensorDataQuery = @"
            IOrderedQueryable<{SensorData}> query;
            IOrderedQueryable finalQuery;

            if (sensorDataDateFrom != null && sensorDataDateTo != null)
            {
                //select all inbetween the specified dates
                query = from sensorData in session.Query<{SensorData}>()
                        where (sensorData.DataOrigin.Id == sensorDataFilter.Id && sensorData.CheckTime >= sensorDataDateFrom.Value && sensorData.CheckTime < sensorDataDateTo.Value)
                        orderby sensorData.CheckTime descending
                        select sensorData;
            }
            else if (sensorDataDateFrom != null)
            {
                //select all after a certain date
                query = from sensorData in session.Query<{SensorData}>()
                        where (sensorData.DataOrigin.Id == sensorDataFilter.Id && sensorData.CheckTime >= sensorDataDateFrom.Value)
                        orderby sensorData.CheckTime descending
                        select sensorData;
            }
            else if (sensorDataDateTo != null)
            {
                //select all before a certain date
                query = from sensorData in session.Query<{SensorData}>()
                        where (sensorData.DataOrigin.Id == sensorDataFilter.Id && sensorData.CheckTime < sensorDataDateTo.Value)
                        orderby sensorData.CheckTime descending
                        select sensorData;
            }
            else
            {   //select all
                query = from sensorData in session.Query<{SensorData}>()
                        where sensorData.DataOrigin.Id == sensorDataFilter.Id
                        orderby sensorData.CheckTime descending
                        select sensorData;
            }
            if (sensorDataLimit > 0)
            {
                finalQuery = (IOrderedQueryable)query.Take(sensorDataLimit);
            }
            else
            {
                finalQuery = (IOrderedQueryable)query;
            }

            return finalQuery;";

        /// <summary>
        /// Body for QuerySensorDataAsList: it compares DataOrigin to the sensor entity itself
        /// rather than its Id, reads the limit from pSensorDataLimit, and runs the query at once by
        /// casting each row to SensorData and building a List.
        /// </summary>
        const string cSensorDataQueryList = @"
            IOrderedQueryable<{SensorData}> query;
            IOrderedQueryable finalQuery;

            if (sensorDataDateFrom != null && sensorDataDateTo != null)
            {
                //select all inbetween the specified dates
                query = from sensorData in session.Query<{SensorData}>()
                        where (sensorData.DataOrigin == sensorDataFilter && sensorData.CheckTime >= sensorDataDateFrom.Value && sensorData.CheckTime < sensorDataDateTo.Value)
                        orderby sensorData.CheckTime descending
                        select sensorData;
            }
            else if (sensorDataDateFrom != null)
            {
                //select all after a certain date
                query = from sensorData in session.Query<{SensorData}>()
                        where (sensorData.DataOrigin == sensorDataFilter && sensorData.CheckTime >= sensorDataDateFrom.Value)
                        orderby sensorData.CheckTime descending
                        select sensorData;
            }
            else if (sensorDataDateTo != null)
            {
                //select all before a certain date
                query = from sensorData in session.Query<{SensorData}>()
                        where (sensorData.DataOrigin == sensorDataFilter && sensorData.CheckTime < sensorDataDateTo.Value)
                        orderby sensorData.CheckTime descending
                        select sensorData;
            }
            else
            {   //select all
                query = from sensorData in session.Query<{SensorData}>()
                        where sensorData.DataOrigin == sensorDataFilter
                        orderby sensorData.CheckTime descending
                        select sensorData;
            }
            if (pSensorDataLimit > 0)
                   return query.Take(pSensorDataLimit).Cast<SensorData>().ToList();
            else
                   return query.Cast<SensorData>().ToList();";

        /// <summary>
        /// Generates, compiles and instantiates the query class for one type, or returns null when
        /// compilation fails. For a type named CpuSensorData the class is
        /// Cysaren.DataModel.QuerySensorDataCpuSensorData.
        /// </summary>
        public static IQuerySensorData CreateQuerySensorDataInstance(Type pSensorDataDatatype)
        {
            String executionClassNameSpace = "Cysaren.DataModel";
            String executionClassName = "QuerySensorData" + pSensorDataDatatype.Name;

            // Generate code
            String sourceCode = GenerateCode(
                executionClassNameSpace,
                executionClassName,
                pSensorDataDatatype);

            // The full generated source is logged at debug level, which makes compile errors
            // logged later easier to match to the code.
            logger.DebugFormat("Source code generated: {0}{1}{0}", Environment.NewLine, sourceCode);
            // Compile
            Assembly compiledAssembly = CompileInMemory(sourceCode, pSensorDataDatatype);
            if(compiledAssembly == null)
            {
                logger.ErrorFormat("Unable to compile InMemory: {0}", pSensorDataDatatype);
                return null;
            }

            // Create an execution host and run the fully qualified object name
            ExecutionHost executionHost = ExecutionHost;
            String fullyQualifiedExecutionClassName = executionClassNameSpace + "." + executionClassName;
            // Registration must come first because CreateInstance looks the class up by the same
            // fully qualified name string.
            executionHost.AddAssembly(fullyQualifiedExecutionClassName, compiledAssembly);
            // Reads the ExecutionHost property again, which returns the same shared host the
            // assembly was just added to.
            return ExecutionHost.CreateInstance<IQuerySensorData>(fullyQualifiedExecutionClassName);
        }

        /// <summary>
        /// Renders the CodeDOM class from CreateExecutionClass as C# source text, indenting with
        /// tabs and leaving no blank lines between members.
        /// </summary>
        public static string GenerateCode(
            string pTypeNamespace,
            string pTypeName,
            Type pSensorDataDatatype
            )
        {
            //create the execution class as a CodeDom structure
            CodeCompileUnit executionClass = CreateExecutionClass(pTypeNamespace, pTypeName, pSensorDataDatatype);

            //init the generator event setting up its output options
            CodeGeneratorOptions codeGeneratorOptions = new CodeGeneratorOptions();
            codeGeneratorOptions.BlankLinesBetweenMembers = false;
            codeGeneratorOptions.IndentString = "\t";

            //generate source code to dynamically compile
            StringWriter stringWriter;
            using (stringWriter = new StringWriter(System.Globalization.CultureInfo.CurrentCulture))
            {
                using (CSharpCodeProvider csharpCodeProvider = new CSharpCodeProvider())
                {
                    csharpCodeProvider.GenerateCodeFromCompileUnit(executionClass, stringWriter, codeGeneratorOptions);
                }
                // Flushing pushes any buffered text into the writer's StringBuilder before the
                // writer is disposed.
                stringWriter.Flush();
            }

            // The StringBuilder behind a StringWriter stays readable after the writer is disposed,
            // so the text is taken here, outside the using block.
            return stringWriter.GetStringBuilder().ToString();
        }

        /// <summary>
        /// Builds a CodeDOM unit holding one class in pTypeNamespace with two public methods whose
        /// bodies are the query templates as raw text.
        /// </summary>
        private static CodeCompileUnit CreateExecutionClass(
            string pTypeNamespace,
            string pTypeName,
            Type pSensorDataDatatype
            )
        {
            //create a CodeDOM hierarchy to define a simple class
            CodeCompileUnit compileUnit = new CodeCompileUnit();

            //create the namespace and type objects
            CodeNamespace codeNamespace = new CodeNamespace(pTypeNamespace);
            // These imports let the snippet text use Query<T> from NHibernate.Linq, Take, Cast and
            // ToList from System.Linq, List from System.Collections.Generic, and the unqualified
            // SensorData in the list template.
            codeNamespace.Imports.Add(new CodeNamespaceImport("System"));
            codeNamespace.Imports.Add(new CodeNamespaceImport("System.Linq"));
            codeNamespace.Imports.Add(new CodeNamespaceImport("System.Collections.Generic"));

            codeNamespace.Imports.Add(new CodeNamespaceImport("NHibernate"));
            codeNamespace.Imports.Add(new CodeNamespaceImport("NHibernate.Linq"));
            codeNamespace.Imports.Add(new CodeNamespaceImport(typeof(SensorData).Namespace));

            compileUnit.Namespaces.Add(codeNamespace);

            //declare the class
            CodeTypeDeclaration typeDeclaration = new CodeTypeDeclaration(pTypeName);
            codeNamespace.Types.Add(typeDeclaration);
            // The generated class lists IQuerySensorData as a base, so it compiles only if the two
            // methods added below match that interface's members.
            typeDeclaration.BaseTypes.Add(typeof(IQuerySensorData));

            //Method Execute
            CodeMemberMethod executeMethod = new CodeMemberMethod();
            // This name does not clash with the enclosing class, because the class name is
            // "QuerySensorData" plus the sensor type's name.
            executeMethod.Name = "QuerySensorData";
            executeMethod.Attributes = MemberAttributes.Public;
            executeMethod.ReturnType = new CodeTypeReference(typeof(IOrderedQueryable));
            
            CodeParameterDeclarationExpression parameter = new CodeParameterDeclarationExpression(typeof(ISession), "session");
            executeMethod.Parameters.Add(parameter);
            parameter = new CodeParameterDeclarationExpression(typeof(Sensor), "sensorDataFilter");
            executeMethod.Parameters.Add(parameter);
            parameter = new CodeParameterDeclarationExpression(typeof(Nullable<DateTime>), "sensorDataDateFrom");
            executeMethod.Parameters.Add(parameter);
            parameter = new CodeParameterDeclarationExpression(typeof(Nullable<DateTime>), "sensorDataDateTo");
            executeMethod.Parameters.Add(parameter);
            // The parameter names declared here must match the identifiers used in
            // cSensorDataQuery, because the snippet body is inserted unchanged.
            parameter = new CodeParameterDeclarationExpression(typeof(Int32), "sensorDataLimit");
            executeMethod.Parameters.Add(parameter);

            // Every {SensorData} placeholder becomes the type's full name, so the generated query
            // targets that mapped entity type.
            string formattedExecuteMethod = cSensorDataQuery.Replace("{SensorData}", pSensorDataDatatype.FullName);

            // A snippet statement is emitted verbatim, so errors in the template text only show up
            // when CompileInMemory runs.
            CodeSnippetStatement snippetExecute = new CodeSnippetStatement(formattedExecuteMethod);
            executeMethod.Statements.Add(snippetExecute);
            
            CodeMemberMethod executeSensorListMethod = new CodeMemberMethod();
            executeSensorListMethod.Name = "QuerySensorDataAsList";
            executeSensorListMethod.Attributes = MemberAttributes.Public;
            executeSensorListMethod.ReturnType = new CodeTypeReference(typeof(List<SensorData>));

            parameter = new CodeParameterDeclarationExpression(typeof(ISession), "session");
            executeSensorListMethod.Parameters.Add(parameter);
            parameter = new CodeParameterDeclarationExpression(typeof(Sensor), "sensorDataFilter");
            executeSensorListMethod.Parameters.Add(parameter);
            parameter = new CodeParameterDeclarationExpression(typeof(Nullable<DateTime>), "sensorDataDateFrom");
            executeSensorListMethod.Parameters.Add(parameter);
            parameter = new CodeParameterDeclarationExpression(typeof(Nullable<DateTime>), "sensorDataDateTo");
            executeSensorListMethod.Parameters.Add(parameter);
            // The limit parameter is named pSensorDataLimit here, unlike the first method, to
            // match the identifier used in cSensorDataQueryList.
            parameter = new CodeParameterDeclarationExpression(typeof(Int32), "pSensorDataLimit");
            executeSensorListMethod.Parameters.Add(parameter);

            string formattedExecuteListMethod = cSensorDataQueryList.Replace("{SensorData}", pSensorDataDatatype.FullName);

            CodeSnippetStatement snippetExecuteList = new CodeSnippetStatement(formattedExecuteListMethod);
            executeSensorListMethod.Statements.Add(snippetExecuteList);

            typeDeclaration.Members.Add(executeMethod);
            typeDeclaration.Members.Add(executeSensorListMethod);

            return compileUnit;
        }

        /// <summary>
        /// Compiles the generated source into an in-memory assembly and returns it, or returns null
        /// after logging each compiler error.
        /// </summary>
        private static Assembly CompileInMemory(
            string pCode,
            Type pSensorDataDatatype
            )
        {
            //use the CSharpCodeProvider to compile the generated code
            Dictionary<string, string> providerOptions = new Dictionary<string, string>();
            // Asks the provider for the v4.0 compiler, which handles the LINQ query syntax and the
            // var-free generic code in the templates.
            providerOptions.Add("CompilerVersion", "v4.0");

            //init the code compiler's parameters
            CompilerParameters compilerParameters = new CompilerParameters();
            compilerParameters.IncludeDebugInformation = false;
            compilerParameters.GenerateExecutable = false;
            //need to set to generate an assembly in memory
            compilerParameters.GenerateInMemory = true;
            //add a reference to the current sensor data assembly
            compilerParameters.ReferencedAssemblies.Add(pSensorDataDatatype.Assembly.Location);
            compilerParameters.ReferencedAssemblies.Add(typeof(System.Linq.IOrderedQueryable).Assembly.Location);
            compilerParameters.ReferencedAssemblies.Add(typeof(System.ComponentModel.INotifyPropertyChanged).Assembly.Location);
            compilerParameters.ReferencedAssemblies.Add(typeof(IQuerySensorData).Assembly.Location);
            compilerParameters.ReferencedAssemblies.Add("System.dll");
            compilerParameters.ReferencedAssemblies.Add(typeof(QuerySensorData).Assembly.Location);
            compilerParameters.ReferencedAssemblies.Add(typeof(NHibernate.ISession).Assembly.Location);

            CSharpCodeProvider codeProvider = new CSharpCodeProvider(providerOptions);

            //actually compile the code
            CompilerResults compilerResults = null;
            using (codeProvider)
            {
                // Disposing the provider after compiling does not affect the results object, which
                // is read below.
                compilerResults = codeProvider.CompileAssemblyFromSource(compilerParameters, pCode);
            }

            //return the assembly
            Assembly compiledAssembly = null;
            // CompiledAssembly is read only when there are no errors; on failure the null result
            // leads CreateQuerySensorDataInstance to return null, and CachedFactory then falls
            // back to the default.
            if (!compilerResults.Errors.HasErrors)
            {
                compiledAssembly = compilerResults.CompiledAssembly;
            }
            else
            {
                logger.Error("Errors in compiling code:");
                foreach (CompilerError err in compilerResults.Errors)
                {
                    logger.Error(err.ToString());
                }
            }

            return compiledAssembly;
        }
    }
}
