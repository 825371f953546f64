/*
 * Exception for failed runtime code generation that can carry the CompilerResults, saved under the
 * "Results" key when serialized and restored when deserialized.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace Cysaren.DataModel.CodeGeneration
{
   [Serializable]
   public class CodeGenerationException : Exception
   {
      internal const string cServiceDisplayName = "Server Sentinel Service";
      /// <summary>
      /// Null unless the CompilerResults constructor or deserialization supplied results.
      /// </summary>
      private readonly CompilerResults m_Results;
      public CompilerResults CompilerResults
      {
         get { return m_Results; }
      }

      public CodeGenerationException()
      {
      }

      public CodeGenerationException(string pMessage, Exception pException) : base(pMessage, pException)
      {
      }

      public CodeGenerationException(string pMessage) : base(pMessage)
      {
      }

      protected CodeGenerationException(SerializationInfo pInfo, StreamingContext pContext) : base(pInfo, pContext)
      {
         if (pInfo == null)
            return;

         // The as cast yields null if the stored value is not CompilerResults.
         m_Results = pInfo.GetValue("Results", typeof(CompilerResults)) as CompilerResults;
      }

      public CodeGenerationException(string pMessage, CompilerResults pResults) : base(pMessage)
      {
         m_Results = pResults;
      }

      public override void GetObjectData(SerializationInfo pInfo, StreamingContext pContext)
      {
         base.GetObjectData(pInfo, pContext);
         // Uses the same "Results" key the deserialization constructor reads back.
         pInfo.AddValue("Results", m_Results);
      }
   }
}
