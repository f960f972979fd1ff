/*
 * Writes analytics events to the Unity log only, one line each prefixed "Flurry"; a timed event
 * logs a start line and an end line.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The game's analytics events; each is written to the log as one line.
	/// </summary>
	public static class TallenorFlurry
	{
		public static void LogEvent(string eventName)
		{
			Debug.Log("Flurry " + eventName);
		}

		public static void LogEvent(string eventName, Dictionary<string, object> parameters)
		{
			// Parameters print in braces as key: value, joined by commas: event "buy" with id 3
			// logs "Flurry buy {id: 3}".
			Debug.Log("Flurry " + eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value)) + "}");
		}

		public static void LogEvent(string eventName, string key, object value)
		{
			LogEvent(eventName, new Dictionary<string, object> { { key, value } });
		}

		public static void TimeStart(string eventName)
		{
			Debug.Log("Flurry start " + eventName);
		}

		public static void TimeEnd(string eventName)
		{
			Debug.Log("Flurry end " + eventName);
		}
	}
}
