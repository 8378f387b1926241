// Stand-ins for Unity Analytics (UnityEngine.Cloud.Analytics) and the Google Analytics plug-in
// (GoogleAnalyticsV3, EventHitBuilder). They keep what they are given and print it when it is
// sent; nothing leaves the machine.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Cloud.Analytics {

	public static class UnityAnalytics {
		public static void StartSDK(string appId) {
			Console.WriteLine("Unity Analytics started: " + appId);
		}

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			List<string> values = new List<string>();
			foreach (KeyValuePair<string, object> pair in eventData) {
				values.Add(pair.Key + "=" + pair.Value);
			}
			Console.WriteLine("Unity Analytics event: " + customEventName + " {" + string.Join(", ", values) + "}");
		}
	}
}

/// <summary>
/// Queues the hits of a session and prints them when they are dispatched.
/// </summary>
public class GoogleAnalyticsV3 : MonoBehaviour {
	private List<string> hits = new List<string>();
	public string bundleVersion;

	public void StartSession() {
		hits.Add("session start");
	}

	public void StopSession() {
		hits.Add("session end");
	}

	public void LogScreen(string title) {
		hits.Add("screen " + title);
	}

	public void LogEvent(EventHitBuilder builder) {
		hits.Add("event " + builder);
	}

	public void DispatchHits() {
		Console.WriteLine("Google Analytics, version " + bundleVersion + ", sends " + hits.Count + " hits:");
		foreach (string hit in hits) {
			Console.WriteLine("  " + hit);
		}
		hits.Clear();
	}
}

public class EventHitBuilder {
	private List<string> values = new List<string>();

	public EventHitBuilder SetEventCategory(string eventCategory) {
		return Add("category", eventCategory);
	}

	public EventHitBuilder SetEventAction(string eventAction) {
		return Add("action", eventAction);
	}

	public EventHitBuilder SetEventLabel(string eventLabel) {
		return Add("label", eventLabel);
	}

	public EventHitBuilder SetCustomDimension(int dimensionNumber, string value) {
		return Add("dimension " + dimensionNumber, value);
	}

	public EventHitBuilder SetCustomMetric(int metricNumber, string value) {
		return Add("metric " + metricNumber, value);
	}

	private EventHitBuilder Add(string key, string value) {
		values.Add(key + "=" + value);
		return this;
	}

	public override string ToString() {
		return string.Join(", ", values);
	}
}
