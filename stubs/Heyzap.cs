// Stand-in for the Heyzap ad service, which can't be had here: ads are not shown, they are named
// on the console. Fetch makes one video available and Show uses it up.
namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void Start(string publisherId, int options)
		{
		}
	}

	public static class HZVideoAd
	{
		static bool available;

		public static void Fetch()
		{
			available = true;
		}

		public static bool IsAvailable()
		{
			return available;
		}

		public static void Show()
		{
			available = false;
			System.Console.WriteLine("ad: Heyzap video");
		}
	}

	public static class HZInterstitialAd
	{
		public static void Show()
		{
			System.Console.WriteLine("ad: Heyzap interstitial");
		}
	}
}
