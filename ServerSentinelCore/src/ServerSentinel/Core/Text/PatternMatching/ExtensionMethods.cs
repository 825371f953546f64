/*
 * Decides whether input passes a set of include and exclude patterns: it must match at least one
 * active include pattern, if any exist, and no active exclude pattern.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;

using Cysaren.ExtensionMethods;
#endregion

namespace Cysaren.ServerSentinel.Core.Text.PatternMatching
{
	public static class ExtensionMethods
	{
		public static bool IsMatch(this IEnumerable<IPattern> pSource, string pInput)
		{
			// Materialising the sequence once keeps the repeated scans below from re-running a
			// lazy source.
			IList<IPattern> aPatterns = pSource as IList<IPattern> ?? pSource.ToList();

			// An empty set accepts everything; a set whose patterns are all inactive also reaches
			// a true result.
			if(aPatterns.IsEmpty())
				return true;

			List<IPattern> aIncludePatterns = aPatterns.Where( x => x.Active && x.Type == PatternType.Include ).ToList();

			if(aIncludePatterns.Any() && !aIncludePatterns.Any( x => x.IsMatch(pInput) ))
				return false;

			IEnumerable<IPattern> aExcludePatterns = aPatterns.Where( x => x.Active && x.Type == PatternType.Exclude );

			if(!aExcludePatterns.Any())
				return true;

			return aExcludePatterns.All( x => !x.IsMatch(pInput) );
		}
	}
}
