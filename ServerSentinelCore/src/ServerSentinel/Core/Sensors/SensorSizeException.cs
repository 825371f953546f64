/*
 * An exception that adds no state of its own; each constructor passes its arguments straight to
 * Exception.
 */
using System;

namespace Cysaren.ServerSentinel.Core.Sensors {

   [System.Serializable]
   public class SensorSizeException: Exception {

      public SensorSizeException () : base () {
      }

      public SensorSizeException (string pMessage) : base (pMessage) {
      }

      public SensorSizeException (string pMessage, Exception pInnerException) : base (pMessage, pInnerException) {
      }

      /// <summary>
      /// Formatters call this constructor when deserializing, and the Serializable attribute alone
      /// cannot rebuild an instance without it.
      /// </summary>
      protected SensorSizeException (System.Runtime.Serialization.SerializationInfo pInfo, System.Runtime.Serialization.StreamingContext pContext)
         : base (pInfo, pContext) {
      }

   }

}
