using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Security;
using Cysaren.ExtensionMethods;

namespace Cysaren.DataModel
{
	namespace GSM
	{
		/// <summary>
		/// An exception thrown when communicating directly with a GSM module using an AT command fails.
		/// </summary>
		/// <threadsafety static="False" instance="False"/>
		/// <relatesto>Cysaren.DataModel.GSM.GsmException</relatesto>
		/// <seealso cref="Cysaren.DataModel.GSM.GsmException"/>
		/// <revisionHistory>
		///		<revision date='08/26/2007' version='2.0.0'>Revised for version 2.0.</revision>
		/// </revisionHistory>
		[Serializable]
		public class GsmAtCommandException : GsmException
		{ 
			private readonly string m_AtCommand;

			/// <summary>
			/// Gets the command that caused the exception.
			/// </summary>
			/// <value>The command.</value>
			public string AtCommand
			{
				get { return m_AtCommand; }
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="GsmAtCommandException"/> class.
			/// </summary>
			/// <param name="pAtCommand">The command that caused the exception.</param>
			/// <param name="pMessage">The message.</param>
			/// <revisionHistory>
			///		<revision date='08/26/2007' version='2.0.0'>Revised for version 2.0.</revision>
			/// </revisionHistory>
			public GsmAtCommandException(string pAtCommand, string pMessage) : base(pMessage)
			{
				if (string.IsNullOrEmpty(pAtCommand))
					throw new ArgumentNullException("pAtCommand");

				m_AtCommand = pAtCommand;
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="GsmAtCommandException"/> class.
			/// </summary>
			/// <param name="pAtCommand">The AT command that failed.</param>
			/// <param name="pMessage">The exception message.</param>
			/// <param name="pInnerException">The inner exception.</param>
			/// <revisionHistory>
			///		<revision date='08/26/2007' version='2.0.0'>Revised for version 2.0.</revision>
			/// </revisionHistory>
			public GsmAtCommandException(string pAtCommand, string pMessage, Exception pInnerException)
				: base(pMessage, pInnerException)
			{
				if (string.IsNullOrEmpty(pAtCommand))
					throw new ArgumentNullException("pAtCommand");

				m_AtCommand = pAtCommand;
			}

			#region Serialization

			/// <summary>
			/// <para>
			/// Initializes a new instance of the <see cref="GsmAtCommandException"/> class.</para>
			/// </summary>
			/// <param name="pSerializationInfo">The p serialization info.</param>
			/// <param name="pStreamingContext">The p streaming context.</param>
			/// <revisionHistory>
			///		<revision date='08/26/2007' version='2.0.0'>Revised for version 2.0.</revision>
			/// </revisionHistory>
			protected GsmAtCommandException(SerializationInfo pSerializationInfo,
			                                StreamingContext pStreamingContext) : base(pSerializationInfo, pStreamingContext)
			{
				var pi = this.GetPropertyInfo(pX => pX.AtCommand);
				m_AtCommand = pSerializationInfo.GetString(pi.Name);
			}

			/// <summary>
			/// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with information about the exception.
			/// </summary>
			/// <param name="pSerializationInfo">The p serialization info.</param>
			/// <param name="pStreamingContext">The p streaming context.</param>
			/// <exception cref="T:System.ArgumentNullException">The <paramref name="pSerializationInfo"/> parameter is a null reference (Nothing in Visual Basic).</exception>
			/// <revisionHistory>
			///		<revision date='08/26/2007' version='2.0.0'>Revised for version 2.0.</revision>
			/// </revisionHistory>
			[SecurityCritical]
			public override void GetObjectData(SerializationInfo pSerializationInfo, StreamingContext pStreamingContext)
			{
				base.GetObjectData(pSerializationInfo, pStreamingContext);
				var pi = this.GetPropertyInfo(pX => pX.AtCommand);
				pSerializationInfo.AddValue(pi.Name, m_AtCommand);
			}

			#endregion
		}
	}
}
