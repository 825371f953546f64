using Cysaren.ExtensionMethods.Management;
namespace Cysaren.ServerSentinel.Core.Management
{
  using ExtensionMethods;
  using System;
  using System.CodeDom;
  using System.CodeDom.Compiler;
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;
  using System.IO;
  using System.Linq;
  using System.Management;
  using Microsoft.CSharp;

  public static class WmiWrapperClassGenerator
  {
    public static void GenerateClass(String pFilePath, String pNamespace, String pClass)
    {
      // UseAmendedQualifiers is false, so localized qualifiers are not retrieved, only the ones
      // the generator checks: Singleton, key and Static. The class object stays alive until the
      // file has been written.
      using (var managedClass = new ManagementClass(pNamespace, pClass, new ObjectGetOptions() { UseAmendedQualifiers = false }))
      {
        var compileUnit = CreateCodeCompileUnit(managedClass);

        using (var codeWriter = new CSharpCodeProvider())
        {
          var generatorOptions = new CodeGeneratorOptions();
          // Blank lines between members and C-style bracing put each brace on its own line. With
          // VerbatimOrder false, the generator may group members by kind instead of keeping the
          // order in which they were added.
          generatorOptions.BlankLinesBetweenMembers = true;
          generatorOptions.BracingStyle = "C";
          generatorOptions.IndentString = "  ";
          generatorOptions.VerbatimOrder = false;
          // StreamWriter creates the file or overwrites an existing one at pFilePath.
          using (var writer = new StreamWriter(pFilePath))
          {
            codeWriter.GenerateCodeFromCompileUnit(compileUnit, writer, generatorOptions);
          }
        }
      }
    }

    private static CodeCompileUnit CreateCodeCompileUnit(ManagementClass pManagedClass)
    {
      var result = new CodeCompileUnit();
      // The namespace must be registered in the unit and the type in the namespace before members
      // are added, because every later step works on the same typeDeclaration object.
      var typeNamespace = CreateNamespace(pManagedClass);
      result.Namespaces.Add(typeNamespace);
      var typeDeclaration = CreateType(pManagedClass);
      typeNamespace.Types.Add(typeDeclaration);
      AddAttributesToClass(typeDeclaration, pManagedClass);
      // Members are added in a fixed sequence: constructor, then one property per WMI property,
      // then one method per WMI method. CreateMethod also receives the type declaration so that
      // generated calls can use the class name as a generic argument.
      var constructor = CreateConstructor();
      typeDeclaration.Members.Add(constructor);
      pManagedClass.Properties.OfType<PropertyData>().Select(CreateProperty).ForEach(x => typeDeclaration.Members.Add(x));
      pManagedClass.Methods.OfType<MethodData>().Select(x => CreateMethod(x, typeDeclaration)).ForEach(x => typeDeclaration.Members.Add(x));
      return result;
    }

    private static CodeNamespace CreateNamespace(ManagementClass pManagedClass)
    {
      // __NAMESPACE holds the WMI namespace path with backslashes, which become dots. For example,
      // root\cimv2 turns into root.cimv2, and the emitted namespace becomes Cysaren.root.cimv2.
      // Substring drops anything before the first case-insensitive occurrence of root.
      var namespacePath = pManagedClass.SystemProperties["__NAMESPACE"].Value.ToString().Replace("\\", ".");
      namespacePath = namespacePath.Substring(namespacePath.IndexOf("root", StringComparison.OrdinalIgnoreCase));

      return new CodeNamespace("Cysaren." + namespacePath);
    }

    private static CodeTypeDeclaration CreateType(ManagementClass pManagedClass)
    {
      CodeTypeDeclaration result = new CodeTypeDeclaration();
      result.Attributes = MemberAttributes.Public;
      // The generated type keeps the WMI class name unchanged, so property getters and method
      // calls can refer to it by that name.
      result.Name = pManagedClass.ClassPath.ClassName;

      // __DERIVATION lists the ancestor class names. A class with __EVENT anywhere among its
      // ancestors gets the event base type, and every other class gets WmiWrapperBase.
      Boolean isEvent = ((String[])pManagedClass.SystemProperties["__DERIVATION"].Value).Contains("__EVENT", StringComparer.OrdinalIgnoreCase);

      if (isEvent)
      {
        result.BaseTypes.Add(typeof(WmiWrapperEventBase));
      }
      else
      {
        result.BaseTypes.Add(typeof(WmiWrapperBase));
      }

      return result;
    }

