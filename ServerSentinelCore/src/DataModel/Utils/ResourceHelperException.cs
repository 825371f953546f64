/*
 * Defines a serializable exception type that adds no data of its own: every constructor forwards
 * to the matching Exception constructor, so a message and a wrapped cause behave exactly as on the
 * base type. The [Serializable] attribute, the protected constructor taking SerializationInfo and
 * the GetObjectData override work as a pair, letting an instance be written out and rebuilt
 * elsewhere with its base state intact.
 */
using System;
using System.Runtime.Serialization;

namespace Cysaren.DataModel.Utils
{
	/// <summary>
	/// Base exception type for those thrown by Resource Helper program
	/// </summary>
	[Serializable]
	public class ResourceHelperException : Exception
	{
		/// <summary>
		/// Creates a new <see cref="ResourceHelperException"/> instance.
		/// </summary>
		public ResourceHelperException()
		{
		}

		/// <summary>
		/// Creates a new <see cref="ResourceHelperException"/> instance.
		/// </summary>
		/// <param name="pMessage">Message describing the exception.</param>
		public ResourceHelperException(string pMessage) : base(pMessage)
		{
		}

		/// <summary>
		/// Creates a new <see cref="ResourceHelperException"/> instance.
		/// </summary>
		/// <param name="pMessage">Message describing the exception.</param>
		/// <param name="pInnerException">Exception that this exception wraps.</param>
		public ResourceHelperException(string pMessage, Exception pInnerException) :
			base(pMessage, pInnerException)
		{
		}

		/// <summary>
		/// Creates a new <see cref="ResourceHelperException"/> instance.
		/// </summary>
		/// <param name="pInfo"><see cref="SerializationInfo"/> that holds the serialized
		/// object data about the exception being thrown.</param>
		/// <param name="pContext"><see cref="StreamingContext"/> that contains contextual information
		/// about the source or destination.</param>
		protected ResourceHelperException(SerializationInfo pInfo, StreamingContext pContext)
			: base(pInfo, pContext)
		{
		}

		/// <summary>
		/// Sets the <see cref="SerializationInfo"/> with information about the exception.
		/// </summary>
		/// <param name="pInfo"><see cref="SerializationInfo"/> that holds the object data of the exception being thrown.</param>
		/// <param name="pContext"><see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
		public override void GetObjectData(SerializationInfo pInfo, StreamingContext pContext)
		{
			// The base call stores the standard exception state, such as message, inner exception
			// and stack trace, which the protected constructor later reads back through its own
			// base call; any field added to this class must be written here and read there under
			// the same key.
			base.GetObjectData(pInfo, pContext);
		}
	}
}
