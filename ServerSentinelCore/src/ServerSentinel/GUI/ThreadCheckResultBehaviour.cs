/*
 * Value 3 combines Show and Save; the last three names alias earlier members.
 */
namespace Cysaren.ServerSentinel.GUI {
	public enum ThreadCheckResultBehaviour {
		None = 0,
		Show = 1,
		Save = 2,
		SaveAndShow = 3,
		ShowCheckResult = Show,
		PersistCheckResult = Save,
		PersistCheckResultAndShowCheckResult = SaveAndShow
	}
}
