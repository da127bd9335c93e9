// Stand-in for Google Analytics for Unity v4: records each hit it is sent (GoogleAnalyticsV4.Hits) and writes it to the console.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public static readonly List<string> Hits = new List<string>();
	private static GoogleAnalyticsV4 _instance;

	static GoogleAnalyticsV4() { Engine.WorldReset += delegate { Hits.Clear(); }; }

	public static GoogleAnalyticsV4 getInstance() { return _instance; }

	private void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	private static void Send(string hit)
	{
		Hits.Add(hit);
		Debug.Log("Google Analytics hit: " + hit);
	}

	public void StartSession() { Send("session start"); }

	public void LogScreen(string title) { Send("screen " + title); }

	public void LogEvent(EventHitBuilder builder)
	{
		Send(string.Format("event {0} | {1} | {2} | {3}", builder._category, builder._action, builder._label, builder._value));
	}

	public void LogTiming(TimingHitBuilder builder)
	{
		Send(string.Format("timing {0} | {1} | {2} | {3}", builder._category, builder._interval, builder._name, builder._label));
	}

	public void LogTransaction(TransactionHitBuilder builder)
	{
		Send(string.Format("transaction {0} | {1} | {2} | {3} | {4} | {5}", builder._id, builder._affiliation, builder._revenue, builder._tax, builder._shipping, builder._currencyCode));
	}
}

public class EventHitBuilder
{
	internal string _category, _action, _label;
	internal long _value;

	public EventHitBuilder SetEventCategory(string eventCategory) { _category = eventCategory; return this; }
	public EventHitBuilder SetEventAction(string eventAction) { _action = eventAction; return this; }
	public EventHitBuilder SetEventLabel(string eventLabel) { _label = eventLabel; return this; }
	public EventHitBuilder SetEventValue(long eventValue) { _value = eventValue; return this; }
}

public class TimingHitBuilder
{
	internal string _category, _name, _label;
	internal long _interval;

	public TimingHitBuilder SetTimingCategory(string timingCategory) { _category = timingCategory; return this; }
	public TimingHitBuilder SetTimingInterval(long timingInterval) { _interval = timingInterval; return this; }
	public TimingHitBuilder SetTimingName(string timingName) { _name = timingName; return this; }
	public TimingHitBuilder SetTimingLabel(string timingLabel) { _label = timingLabel; return this; }
}

public class TransactionHitBuilder
{
	internal string _id, _affiliation, _currencyCode;
	internal double _revenue, _tax, _shipping;

	public TransactionHitBuilder SetTransactionID(string transactionID) { _id = transactionID; return this; }
	public TransactionHitBuilder SetAffiliation(string affiliation) { _affiliation = affiliation; return this; }
	public TransactionHitBuilder SetRevenue(double revenue) { _revenue = revenue; return this; }
	public TransactionHitBuilder SetTax(double tax) { _tax = tax; return this; }
	public TransactionHitBuilder SetShipping(double shipping) { _shipping = shipping; return this; }
	public TransactionHitBuilder SetCurrencyCode(string currencyCode) { _currencyCode = currencyCode; return this; }
}