    private static void AddAttributesToClass(CodeTypeDeclaration pTypeDeclaration, ManagementClass pManagedClass)
    {
      // The attribute keeps the WMI namespace path in its original form, whereas the CLR namespace
      // from CreateNamespace uses dots.
      var namespaceAttributeArgument = new CodeAttributeArgument(new CodePrimitiveExpression(pManagedClass.ClassPath.NamespacePath));
      var namespaceAttributeType = new CodeTypeReference(typeof(NamespaceAttribute));
      var namespaceAttribute = new CodeAttributeDeclaration(namespaceAttributeType, namespaceAttributeArgument);
      pTypeDeclaration.CustomAttributes.Add(namespaceAttribute);

      // A class carrying the Singleton qualifier also receives SingletonAttribute.
      if (pManagedClass.Qualifiers.Contains("Singleton"))
      {
        var singletonAttributeType = new CodeTypeReference(typeof(SingletonAttribute));
        var singletonAttribute = new CodeAttributeDeclaration(singletonAttributeType);
        pTypeDeclaration.CustomAttributes.Add(singletonAttribute);
      }
    }

    private static CodeConstructor CreateConstructor()
    {
      var result = new CodeConstructor();
      result.Attributes = MemberAttributes.Public;
      // Every generated wrapper gets the same constructor signature (ManagementBaseObject,
      // WmiSession). It passes both arguments straight to the base constructor, so both base types
      // must accept that pair.
      result.Parameters.Add(new CodeParameterDeclarationExpression(typeof(ManagementBaseObject), "pManagementObject"));
      result.Parameters.Add(new CodeParameterDeclarationExpression(typeof(WmiSession), "pSession"));
      result.BaseConstructorArgs.Add(new CodeArgumentReferenceExpression("pManagementObject"));
      result.BaseConstructorArgs.Add(new CodeArgumentReferenceExpression("pSession"));
      return result;
    }

    private static CodeMemberProperty CreateProperty(PropertyData pPropertyData)
    {
      // GetSystemType maps the WMI property to a CLR type. Arrays of any element type except Byte
      // are exposed as IEnumerable<T>, while byte arrays keep their array type.
      var type = pPropertyData.GetSystemType();
      var propertyType = new CodeTypeReference(type);

      if (type.IsArray)
      {
        if (type.GetElementType() != typeof(Byte))
        {
          propertyType = new CodeTypeReference(typeof(IEnumerable<>).MakeGenericType(type.GetElementType()));
        }
      }
      var result = new CodeMemberProperty();
      result.Attributes = MemberAttributes.Public | MemberAttributes.Final;
      result.HasGet = true;
      result.Name = pPropertyData.Name;
      result.Type = propertyType;

      // Only byte-array properties get the IDE0301 suppression, because they are the only ones
      // whose getter returns the raw array.
      if (type.IsArray)
      {
        if (type.GetElementType() == typeof(Byte))
        {
          var suppressMessageAttributeType = new CodeTypeReference(typeof(System.Diagnostics.CodeAnalysis.SuppressMessageAttribute));
          var suppressMessageAttribute = new CodeAttributeDeclaration(suppressMessageAttributeType, new CodeAttributeArgument[] { new CodeAttributeArgument(new CodePrimitiveExpression("CodeQuality")), new CodeAttributeArgument(new CodePrimitiveExpression("IDE0301")), new CodeAttributeArgument(nameof(SuppressMessageAttribute.Justification), new CodePrimitiveExpression("Workaround because source generation (missing array support) does not support const values.")) });
          result.CustomAttributes.Add(suppressMessageAttribute);
        }
      }

      // The getter body calls GetProperty on the instance with the WMI property name and casts the
      // object to the full system type, an array for array properties.
      var invoke = new CodeMethodInvokeExpression(new CodeThisReferenceExpression(), "GetProperty", new CodePrimitiveExpression(pPropertyData.Name));

      var cast = new CodeCastExpression(type, invoke);
      var getReturnStatement = new CodeMethodReturnStatement(cast);
      // For non-byte arrays, the cast array is wrapped in a new ReadOnlyCollection<T>, and that
      // collection is returned through the IEnumerable<T> property type. propertyType is
      // reassigned here only to build the object-creation expression; result.Type was already set
      // above.
      if (type.IsArray)
      {
        if (type.GetElementType() != typeof(Byte))
        {
          propertyType = new CodeTypeReference(typeof(System.Collections.ObjectModel.ReadOnlyCollection<>).FullName, new CodeTypeReference(type.GetElementType()));
          getReturnStatement = new CodeMethodReturnStatement(new CodeObjectCreateExpression(propertyType, cast));
        }
      }
      result.GetStatements.Add(getReturnStatement);

      // Properties with the key qualifier are marked with KeyAttribute.
      if (pPropertyData.Qualifiers.Contains("key"))
      {
        var keyAttributeType = new CodeTypeReference(typeof(KeyAttribute));
        var keyAttribute = new CodeAttributeDeclaration(keyAttributeType);
        result.CustomAttributes.Add(keyAttribute);
      }
      return result;
    }

