// Stand-in for the ZY ad and rating SDK's ZYTools component, written for this project from SDKTool's calls.
// There is no network and no ad or rating service here: it shows nothing, has no remote parameters
// (GetParamOf answers null) and so fires none of its rate or ad events.
using UnityEngine;

public class ZYTools : MonoBehaviour
{
    public delegate void GetParamBackEvent(string msg);
    public delegate void GetParamErrorEvent(string msg);
    public delegate void RateBlockEvent();
    public delegate void BigPicCloseEvent();

    public GetParamBackEvent kOnGetParamBack;
    public GetParamErrorEvent kOnGetParamError;
    public RateBlockEvent kOnRateBlock;
    public RateBlockEvent kOnRateTipCancelBlock;
    public BigPicCloseEvent kOnBigPicClose;

    public void Init(string key, string platform, string appId)
    {
        Debug.Log("ZYTools stand-in: Init " + platform + " (no ad service here)");
    }

    public void InitAdsdk()
    {
    }

    public string GetParamOf(string name)
    {
        return null;
    }
}
