/*
 * Regular-expression pattern. Each Pattern assignment recompiles the regex and sets a match-all
 * flag when the text equals ".*", ignoring case.
 */
#region Using Directives

using System;
using System.Text.RegularExpressions;
#endregion

namespace Cysaren.ServerSentinel.Core.Text.PatternMatching
{
	public class RegexPattern : PatternBase
	{
		private const string cMatchesAllPattern = ".*";
		private bool m_MatchesAll;
		private Regex m_Regex;


		#region Properties

		public override bool MatchesAll { get { return m_MatchesAll; } }
		#endregion


		#region Methods
		protected override bool InternalIsMatch(string pInput)
		{
			return m_Regex.IsMatch(pInput);
		}

		/// <summary>
		/// ArgumentNullException derives from ArgumentException, so null text also yields false
		/// here.
		/// </summary>
		public static bool IsValid(string pPattern)
		{
			bool aResult;

			try
			{
                new Regex( pPattern );
				aResult = true;
			} catch(ArgumentException){ aResult = false;}

			return aResult;
		}


		protected override void OnPatternChanged()
		{
			m_MatchesAll = cMatchesAllPattern.Equals(Pattern, StringComparison.OrdinalIgnoreCase);

			// An invalid expression throws at assignment time, not at match time.
			m_Regex = new Regex(Pattern, RegexOptions.Compiled);
		}
		#endregion
	}
}
