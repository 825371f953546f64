namespace Cysaren.ServerSentinel.Core.Text.PatternMatching {
	/// <summary>
	/// Defines whether the pattern is a include or exclude pattern.
	/// </summary>
	public enum PatternType {
		/// <summary>
		/// The pattern is defined to include matches.
		/// </summary>
		Include = 0,

		/// <summary>
		/// The pattern is defined to exclude matches.
		/// </summary>
		Exclude = 1
	}
}
