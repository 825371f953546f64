/*
 * Carries either one failed condition together with the exception that caused it, or a list of
 * nested condition failures, and turns either form into text. The single-condition constructor
 * requires both arguments, and ToLocalizedString relies on that when it reads the condition's name
 * and id and the inner exception's message. The list constructor leaves the condition null, so
 * Message and ToLocalizedString walk the list instead and recurse into each entry. GetObjectData
 * writes both fields and the serialization constructor reads them back under the same keys, so
 * those key strings must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

using Cysaren.ServerSentinel.Core.Properties;

namespace Cysaren.DataModel.Conditions
{
	/// <summary>
	/// represents that an error occurred evaluating a condition.
	/// </summary>
	[Serializable]
	public class ConditionEvaluationException : Exception
	{
		#region Member Variables

		/// <summary>
		/// Non-null only after the single-condition constructor or deserialization; when set,
		/// ToLocalizedString takes the formatted single-condition path.
		/// </summary>
		private readonly Condition m_Condition;

		/// <summary>
		/// Null unless the list constructor or deserialization supplied it.
		/// </summary>
		private readonly IList<ConditionEvaluationException> m_ExceptionList;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ConditionEvaluationException"/> class.
		/// </summary>
		/// <param name="pCondition">The condition.</param>
		/// <param name="pInnerException">The inner exception.</param>
		public ConditionEvaluationException(Condition pCondition, Exception pInnerException)
			: base("Error evaluating a condition.", pInnerException)
		{
			if (pCondition == null)
			{
				throw new ArgumentNullException(@"pCondition");
			}

			// Rejecting a null inner exception keeps InnerException.Message in ToLocalizedString
			// from failing for instances built this way.
			if (pInnerException == null)
			{
				throw new ArgumentNullException("pInnerException");
			}

			m_Condition = pCondition;
			m_ExceptionList = null;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ConditionEvaluationException"/> class.
		/// </summary>
		/// <param name="pExceptions">A list of condition evaluation exceptions</param>
		public ConditionEvaluationException(List<ConditionEvaluationException> pExceptions)
		{
			m_Condition = null;
			// The caller's list reference is kept as is, so entries the caller adds later are
			// included in Message and ToLocalizedString.
			m_ExceptionList = pExceptions;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ConditionEvaluationException"/> class.
		/// </summary>
		public ConditionEvaluationException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ConditionEvaluationException"/> class.
		/// </summary>
		/// <param name="pMessage">The message.</param>
		public ConditionEvaluationException(string pMessage) : base(pMessage)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ConditionEvaluationException"/> class.
		/// </summary>
		/// <param name="pMessage">The message.</param>
		/// <param name="pException">The exception.</param>
		public ConditionEvaluationException(string pMessage, Exception pException)
			: base(pMessage, pException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ConditionEvaluationException"/> class.
		/// </summary>
		/// <param name="pInfo">The info.</param>
		/// <param name="pContext">The context.</param>
		protected ConditionEvaluationException(SerializationInfo pInfo, StreamingContext pContext)
			: base(pInfo, pContext)
		{
			// With no info the fields stay null, and the instance then behaves like one with
			// neither a condition nor a list.
			if (pInfo == null)
			{
				return;
			}

			// The keys match those in GetObjectData, and "as" yields null rather than throwing if
			// the stored value has another type.
			m_Condition = pInfo.GetValue("m_Condition", typeof(Condition)) as Condition;
			m_ExceptionList = pInfo.GetValue("m_ExceptionList", typeof(IList<ConditionEvaluationException>)) as IList<ConditionEvaluationException>;
		}

		#endregion

		#region Methods

		/// <summary>
		/// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with information about the exception.
		/// </summary>
		/// <param name="pInfo">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="pContext">The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
		/// <exception cref="T:System.ArgumentNullException">The <paramref name="pInfo"/> parameter is a null reference (Nothing in Visual Basic). </exception>
		/// <PermissionSet><IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="*AllFiles*" PathDiscovery="*AllFiles*"/><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="SerializationFormatter"/></PermissionSet>
		public override void GetObjectData(SerializationInfo pInfo, StreamingContext pContext)
		{
			// The base call writes the standard exception state, such as the message and inner
			// exception, alongside the two fields below.
			base.GetObjectData(pInfo, pContext);

			pInfo.AddValue("m_Condition", m_Condition);
			pInfo.AddValue("m_ExceptionList", m_ExceptionList);
		}

		/// <summary>
		/// Returns a localized string representing this instance.
		/// </summary>
		/// <returns>a localized string representing this instance</returns>
		public string ToLocalizedString()
		{
			// Only single-condition instances reach this branch; instances built from a message or
			// with no arguments have no condition and fall through to the list loop.
			if (Condition != null)
			{
				return string.Format(CultureInfo.CurrentCulture, Resources.ConditionEvaluationExceptionFound, Condition.Name, Condition.Id, InnerException.Message);
			}

			var lBuilder = new StringBuilder();
			// A null or empty list skips the loop, so the result is an empty string.
			for (int i = 0; m_ExceptionList != null && i < m_ExceptionList.Count; ++i)
			{
				if (i > 0)
				{
					lBuilder.Append(Environment.NewLine);
				}
				
				// Each entry gets the resource text followed by its own localized string; two
				// entries give resource, first text, a newline, then resource, second text.
				lBuilder.Append(Resources.ConditionEvaluationExceptionFound);
				lBuilder.Append(m_ExceptionList[i].ToLocalizedString());
			}

			return lBuilder.ToString();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the message.
		/// </summary>
		/// <value>The message.</value>
		public override string Message
		{
			get
			{
				// Any() sends an empty list to the base message. Entries with messages "A" and "B"
				// give "A", newline, "B", newline, so the result ends with a trailing newline.
				if (m_ExceptionList != null && m_ExceptionList.Any())
				{
					string lMessage = string.Empty;
					foreach (ConditionEvaluationException lException in m_ExceptionList)
					{
						lMessage += lException.Message;
						lMessage += Environment.NewLine;
					}

					return lMessage;
				}

				return base.Message;
			}

		}

		/// <summary>
		/// Gets the condition.
		/// </summary>
		/// <value>The condition.</value>
		public Condition Condition
		{
			get
			{
				return m_Condition;
			}
		}

		#endregion
	}
}