    private static CodeMemberMethod CreateMethod(MethodData pMethodData, CodeTypeDeclaration pTypeDeclaration)
    {
      CodeMemberMethod result = new CodeMemberMethod();
      // The name must be set before AddAttributesToMethod runs, because that step tests it for a
      // Get prefix.
      result.Name = pMethodData.Name;
      AddAttributesToMethod(result, pMethodData);
      AddModifiersToMethod(result, pMethodData);
      AddReturnTypeToMethod(result, pMethodData);
      AddParametersToMethod(result, pMethodData);
      AddBodyToMethod(result, pMethodData, pTypeDeclaration);
      return result;
    }

    private static void AddAttributesToMethod(CodeMemberMethod pMethodMember, MethodData pMethodData)
    {
      var suppressMessageAttributeType = new CodeTypeReference(typeof(System.Diagnostics.CodeAnalysis.SuppressMessageAttribute));

      // A static method named Get… that takes no inputs and has at most one output, the
      // ReturnValue, gets a CA1024 suppression.
      if (pMethodMember.Name.StartsWith("Get", StringComparison.OrdinalIgnoreCase))
      {
        if (pMethodData.InParameters == null)
        {
          if (pMethodData.OutParameters == null || pMethodData.OutParameters.Properties.Count == 1)
          {
            if (pMethodData.Qualifiers.Contains("Static"))
            {
              var suppressMessageAttribute = new CodeAttributeDeclaration(suppressMessageAttributeType, new CodeAttributeArgument[] { new CodeAttributeArgument(new CodePrimitiveExpression("Design")), new CodeAttributeArgument(new CodePrimitiveExpression("CA1024")), new CodeAttributeArgument(nameof(SuppressMessageAttribute.Justification), new CodePrimitiveExpression("Method used to replicate API usage.")) });
              pMethodMember.CustomAttributes.Add(suppressMessageAttribute);
            }
          }
        }
      }

      // Each out parameter beyond ReturnValue gets its own CA1021 suppression, whose MessageId is
      // the index followed by #. Indexes start at the in-parameter count. For example, 2 inputs
      // and 3 out properties give returnValuesCount 2 and MessageIds 2# and 3#.
      if (pMethodData.OutParameters != null)
      {
        if (pMethodData.OutParameters.Properties.Count > 1)
        {
          var parametersCount = 0;
          if (pMethodData.InParameters != null)
          {
            parametersCount = pMethodData.InParameters.Properties.Count;
          }
          var returnValuesCount = pMethodData.OutParameters.Properties.Count - 1;
          var totalParameters = parametersCount + returnValuesCount;
          for (var parameterIndex = parametersCount; parameterIndex < totalParameters; parameterIndex++)
          {
            var suppressMessageAttribute = new CodeAttributeDeclaration(suppressMessageAttributeType, new CodeAttributeArgument[] { new CodeAttributeArgument(new CodePrimitiveExpression("Usage")), new CodeAttributeArgument(new CodePrimitiveExpression("CA1021")), new CodeAttributeArgument(nameof(SuppressMessageAttribute.MessageId), new CodePrimitiveExpression(parameterIndex + "#")), new CodeAttributeArgument(nameof(SuppressMessageAttribute.Justification), new CodePrimitiveExpression("Out parameters used to replicate API usage.")) });
            pMethodMember.CustomAttributes.Add(suppressMessageAttribute);
          }
        }
      }
    }

