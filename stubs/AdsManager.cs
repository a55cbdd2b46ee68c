using UnityEngine;

// Stand-in for the game's ad service, which is not rebuilt here: each call only logs its name.
public class AdsManager {
    public static AdsManager Instance = new AdsManager();
    public void HideBanner() { Debug.Log("Ads: HideBanner"); }
    public void ShowBannerAtTop() { Debug.Log("Ads: ShowBannerAtTop"); }
    public void nativeaddLarge() { Debug.Log("Ads: nativeaddLarge"); }
    public void Nativealargedestroy() { Debug.Log("Ads: Nativealargedestroy"); }
    public void nativeaddLargeLeft() { Debug.Log("Ads: nativeaddLargeLeft"); }
    public void LevelCompleteee() { Debug.Log("Ads: LevelCompleteee"); }
}
