/*
 * Wildcard pattern whose matching is delegated to ShellBrowser.MatchPattern, with the text "*"
 * alone flagged as match-all so that call is skipped.
 */
#region Using Directives

using System;

using Cysaren.Shell;
#endregion

namespace Cysaren.ServerSentinel.Core.Text.PatternMatching
{
	public class WildcardPattern : PatternBase
	{
		private const string cMatchesAllPattern = "*";
		private bool m_MatchesAll;


		#region Properties

		public override bool MatchesAll { get { return m_MatchesAll; } }
		#endregion


		#region Methods

		protected override bool InternalIsMatch(string pInput)
		{
			return ShellBrowser.MatchPattern(pInput, Pattern);
		}


		protected override void OnPatternChanged()
		{
			m_MatchesAll = cMatchesAllPattern.Equals(Pattern, StringComparison.OrdinalIgnoreCase);
		}
		#endregion
	}
}