    private static void AddModifiersToMethod(CodeMemberMethod pMethodMember, MethodData pMethodData)
    {
      // Generated methods are public and non-virtual. The WMI Static qualifier adds the C# static
      // modifier.
      pMethodMember.Attributes = MemberAttributes.Public | MemberAttributes.Final;
      if (pMethodData.Qualifiers.Contains("Static"))
      {
        pMethodMember.Attributes |= MemberAttributes.Static;
      }
    }

    private static void AddReturnTypeToMethod(CodeMemberMethod pMethodMember, MethodData pMethodData)
    {
      // The return type comes from the ReturnValue out property. With no out parameters,
      // ReturnType stays at its CodeDOM default and the method returns nothing.
      if (pMethodData.OutParameters != null)
      {
        var outParameters = pMethodData.OutParameters.Properties;
        var outParameter = outParameters["ReturnValue"];
        var returnType = outParameter.GetSystemType();
        pMethodMember.ReturnType = new CodeTypeReference(returnType);
      }
    }

    private static void AddParametersToMethod(CodeMemberMethod pMethodMember, MethodData pMethodData)
    {
      // Instance methods take a WmiSession as their first parameter, and the body calls through
      // it. Static methods take none and call through Default.
      if (!pMethodData.Qualifiers.Contains("Static"))
      {
        var sessionParameter = new CodeParameterDeclarationExpression(typeof(WmiSession), "pSession");
        pMethodMember.Parameters.Add(sessionParameter);
      }

      if (pMethodData.InParameters != null)
      {
        foreach (PropertyData inParameter in pMethodData.InParameters.Properties)
        {
          // The pIn_ and rOut_ prefixes must match the names used by
          // AddInParametersCreationToMethod and AddOutParametersHandlingToMethod, or the generated
          // body would refer to undeclared identifiers.
          var parameter = new CodeParameterDeclarationExpression(inParameter.GetSystemType(), "pIn_" + inParameter.Name);
          pMethodMember.Parameters.Add(parameter);
        }
      }

      if (pMethodData.OutParameters != null)
      {
        if (pMethodData.OutParameters.Properties.Count > 1)
        {
          // ReturnValue is filtered out case-insensitively here and in
          // AddOutParametersHandlingToMethod. Both therefore list the same out properties in the
          // same order.
          var outParameters = pMethodData.OutParameters.Properties.Cast<PropertyData>().Where(outParameter => !outParameter.Name.Equals("ReturnValue", StringComparison.OrdinalIgnoreCase)).ToList();
          foreach (PropertyData outParameter in outParameters)
          {
            var parameter = new CodeParameterDeclarationExpression(outParameter.GetSystemType(), "rOut_" + outParameter.Name);
            parameter.Direction = FieldDirection.Out;
            pMethodMember.Parameters.Add(parameter);
          }
        }
      }
    }

    private static void AddBodyToMethod(CodeMemberMethod pMethodMember, MethodData pMethodData, CodeTypeDeclaration pTypeDeclaration)
    {
      // The body is built in three phases that depend on each other. The input dictionary
      // expression feeds the invoke call, and the variablesOut reference it returns feeds the
      // out-parameter handling.
      var inParameters = AddInParametersCreationToMethod(pMethodMember, pMethodData);
      var result = AddInvokeStatementToMethod(pMethodMember, pMethodData, pTypeDeclaration, inParameters);
      AddOutParametersHandlingToMethod(pMethodMember, pMethodData, result);
    }

    private static CodeExpression AddInParametersCreationToMethod(CodeMemberMethod pMethodMember, MethodData pMethodData)
    {
      // Without WMI inputs, no dictionary is declared, and a null literal is passed to the invoke
      // call.
      var result = (CodeExpression)new CodePrimitiveExpression(null);
      if (pMethodData.InParameters != null)
      {
        var dictionaryType = new CodeTypeReference(typeof(IDictionary<string, object>));
        var createInstance = new CodeObjectCreateExpression(typeof(Dictionary<string, object>));
        var createInParameters = new CodeVariableDeclarationStatement(dictionaryType, "variablesIn", createInstance);
        pMethodMember.Statements.Add(createInParameters);

        result = new CodeVariableReferenceExpression(createInParameters.Name);
        // The dictionary key is the WMI parameter name, while the value is the matching pIn_
        // argument.
        var createInParametersAdd = new CodeMethodReferenceExpression(result, nameof(IDictionary<string, object>.Add));
        foreach (PropertyData inParameter in pMethodData.InParameters.Properties)
        {
          var name = new CodePrimitiveExpression(inParameter.Name);
          var value = new CodeVariableReferenceExpression("pIn_" + inParameter.Name);
          var invokeCreateInParametersAdd = new CodeMethodInvokeExpression(createInParametersAdd, name, value);
          pMethodMember.Statements.Add(invokeCreateInParametersAdd);
        }
        // An empty snippet statement emits a blank line, separating the input block from the call.
        pMethodMember.Statements.Add(new CodeSnippetStatement());
      }
      return result;
    }

