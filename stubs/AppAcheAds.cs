// Stand-in for the AppAche SDK, which can't run here: an ad prints a line with its space id.
using UnityEngine;

public static class AppAcheAds
{
    public static void LoadAd(string spaceId, MonoBehaviour caller) => System.Console.WriteLine("AppAche: ad " + spaceId);
}
