using System;

namespace Cysaren.ServerSentinel.Core.Text.PatternMatching {
	/// <summary>
	/// Interface for a text pattern supporting different pattern types, include/exclude patterns and different matching types
	/// </summary>
	public interface IPattern {
		/// <summary>
		/// Defines whether the pattern is active, only active patterns are evaluated
		/// </summary>
		bool Active { get; set; }

		/// <summary>
		/// Tells whether this pattern matches any input
		/// </summary>
		bool MatchesAll { get; }

		/// <summary>
		/// The pattern
		/// </summary>
		string Pattern { get; set; }

		/// <summary>
		/// Pattern type to define whether this is a include or exclude pattern
		/// </summary>
		PatternType Type { get; set; }

		/// <summary>
		/// Returns whether this pattern is matched in the specified input
		/// </summary>
		/// <param name="pInput">Input to check</param>
		/// <returns>true if input matches</returns>
		bool IsMatch(string pInput);
	}
}
