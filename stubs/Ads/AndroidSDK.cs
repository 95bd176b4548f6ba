// Stand-in for the Android ad SDK bridge, written for this project from its one call: there is no banner here.
using UnityEngine;

public class AndroidSDK
{
    private static AndroidSDK instance;

    public static AndroidSDK Instance
    {
        get
        {
            if (instance == null)
                instance = new AndroidSDK();
            return instance;
        }
    }

    public void CAll_DestroyBannerAd()
    {
        Debug.Log("AndroidSDK stand-in: no banner to destroy");
    }
}
