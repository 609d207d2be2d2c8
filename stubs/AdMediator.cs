// Stand-in for the ad mediation plugin: prints that an interstitial was asked for and shows none.
public static class AdMediator
{
	public static void showInterstitial()
	{
		System.Console.WriteLine("ad: interstitial asked for, none shown");
	}
}
