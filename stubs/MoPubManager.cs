// Stand-in for the MoPub ad service, which is not rebuilt: no ad network is called; each call prints
// what it did.
using System;
using System.Collections.Generic;

public class MoPubManager
{
    public static string interstitial_GO = "interstitial_GO";
    public static string interstitial_MM = "interstitial_MM";
    static HashSet<string> loaded = new HashSet<string>();

    public static void Load_Interstitial(string adUnitId)
    {
        loaded.Add(adUnitId);
        Console.WriteLine("ad: loaded " + adUnitId);
    }

    /// <summary>
    /// Shows the ad only when it was loaded; a shown ad must be loaded again.
    /// </summary>
    public static void Show_Interstitial(string adUnitId)
    {
        if (loaded.Remove(adUnitId))
        {
            Console.WriteLine("ad: shown " + adUnitId);
        }
    }
}
