// Stand-in for the ad services (the Google Mobile Ads and Unity Ads plug-ins, and the project's
// AdmobManager and UnityAds wrappers around them). No ad network is reached: each only counts what
// it was asked for, so that a test sees which one was used.
using UnityEngine;

namespace GoogleMobileAds { }
namespace GoogleMobileAds.Api { }
namespace UnityEngine.Advertisements { }

public class AdmobManager : MonoBehaviour
{
	public int shown;
	public void RequestInterstitial () { }
	public void ShowInterstitial () => shown++;
}

public class UnityAds : MonoBehaviour
{
	public int shown;
	public void ShowAd (string placement) => shown++;
}
