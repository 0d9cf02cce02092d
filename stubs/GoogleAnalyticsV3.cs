// Stand-in for the Google Analytics plug-in (GoogleAnalyticsV3): prints what it is told.
using System;
using UnityEngine;

namespace GoogleAnalyticsUnity {}

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void LogScreen(string title) { Console.WriteLine("analytics: screen " + title); }
	public void LogEvent(string category, string action, string label, long value) {
		Console.WriteLine("analytics: " + category + " / " + action + " / " + label + " / " + value);
	}
}
