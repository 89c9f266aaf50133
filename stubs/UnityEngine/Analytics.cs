// Stand-in for UnityEngine (Unity engine): UnityEngine.Analytics. The scripts import the namespace and call
// nothing from it, so it holds only this placeholder.
namespace UnityEngine.Analytics
{
	internal static class AnalyticsPlaceholder
	{
	}
}
