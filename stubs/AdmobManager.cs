// Stand-in for the AdMob ad service, which can't be had here: the interstitial is not shown, it
// is named on the console.
using UnityEngine;

public class AdmobManager : MonoBehaviour
{
	public void ShowInterstitialAd()
	{
		System.Console.WriteLine("ad: AdMob interstitial");
	}
}
