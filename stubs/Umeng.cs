// Stand-in for the Umeng analytics SDK, an outside service: each call prints the event it would send.
using UnityEngine;

namespace Umeng.GA
{
    public enum PaySource { AppStore }
}

public class UmengAnalytics
{
    public static UmengAnalytics Instence = new UmengAnalytics();

    public void AnalyticsEvent(string eventId) => Debug.Log("Analytics event " + eventId);

    public void AnalyticsPay(double cash, Umeng.GA.PaySource source, double coin) => Debug.Log(string.Format("Analytics pay {0} from {1} for {2}", cash, source, coin));

    public void AnalyticsBuy(string item, int price) => Debug.Log(string.Format("Analytics buy {0} for {1}", item, price));
}
