// Stand-in for the ad service: no ad is shown; each call writes one line to the log.
public class AdsManager
{
	public static AdsManager instance = new AdsManager();
	public void ShowInterstitial() { UnityEngine.Debug.Log("AdsManager: ShowInterstitial"); }
	public void ShowUnityAd() { UnityEngine.Debug.Log("AdsManager: ShowUnityAd"); }
	public void HideBanner() { UnityEngine.Debug.Log("AdsManager: HideBanner"); }
}
