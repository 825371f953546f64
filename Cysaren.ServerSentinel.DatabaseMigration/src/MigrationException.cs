/*
 * Declares an exception type whose constructors only pass their arguments to Exception, adding no
 * fields or behaviour of its own.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Cysaren.ServerSentinel.DatabaseMigration
{
   [Serializable()]
    public class MigrationException : Exception
    {
       public MigrationException(String pMessage, Exception pInnerException)
            : base(pMessage, pInnerException)
        {            
        }
        public MigrationException()
            : base()
        {
        }
        public MigrationException(String pMessage)
            : base(pMessage)
        {
        }
       /// <summary>
       /// Deserialization constructor: the base restores message and inner exception from pInfo,
       /// and because this class adds no fields, nothing more is read here.
       /// </summary>
       protected MigrationException(System.Runtime.Serialization.SerializationInfo pInfo, StreamingContext pContext)
            : base(pInfo, pContext)
        {
        }
    }
}
