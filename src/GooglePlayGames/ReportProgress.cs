/*
 * Declares an internal callback type that reports a progress value under a string id and answers
 * through a bool callback.
 */
namespace GooglePlayGames
{
	internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
