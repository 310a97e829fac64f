// Stand-in for Unity Ads, which can't run here. There are no videos: a shown video reports Failed,
// unless a test's own call sets another result.
using System;

namespace UnityEngine.Advertisements;

public enum ShowResult { Failed, Skipped, Finished }

public class ShowOptions { public Action<ShowResult> resultCallback; }

public static class Advertisement
{
    public static bool isSupported = true, isInitialized;
    public static ShowResult result = ShowResult.Failed;
    public static void Initialize(string gameId) { isInitialized = true; Console.WriteLine("Unity Ads: initialized " + gameId); }
    public static bool IsReady() => isInitialized;
    public static void Show(string placementId, ShowOptions options)
    {
        Console.WriteLine("Unity Ads: video " + placementId);
        options.resultCallback(result);
    }
}
