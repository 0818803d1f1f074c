// Stand-in for the Google Analytics plugin (GoogleAnalyticsV3, AppViewHitBuilder, EventHitBuilder):
// only the members the game calls. Each hit is recorded in Hits; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public List<string> Hits = new List<string>();

	public void LogScreen(AppViewHitBuilder builder)
	{
		Hits.Add("Screen " + builder.screenName);
	}

	public void LogEvent(EventHitBuilder builder)
	{
		Hits.Add("Event " + builder.category + "/" + builder.action + "/" + builder.label + "/" + builder.value);
	}
}

public class AppViewHitBuilder
{
	internal string screenName;
	public AppViewHitBuilder SetScreenName(string name) { screenName = name; return this; }
}

public class EventHitBuilder
{
	internal string category, action, label;
	internal long value;
	public EventHitBuilder SetEventCategory(string s) { category = s; return this; }
	public EventHitBuilder SetEventAction(string s) { action = s; return this; }
	public EventHitBuilder SetEventLabel(string s) { label = s; return this; }
	public EventHitBuilder SetEventValue(long v) { value = v; return this; }
}
