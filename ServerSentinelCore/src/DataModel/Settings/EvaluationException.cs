/*
 * Defines the exception thrown when rule evaluation fails, using the standard Exception
 * constructors, optionally with an inner cause.
 */
using System;
using System.Runtime.Serialization;

namespace Cysaren.DataModel.Settings
{
  // Ошибка во время оценки правил.

  [Serializable]

  public class EvaluationException : Exception
  {
    public EvaluationException()
    {
    }

    public EvaluationException(String pMessage) : base(pMessage)
    {
    }

    public EvaluationException(String pMessage, Exception pInnerException) : base(pMessage, pInnerException)
    {
    }

    /// <summary>
    /// Rebuilds the message and inner exception from serialized data, so the exception can cross
    /// process boundaries.
    /// </summary>
    protected EvaluationException(SerializationInfo pInfo, StreamingContext pContext) : base(pInfo, pContext)
    {
    }
  }
}
