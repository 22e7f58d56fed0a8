// Stands in for the Chartboost ad SDK: an interstitial is cached at once and shown by printing.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBLocation
    {
        Default
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static void cacheInterstitial(CBLocation location)
        {
            cached.Add(location);
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return cached.Contains(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            cached.Remove(location);
            MonoBehaviour.print("Chartboost: interstitial " + location);
        }
    }
}
