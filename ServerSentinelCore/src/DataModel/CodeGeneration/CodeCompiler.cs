/*
 * Turns an IClassSpecifier into a runtime .NET type. CreateExecutionClass builds a CodeDOM tree
 * for one class that derives from the specifier's BaseType (or SensorData when none is set) and
 * implements ICompilerServiceGenerated. CreateProperty adds a backing field and an attributed
 * property to it for each PropDef. CreateCode renders the tree as C# text, and CompileInMemory
 * compiles that text into an in-memory assembly. CompileSensorData is the public entry point and
 * runs these steps in order, then registers the assembly in the shared ExecutionHost and stores it
 * on the specifier.
 */
namespace Cysaren.DataModel.CodeGeneration
{
    using System;
    using System.CodeDom;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using Cysaren.DataModel.ListView;
    using Cysaren.DataModel.Management;
    using Cysaren.ServerSentinel.Core.Sensors;
    using Cysaren.TemplateEngine;
    using Cysaren.Utils;
    using log4net;
    using Microsoft.CSharp;

    public static class CodeCompiler
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof (CodeCompiler));
        /// <summary>
        /// A single host shared by every call, so assemblies compiled for different specifiers
        /// collect in the same instance.
        /// </summary>
        private static readonly ExecutionHost m_ExecutionHost = new ExecutionHost();

        private static ExecutionHost ExecutionHost
        {
            get
            {
                return m_ExecutionHost;
            }
        }

        /// <summary>
        /// Used for generated sensor data classes, so every property built this way is read/write.
        /// </summary>
        private static void CreateProperty(IClassSpecifier pClassSpecifier,
                                           PropDef pPropertyDefinition,
                                           out CodeMemberProperty pProperty,
                                           out CodeMemberField pField)
        {
            CreateProperty(pClassSpecifier, pPropertyDefinition, out pProperty, out pField, true);
        }

        /// <summary>
        /// Emits a private field named with an underscore prefix and a public non-virtual property
        /// over it, both typed by Datatype; a PropDef named Load gives field _Load and property
        /// Load. When pHasSetter is false the property has only a getter and also gets
        /// ReadOnly(true).
        /// </summary>
        private static void CreateProperty(IClassSpecifier pClassSpecifier,
                                           PropDef pPropertyDefinition,
                                           out CodeMemberProperty pProperty,
                                           out CodeMemberField pField,
                                           bool pHasSetter)
        {
            string mFieldName = "_" + pPropertyDefinition.Name;

            pField = new CodeMemberField
                {
                    Attributes = MemberAttributes.Private,
                    Name = mFieldName,
                    Type = new CodeTypeReference(pPropertyDefinition.Datatype)
                };

            var mFieldReference = new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), mFieldName);

            pProperty = new CodeMemberProperty
                {
                    Attributes = MemberAttributes.Public | MemberAttributes.Final,
                    Name = pPropertyDefinition.Name,
                    Type = new CodeTypeReference(pPropertyDefinition.Datatype),
                    HasGet = true
                };

            pProperty.GetStatements.Add(new CodeMethodReturnStatement(mFieldReference));
            pProperty.HasSet = pHasSetter;

            if (pHasSetter)
            {
                // "value" is the implicit parameter of a C# setter, so the setter stores it
                // straight into the backing field.
                var mAssignStmt = new CodeAssignStatement(mFieldReference,
                                                          new CodeVariableReferenceExpression("value"));
                pProperty.SetStatements.Add(mAssignStmt);
            }

            // Type argument for the localized attributes below; it falls back to SensorData in the
            // same way the generated class's base type does.
            var mBaseTypeReference = new CodeTypeOfExpression(pClassSpecifier.BaseType ?? typeof (SensorData));

            string mDisplayName = pClassSpecifier.DisplayNameOf(pPropertyDefinition);
            string mDescription = pClassSpecifier.DescriptionOf(pPropertyDefinition);

            // Caption for TemplateEngineSource: the explicit display name when there is one,
            // otherwise the property name, so a Load property with no display name is captioned
            // "Load".
            string mListViewCodeGenerationName = string.IsNullOrEmpty(mDisplayName) ? pProperty.Name : mDisplayName;

            CodeAttributeDeclaration mListViewCodeGenerationAttribute =
                new CodeAttributeDeclaration(new CodeTypeReference(typeof (ListViewCodeGenerationAttribute)));

            pProperty.CustomAttributes.Add(mListViewCodeGenerationAttribute);

            // Besides the caption, this attribute always gets the fixed string "SensorResult" as
            // its second argument.
            CodeAttributeDeclaration mTemplateEngineSource =
                new CodeAttributeDeclaration(new CodeTypeReference(typeof (TemplateEngineSourceAttribute)),
                                             new CodeAttributeArgument(new CodePrimitiveExpression(mListViewCodeGenerationName)),
                                             new CodeAttributeArgument(new CodePrimitiveExpression("SensorResult")));

            pProperty.CustomAttributes.Add(mTemplateEngineSource);

            CodeAttributeDeclaration mTemplateEngineAttribute =
                new CodeAttributeDeclaration(new CodeTypeReference(typeof (TemplateEngineToolStripIconAttribute)),
                                             new CodeAttributeArgument(new CodePrimitiveExpression("MenuIcon")));

            pProperty.CustomAttributes.Add(mTemplateEngineAttribute);

            // An explicit display name is emitted as it is; a null or empty one falls back to
            // LocalizedDisplayNameAttribute, given the base type and the property name.
            if (! string.IsNullOrEmpty(mDisplayName))
            {
                CodeAttributeDeclaration mDisplayNameAttribute =
                    new CodeAttributeDeclaration(new CodeTypeReference(typeof (DisplayNameAttribute)),
                                                 new CodeAttributeArgument(new CodePrimitiveExpression(mDisplayName)));

                pProperty.CustomAttributes.Add(mDisplayNameAttribute);
            }
            else
            {
                CodeAttributeDeclaration mDisplayNameAttribute =
                    new CodeAttributeDeclaration(new CodeTypeReference(typeof (LocalizedDisplayNameAttribute)),
                                                 new CodeAttributeArgument(mBaseTypeReference),
                                                 new CodeAttributeArgument(new CodePrimitiveExpression(pPropertyDefinition.Name)));

                pProperty.CustomAttributes.Add(mDisplayNameAttribute);
            }

            // Unlike the display name, only null triggers the localized fallback, so an empty
            // description still produces a DescriptionAttribute with an empty text.
            if (mDescription != null)
            {
                CodeAttributeDeclaration mDescriptionAttribute =
                    new CodeAttributeDeclaration(new CodeTypeReference(typeof (DescriptionAttribute)),
                                                 new CodeAttributeArgument(new CodePrimitiveExpression(mDescription)));

                pProperty.CustomAttributes.Add(mDescriptionAttribute);
            }
            else
            {
                CodeAttributeDeclaration
                    mDescriptionAttribute =
                        new CodeAttributeDeclaration(new CodeTypeReference(typeof (LocalizedDescriptionAttribute)),
                                                     new CodeAttributeArgument(mBaseTypeReference),
                                                     new CodeAttributeArgument(
                                                         new CodePrimitiveExpression(pPropertyDefinition.Name)));

                pProperty.CustomAttributes.Add(mDescriptionAttribute);
            }

            // Properties with a setter stop here; only getter-only properties get
            // ReadOnlyAttribute.
            if (pHasSetter)
            {
                return;
            }
            CodeAttributeDeclaration mReadOnlyAttribute =
                new CodeAttributeDeclaration(new CodeTypeReference(typeof (ReadOnlyAttribute)),
                                             new CodeAttributeArgument(new CodePrimitiveExpression(true)));

            pProperty.CustomAttributes.Add(mReadOnlyAttribute);
        }

        /// <summary>
        /// Builds a compile unit that holds one namespace (TypeNamespace) containing one class
        /// (TypeName). The PropDefs are walked in the specifier's order, and each field is added
        /// just before its property.
        /// </summary>
        private static CodeCompileUnit CreateExecutionClass(IClassSpecifier pClassSpecifier)
        {
            var mCompileUnit = new CodeCompileUnit();

            var mNamespace = new CodeNamespace(pClassSpecifier.TypeNamespace);

            // The imports let the rendered source name the attributes and the base class without
            // full qualification; the last one follows whichever base type is chosen below.
            mNamespace.Imports.Add(new CodeNamespaceImport("System"));
            mNamespace.Imports.Add(new CodeNamespaceImport(typeof (DescriptionAttribute).Namespace));
            mNamespace.Imports.Add(new CodeNamespaceImport(typeof (TemplateEngineSourceAttribute).Namespace));
            mNamespace.Imports.Add(new CodeNamespaceImport(typeof (ListViewCodeGenerationAttribute).Namespace));
            mNamespace.Imports.Add(new CodeNamespaceImport("Cysaren.ServerSentinel"));
            mNamespace.Imports.Add(new CodeNamespaceImport((pClassSpecifier.BaseType ?? typeof (SensorData)).Namespace));

            mCompileUnit.Namespaces.Add(mNamespace);

            CodeTypeDeclaration declaration = new CodeTypeDeclaration(pClassSpecifier.TypeName);

            mNamespace.Types.Add(declaration);

            // The base class is added before the interface because C# requires the base class to
            // come first in a base list.
            declaration.BaseTypes.Add(pClassSpecifier.BaseType ?? typeof (SensorData));
            declaration.BaseTypes.Add(typeof (ICompilerServiceGenerated));

            foreach (PropDef mPropertyDefinition in pClassSpecifier.PropertyDefinitionData)
            {
                CodeMemberProperty mProperty;
                CodeMemberField mField;

                CreateProperty(pClassSpecifier, mPropertyDefinition, out mProperty, out mField);

                declaration.Members.Add(mField);
                declaration.Members.Add(mProperty);
            }

            return mCompileUnit;
        }

        /// <summary>
        /// Renders the compile unit to C# source text with four-space indents and no blank lines
        /// between members.
        /// </summary>
        private static string CreateCode(IClassSpecifier pClassSpecifier)
        {
            CodeCompileUnit mCompileUnit = CreateExecutionClass(pClassSpecifier);

            CodeGeneratorOptions mOptions = new CodeGeneratorOptions();

            mOptions.BlankLinesBetweenMembers = false;
            mOptions.IndentString = "    ";

            StringWriter mStringWriter = new StringWriter(CultureInfo.CurrentCulture);
            try
            {
                using (CSharpCodeProvider mProvider = new CSharpCodeProvider())
                {
                    mProvider.GenerateCodeFromCompileUnit(mCompileUnit, mStringWriter, mOptions);
                }

                mStringWriter.Flush();
            }
            finally
            {
                mStringWriter.Close();
            }

            // Closing the writer leaves its StringBuilder intact, so the text can still be read
            // after the finally block.
            return mStringWriter.GetStringBuilder().ToString();
        }

        /// <summary>
        /// Compiles pCode into a library that is loaded straight into memory, with no debug
        /// information.
        /// </summary>
        private static Assembly CompileInMemory(string pCode, IClassSpecifier pClassSpecifier)
        {
            var mExtensions = new Dictionary<string, string> { { "CodeDomProvider", "CSharp" } };

            CompilerParameters mParameters = new CompilerParameters
                {
                    IncludeDebugInformation = false,
                    GenerateExecutable = false,
                    GenerateInMemory = true
                };

            // References the core System libraries, the assembly holding this class, the one
            // holding LocalizedDisplayNameAttribute, and the custom base type's assembly when one
            // is set, since the generated class derives from that type.
            mParameters.ReferencedAssemblies.Add("System.dll");
            mParameters.ReferencedAssemblies.Add("System.Xml.dll");
            mParameters.ReferencedAssemblies.Add(typeof (CodeCompiler).Assembly.Location);
            mParameters.ReferencedAssemblies.Add(typeof (LocalizedDisplayNameAttribute).Assembly.Location);

            if (pClassSpecifier.BaseType != null)
            {
                mParameters.ReferencedAssemblies.Add(pClassSpecifier.BaseType.Assembly.Location);
            }

            using (CSharpCodeProvider mProvider = new CSharpCodeProvider(mExtensions))
            {
                CompilerResults mResults = mProvider.CompileAssemblyFromSource(mParameters, pCode);

                Assembly mAssembly = null;

                // HasErrors ignores warnings, so source that compiles with only warnings still
                // yields an assembly.
                if (!mResults.Errors.HasErrors)
                {
                    mAssembly = mResults.CompiledAssembly;
                }
                else
                {
                    // Only a summary goes to the Error level; each compiler message is logged at
                    // Debug, and the full results are carried by the exception.
                    logger.Error("Compile Error");

                    foreach (CompilerError mError in mResults.Errors)
                    {
                        logger.Debug(mError.ToString());
                    }

                    throw new CodeGenerationException("Cannot compile the generated code", mResults);
                }

                return mAssembly;
            }
        }

        /// <summary>
        /// Generates, logs and compiles the class, then publishes the assembly. A compile failure
        /// propagates as the CodeGenerationException thrown by CompileInMemory, before anything is
        /// registered or stored.
        /// </summary>
        public static Assembly CompileSensorData(IClassSpecifier pClassSpecifier)
        {
            string mGeneratedClass;
            Assembly mAssembly;

            mGeneratedClass = CreateCode(pClassSpecifier);
            // The whole generated source is logged at Debug, starting on a fresh line, so it can
            // be read next to the compiler messages.
            logger.DebugFormat("{0}{1}", Environment.NewLine, mGeneratedClass);

            mAssembly = CompileInMemory(mGeneratedClass, pClassSpecifier);

            if (mAssembly == null)
            {
                logger.ErrorFormat("Failed to compile {0}", pClassSpecifier.TypeName);

                return null;
            }

            // Registered under TypeNameFull in the shared host and then stored on the specifier;
            // both steps happen only after a successful compile.
            ExecutionHost.AddAssembly(pClassSpecifier.TypeNameFull, mAssembly);

            pClassSpecifier.Assembly = mAssembly;

            return mAssembly;
        }
    }
}
