// A plain stand-in for the DMAD ad and analytics SDK, not the SDK: no network, no ads. Each call is
// printed and added to Calls for tests to read; the rate-us and more-games calls return the store
// links set below.
using System;
using System.Collections.Generic;

public class DMAD
{
    public static readonly DMAD Instance = new DMAD();

    public string RateUsLink = "https://example.com/store/rate";
    public string MoreFunLink = "https://example.com/store/more";
    public readonly List<string> Calls = new List<string>();

    public void LogScreen(string screen) => Record("LogScreen " + screen);

    public void ShowInterstitial() => Record("ShowInterstitial");

    public void ShowCrossPromotion() => Record("ShowCrossPromotion");

    public string ShowRateUs()
    {
        Record("ShowRateUs");
        return RateUsLink;
    }

    public string ShowMoreFun()
    {
        Record("ShowMoreFun");
        return MoreFunLink;
    }

    void Record(string call)
    {
        Console.WriteLine("DMAD " + call);
        Calls.Add(call);
    }
}
