/*
 * Base for text patterns that are persisted as XML and act as include or exclude filters.
 * Subclasses supply the matching logic and a MatchesAll shortcut. They are told through
 * OnPatternChanged each time Pattern is assigned, including by XML deserialization, so they can
 * rebuild cached state. Equality and hashing use only the pattern text and Type, not Active.
 */
#region Using Directives

using System;
using System.Xml.Serialization;

using Cysaren.ExtensionMethods;
#endregion

namespace Cysaren.ServerSentinel.Core.Text.PatternMatching
{
	[Serializable]
	[XmlType("Pattern")]
	public abstract class PatternBase : IPattern
	{
		private string m_Pattern;


		#region Properties

		public abstract bool MatchesAll { get; }


		[XmlAttribute]
		public bool Active { get; set; }


		[XmlText]
		public string Pattern 
		{
			get
			{
				return m_Pattern;
			}
			set
			{
				m_Pattern = value;

				OnPatternChanged();
			}
		}


		[XmlAttribute]
		public PatternType Type { get; set; }

		#endregion


		#region Constructors

		/// <summary>
		/// A new pattern starts active and as an include filter.
		/// </summary>
		protected PatternBase()
		{
			Active	= true;
			Type	= PatternType.Include;
		}
		
		#endregion


#region Methods
		protected abstract bool InternalIsMatch(string pInput);


		#region Overrides

		protected bool Equals(PatternBase pOther)
		{
			return string.Equals(m_Pattern, pOther.m_Pattern) && Type == pOther.Type;
		}

		#region Object

		public override bool Equals(object pObj)
		{
			if(ReferenceEquals(null, pObj))
				return false;

			if(ReferenceEquals(this, pObj))
				return true;

			// Exact runtime types must agree, so a RegexPattern and a WildcardPattern with the
			// same text and Type are unequal.
			if(pObj.GetType() != GetType())
				return false;

			return Equals((PatternBase)pObj);
		}

		public override int GetHashCode()
		{
			return ((m_Pattern != null ? m_Pattern.GetHashCode() : 0) * 397) ^ (int)Type;
		}
		#endregion

		#endregion


		public bool IsMatch(string pInput)
		{
			// Empty input is rejected the same way as null.
			if(pInput.IsNullOrEmpty())
				throw new ArgumentNullException("pInput");

			// The match-all shortcut skips InternalIsMatch entirely.
			if(MatchesAll)
				return true;

			return InternalIsMatch(pInput);
		}


		protected virtual void OnPatternChanged(){}
		#endregion
	}
}
