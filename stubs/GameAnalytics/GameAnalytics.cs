// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): nothing is sent; the events are recorded in order.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
	public enum GAResourceFlowType { Source, Sink }

	public static class GameAnalytics
	{
		public static readonly List<(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)> ResourceEvents
			= new List<(GAResourceFlowType, string, float, string, string)>();

		public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
			=> ResourceEvents.Add((flowType, currency, amount, itemType, itemId));
	}
}