    private static CodeVariableReferenceExpression AddInvokeStatementToMethod(CodeMemberMethod pMethodMember, MethodData pMethodData, CodeTypeDeclaration pTypeDeclaration, CodeExpression pInParametersReferenceExpression)
    {
      CodeMethodInvokeExpression callInvoke;

      // Static methods emit Default.InvokeStaticMethod<Class>(name, inputs). Instance methods emit
      // pSession.InvokeMethod<Class>(this, name, inputs), which passes the wrapper itself.
      if (pMethodData.Qualifiers.Contains("Static"))
      {
        var sessionVariableReference = new CodeVariableReferenceExpression(nameof(WmiSession.Default));
        var sessionInvokeReference = new CodeMethodReferenceExpression(sessionVariableReference, nameof(WmiSession.InvokeStaticMethod), new CodeTypeReference(pTypeDeclaration.Name));
        callInvoke = new CodeMethodInvokeExpression(sessionInvokeReference, new CodePrimitiveExpression(pMethodData.Name), pInParametersReferenceExpression);
      }
      else
      {
        var sessionReference = new CodeArgumentReferenceExpression("pSession");
        var sessionInvokeReference = new CodeMethodReferenceExpression(sessionReference, nameof(WmiSession.InvokeMethod), new CodeTypeReference(pTypeDeclaration.Name));
        callInvoke = new CodeMethodInvokeExpression(sessionInvokeReference, new CodeThisReferenceExpression(), new CodePrimitiveExpression(pMethodData.Name), pInParametersReferenceExpression);
      }

      // The call result is always stored in variablesOut, even when the method has no outputs to
      // read from it.
      var result = new CodeVariableDeclarationStatement(typeof(IDictionary<string, object>), "variablesOut", callInvoke);
      pMethodMember.Statements.Add(result);
      return new CodeVariableReferenceExpression(result.Name);
    }

    private static void AddOutParametersHandlingToMethod(CodeMemberMethod pMethodMember, MethodData pMethodData, CodeVariableReferenceExpression pResultReferenceExpression)
    {
      // Another blank line separates the call from the output handling.
      pMethodMember.Statements.Add(new CodeSnippetStatement());

      if (pMethodData.OutParameters != null)
      {
        if (pMethodData.OutParameters.Properties.Count > 1)
        {
          var outParameters = pMethodData.OutParameters.Properties.Cast<PropertyData>().Where(outParameter => !outParameter.Name.Equals("ReturnValue", StringComparison.OrdinalIgnoreCase)).ToList();
          foreach (PropertyData outParameter in outParameters)
          {
            // Each out argument is read from variablesOut by its WMI name and cast to its system
            // type. As C# requires, every out parameter is assigned before the return statement.
            var pResultParameter = new CodeIndexerExpression(pResultReferenceExpression, new CodePrimitiveExpression(outParameter.Name));
            var field = new CodeVariableReferenceExpression("rOut_" + outParameter.Name);
            var cast = new CodeCastExpression(outParameter.GetSystemType(), pResultParameter);
            var assign = new CodeAssignStatement(field, cast);
            pMethodMember.Statements.Add(assign);
          }
          pMethodMember.Statements.Add(new CodeSnippetStatement());
        }
        // ReturnValue is read last and cast to the same type used in AddReturnTypeToMethod, so the
        // generated return matches the declared return type.
        var indexer = new CodeIndexerExpression(pResultReferenceExpression, new CodePrimitiveExpression("ReturnValue"));
        var returncast = new CodeCastExpression(pMethodData.OutParameters.Properties["ReturnValue"].GetSystemType(), indexer);
        var returnStatement = new CodeMethodReturnStatement(returncast);
        pMethodMember.Statements.Add(returnStatement);
      }
    }
  }
}
