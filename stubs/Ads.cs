// Stand-ins for the ad services (Ultimate Mobile's UM_AdManager and ChartboostManager): they print
// what they would show or load.
public static class UM_AdManager
{
    public static void LoadInterstitialAd() { System.Console.WriteLine("[ad] UM interstitial loaded"); }
    public static void ShowInterstitialAd() { System.Console.WriteLine("[ad] UM interstitial shown"); }
}

public class ChartboostManager
{
    public static ChartboostManager instance = new ChartboostManager();
    public void ShowInterstital_MainMenu() { System.Console.WriteLine("[ad] Chartboost interstitial shown"); }
}
