// Stand-in for the ads script: no ad network is reached; each thing it is asked is reported.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public static GoogleMobileAdsDemoScript Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void DisplayBanner() { Debug.Log("[ads] DisplayBanner"); }
    public void BannerHide() { Debug.Log("[ads] BannerHide"); }
    public void InterstitialRequest() { Debug.Log("[ads] InterstitialRequest"); }
    public void InterstitialDisplay() { Debug.Log("[ads] InterstitialDisplay"); }
}
