/*
 * Defines the SNMP exception hierarchy: SnmpException is the base, and each subclass derives from
 * it directly, so a single catch of SnmpException handles all of them. Every class offers the same
 * four constructors: none, a message, a message plus inner exception, and a protected
 * serialization constructor. The message-only constructors pass null as the inner exception to the
 * base. All classes are marked Serializable and add no fields of their own. Their state is
 * therefore just the base exception's message and inner exception, which the serialization
 * constructors hand to the base to restore.
 */
using System;
namespace Cysaren.DataModel.Snmp {
	/// <summary>
	/// Summary description for SnmpException. All snmp exceptions are derived from this class
	/// </summary>
	[Serializable]
	public class SnmpException : System.Exception {
		/// <summary>
		/// Constructor
		/// </summary>
		public SnmpException() : base() {
		}

		/// <summary>
		/// Constructor, accepting a message
		/// </summary>
		/// <param name="pMessage"></param>
		public SnmpException(string pMessage) : base (pMessage, null) {
		}

		/// <summary>
		/// Constructor, accepting a message and another exception as inner exception
		/// </summary>
		/// <param name="pMessage"></param>
		/// <param name="pInnerException"></param>
		public SnmpException(string pMessage, System.Exception pInnerException) : base (pMessage, pInnerException) {}		protected SnmpException(System.Runtime.Serialization.SerializationInfo pInfo, System.Runtime.Serialization.StreamingContext pContext) : base(pInfo, pContext) {}
	}

	/// <summary>
	/// Summary description for SnmpTreeCreationException
	/// </summary>
	[Serializable]
	public class SnmpTreeCreationException : SnmpException {
		/// <summary>
		/// Constructor	
		/// </summary>
		public SnmpTreeCreationException() : base() {
		}

		/// <summary>
		/// Constructor, accepting a message
		/// </summary>
		/// <param name="pMessage"></param>
		public SnmpTreeCreationException(string pMessage) : base (pMessage, null) {
		}

		/// <summary>
		/// Constructor, accepting a message and another exception as inner exception
		/// </summary>
		/// <param name="pMessage"></param>
		/// <param name="pInnerException"></param>
		public SnmpTreeCreationException(string pMessage, System.Exception pInnerException) : base (pMessage, pInnerException) {}

		/// <summary>
		/// Called by the runtime formatter when deserializing; it passes the data to SnmpException,
		/// which forwards it to System.Exception, where message and inner exception are read back.
		/// </summary>
		protected SnmpTreeCreationException(System.Runtime.Serialization.SerializationInfo pInfo, System.Runtime.Serialization.StreamingContext pContext) : base(pInfo, pContext) {}
	}

	/// <summary>
	/// Summary description for SnmpDatabaseException
	/// </summary>
	[Serializable]
	public class SnmpDatabaseException : SnmpException {
		/// <summary>
		/// Constructor	
		/// </summary>
		public SnmpDatabaseException() : base() {
		}

		/// <summary>
		/// Constructor, accepting a message
		/// </summary>
		/// <param name="pMessage"></param>
		public SnmpDatabaseException(string pMessage) : base (pMessage, null) {
		}

		/// <summary>
		/// Constructor, accepting a message and another exception as inner exception
		/// </summary>
		/// <param name="pMessage"></param>
		/// <param name="pInnerException"></param>
		public SnmpDatabaseException(string pMessage, System.Exception pInnerException) : base (pMessage, pInnerException) {}

		/// <summary>
		/// Same deserialization path as the other subclasses; since no fields are added, nothing
		/// beyond the base data needs restoring.
		/// </summary>
		protected SnmpDatabaseException(System.Runtime.Serialization.SerializationInfo pInfo, System.Runtime.Serialization.StreamingContext pContext) : base(pInfo, pContext) {}
	}

	/// <summary>
	/// Summary description for SnmpTestEnvironmentException
	/// </summary>
	[Serializable]
	public class SnmpTestEnvironmentException : SnmpException {
		/// <summary>
		/// Constructor	
		/// </summary>
		public SnmpTestEnvironmentException() : base() {
		}

		/// <summary>
		/// Constructor, accepting a message
		/// </summary>
		/// <param name="pMessage"></param>
		public SnmpTestEnvironmentException(string pMessage) : base (pMessage, null) {
		}

		/// <summary>
		/// Constructor, accepting a message and another exception as inner exception
		/// </summary>
		/// <param name="pMessage"></param>
		/// <param name="pInnerException"></param>
		public SnmpTestEnvironmentException(string pMessage, System.Exception pInnerException) : base (pMessage, pInnerException) {}

		/// <summary>
		/// Lets this exception be rebuilt after serialization with its message and inner exception
		/// intact, as the Serializable attribute requires for exceptions.
		/// </summary>
		protected SnmpTestEnvironmentException(System.Runtime.Serialization.SerializationInfo pInfo, System.Runtime.Serialization.StreamingContext pContext) : base(pInfo, pContext) {}
	}


	/// <summary>
	/// Summary description for DestinationFailedException
	/// </summary>
	[Serializable]
	public class DestinationFailedException : SnmpException {
		/// <summary>
		/// Constructor	
		/// </summary>
		public DestinationFailedException() : base() {
		}

		/// <summary>
		/// Constructor, accepting a message
		/// </summary>
		/// <param name="pMessage"></param>
		public DestinationFailedException(string pMessage) : base (pMessage, null) {
		}

		/// <summary>
		/// Constructor, accepting a message and another exception as inner exception
		/// </summary>
		/// <param name="pMessage"></param>
		/// <param name="pInnerException"></param>
		public DestinationFailedException(string pMessage, System.Exception pInnerException) : base (pMessage, pInnerException) {}

		/// <summary>
		/// Protected so only the runtime and derived classes use it; it chains to SnmpException
		/// exactly like the sibling exception types.
		/// </summary>
		protected DestinationFailedException(System.Runtime.Serialization.SerializationInfo pInfo, System.Runtime.Serialization.StreamingContext pContext) : base(pInfo, pContext) {}
	}
}
