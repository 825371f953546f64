/*
 * Exception that carries WMI failure context: an error code, the management scope, which must be
 * given, and optionally the query and property name involved. The shorter constructors chain down
 * to the two full ones and pass null for the query and property they omit. Serialization stores
 * the four fields in GetObjectData and reads them back in the protected constructor under the same
 * keys, so the two must change together.
 */
using System;
using System.Management;
using System.Runtime.Serialization;
using Cysaren.ExtensionMethods;

namespace Cysaren.DataModel.WMI
{
	[Serializable]
	public class WmiException : Exception
	{
		private readonly WmiErrorCode m_ErrorCode;
		public WmiErrorCode ErrorCode
		{
			get
			{
				return this.m_ErrorCode;
			}
		}

		private readonly ManagementScope m_ManagementScope;
		public ManagementScope ManagementScope
		{
			get
			{
				return this.m_ManagementScope;
			}
		}

		private readonly string m_Property;
		public string Property
		{
			get
			{
				return this.m_Property;
			}
		}

		private readonly ObjectQuery m_Query;
		public ObjectQuery Query
		{
			get
			{
				return this.m_Query;
			}
		}


		/// <summary>
		/// Chains with a null query; the next overload then adds a null property.
		/// </summary>
		public WmiException(WmiErrorCode pErrorCode, ManagementScope pManagementScope, string pMessage)
			: this(pErrorCode, pManagementScope, (ObjectQuery)null, pMessage)
		{
		}

		public WmiException(WmiErrorCode pErrorCode, ManagementScope pManagementScope, ObjectQuery pQuery, string pMessage)
			: this(pErrorCode, pManagementScope, pQuery, (string)null, pMessage)
		{
		}

		public WmiException(WmiErrorCode pErrorCode, ManagementScope pManagementScope, ObjectQuery pQuery, string pProperty, string pMessage)
			: base(pMessage)
		{
			// A null scope throws before any field is set, while query and property may stay null.
			if (pManagementScope == null)
				throw new ArgumentNullException(nameof(pManagementScope));

			this.m_ErrorCode = pErrorCode;
			this.m_ManagementScope = pManagementScope;
			this.m_Property = pProperty;
			this.m_Query = pQuery;
		}

		public WmiException(WmiErrorCode pErrorCode, ManagementScope pManagementScope, string pMessage, Exception pInnerException)
			: this(pErrorCode, pManagementScope, (ObjectQuery)null, pMessage, pInnerException)
		{
		}

		public WmiException(WmiErrorCode pErrorCode, ManagementScope pManagementScope, ObjectQuery pQuery, string pMessage, Exception pInnerException)
			: this(pErrorCode, pManagementScope, pQuery, (string)null, pMessage, pInnerException)
		{
		}

		/// <summary>
		/// Repeats the scope check because this overload reaches the base constructor that also
		/// keeps the inner exception.
		/// </summary>
		public WmiException(WmiErrorCode pErrorCode, ManagementScope pManagementScope, ObjectQuery pQuery, string pProperty, string pMessage, Exception pInnerException)
			: base(pMessage, pInnerException)
		{
			if (pManagementScope == null)
				throw new ArgumentNullException(nameof(pManagementScope));

			this.m_ErrorCode = pErrorCode;
			this.m_ManagementScope = pManagementScope;
			this.m_Property = pProperty;
			this.m_Query = pQuery;
		}

		protected WmiException(SerializationInfo pSerializationInfo, StreamingContext pStreamingContext) : base(pSerializationInfo, pStreamingContext)
		{
			// Keys come from nameof on the fields, so renaming a field changes its key and data
			// stored under the old name no longer reads back.
			this.m_ErrorCode = (WmiErrorCode)pSerializationInfo.GetValue(nameof(this.m_ErrorCode), typeof(WmiErrorCode));
			// The generic GetValue is an extension method, since SerializationInfo itself has
			// none.
			this.m_ManagementScope = pSerializationInfo.GetValue<ManagementScope>(nameof(this.m_ManagementScope));
			this.m_Property = pSerializationInfo.GetString(nameof(this.m_Property));
			this.m_Query = pSerializationInfo.GetValue<ObjectQuery>(nameof(this.m_Query));
		}

		public override void GetObjectData(SerializationInfo pSerializationInfo, StreamingContext pStreamingContext)
		{
			// The base call comes first so the message and inner exception are stored alongside
			// the added values.
			base.GetObjectData(pSerializationInfo, pStreamingContext);

			pSerializationInfo.AddValue(nameof(this.m_ErrorCode), this.m_ErrorCode);
			pSerializationInfo.AddValue(nameof(this.m_ManagementScope), this.m_ManagementScope);
			pSerializationInfo.AddValue(nameof(this.m_Property), this.m_Property);
			pSerializationInfo.AddValue(nameof(this.m_Query), this.m_Query);
		}
	}
}
