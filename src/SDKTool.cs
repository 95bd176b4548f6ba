/*
 * Singleton `MonoBehaviour` that wraps a `ZYTools` component and pauses the game through
 * `TimeScale`. `Awake` registers the first instance, subscribes to `ZYTools` events and calls
 * `Init` and `InitAdsdk`. `Update` then polls until the network is reachable and the `ZYVersion`
 * parameter is non-null. At that point it runs `Application_Initiallise` and the optional callback
 * once, and stops polling until `SetZYInfCallBack` re-arms it. Setting `HangUpGame` ties together
 * the time pause, master-volume muting and the pause overlay. The rate, video and interstitial
 * entry points return early while the game is hung up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Audio;

[RequireComponent(typeof(ZYTools))]
public class SDKTool : MonoBehaviour
{   

	/// <summary>
	/// Set only by the first `Awake`; a later `SDKTool` keeps its own fields, but `Instance` still
	/// returns the first one.
	/// </summary>
	private static SDKTool instance;

    public static SDKTool Instance { get { return instance; } }


    public delegate void Application_parameter();


	public bool isTesting=true;

    #region Fields
    [SerializeField]
    private ZYTools zyTools;
    [SerializeField]
    private string zyKey;
    [SerializeField]
    private string appId;
    [SerializeField]
    private GameObject pauseObj;

    public string AppId { get { return appId; } }


    private bool bannerAds;
    private bool interstitialAds;
    private bool videoAds;


    private bool bannerAdsShowing;
    private bool interstitialAdsShowing;
    private bool videoAdsShowing;
    private bool inited;

	public AudioMixer audioMixer;
	public string masterVolume = string.Empty;
	/// <summary>
	/// Master-volume level captured when `HangUpGame` mutes and written back when the game resumes.
	/// </summary>
	private float current_volume;

    /// <summary>
    /// Time of the last focus change to true, read by `OnApplicationFocus`.
    /// </summary>
    private System.DateTime dateTime;

    //ad zoneName
    private const string bannnerZoneName = "banner";
    private const string interstitialZoneName = "插屏";
    private const string videoZoneName = "视频";
    #endregion
    #region Callbacks
    private SDKGameEvent<bool> onVideoADFinish;
    private SDKGameEvent onVideoADFailed;

    private SDKGameEvent onInterstitialADClick;
    private SDKGameEvent onInterstitialADClose;

    private SDKGameEvent<bool> onRateSuccess;
    #endregion
    /// <summary>
    /// Persisted in `PlayerPrefs` under `SDK_Evaluated` as 1 or 0; the setter calls `Save` at once
    /// so the value is written to disk immediately.
    /// </summary>
    public static bool Evaluated
    {
        get { return PlayerPrefs.GetInt("SDK_Evaluated", 0) > 0; }
        set
        {
            PlayerPrefs.SetInt("SDK_Evaluated", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Reading returns `TimeScale.HangUp`. Setting it also dereferences `Instance` and
    /// `Instance.pauseObj`, so both must exist before any hang-up change.
    /// </summary>
    private static bool HangUpGame
    {
        get
        {
            return TimeScale.HangUp;
        }
        set
        {
            TimeScale.HangUp = value;
			if (Instance.audioMixer != null)
			{
				if (value)
				{
					// The level is captured only if the mixer exposes the `masterVolume`
					// parameter, and only then is it forced to -80 dB, the mixer's lowest level.
					if (Instance.audioMixer.GetFloat(Instance.masterVolume, out Instance.current_volume))
					{
						Instance.audioMixer.SetFloat(Instance.masterVolume, -80);
					}
				}
				else
				{
					Instance.audioMixer.SetFloat(Instance.masterVolume, Instance.current_volume);
				}
			}
            Instance.pauseObj.SetActive(value);
        }
    }

	
    private int rateAskCount = 0;
    public ZYTools ZyTools
    {
        get
        {
            if (zyTools == null)
            {
                zyTools = GetComponent<ZYTools>();
            }
            return zyTools;
        }
    }
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        // Going through the `ZyTools` property fetches the component first; the next line reads
        // the `zyTools` field directly and depends on that fetch.
        ZyTools.kOnGetParamBack += new ZYTools.GetParamBackEvent(OnGetParamSuccess);
        zyTools.kOnGetParamError += new ZYTools.GetParamErrorEvent(OnGetParamError);

        ZyTools.Init(zyKey, "iOS", appId);
        ZyTools.InitAdsdk();
        ZyTools.kOnRateBlock += new ZYTools.RateBlockEvent(OnRateSuccess);
        // Assigned with `=` rather than `+=`, so it replaces any handler already attached.
        ZyTools.kOnRateTipCancelBlock = new ZYTools.RateBlockEvent(OnRateCancel);

        ZyTools.kOnBigPicClose += new ZYTools.BigPicCloseEvent(OnBigPicAdClose);


        Debug.LogWarning("正在初始化ZYSDK");
        // `ShowBanner` and `ShowVideo` check this flag before doing any work.
        inited = true;



        // The first `Button` under the pause overlay resumes the game by clearing `HangUpGame`.
        if (pauseObj)
            pauseObj.GetComponentInChildren<Button>().onClick.AddListener(delegate
            {
                HangUpGame = false;
            });
    }
    
    void Application_Initiallise()
    {
        string debugState = zyTools.GetParamOf("Debug");
		Debug.Log("评价Debug: -- " + debugState);
        string shareBtnEnale = zyTools.GetParamOf("ShareButton");
    }
    bool isUpdate = false;
    private Application_parameter back;
    void Update()
    {
        if (isUpdate)
        {
            return;
        }
        // Both conditions must hold on the same frame; while `GetParamOf` returns null, polling
        // continues every frame.
        if (Application.internetReachability != NetworkReachability.NotReachable && ZyTools.GetParamOf("ZYVersion")!=null)
        {
            Application_Initiallise();
            if (back != null)
                back();
            // Stops polling; `SetZYInfCallBack` clears this flag so a new callback runs on the
            // next successful poll.
            isUpdate = true;
        }
    }
    public void SetZYInfCallBack(Application_parameter back)
    {
        isUpdate = false;
        // The callback is stored on the singleton instance.
        instance.back = back;
    }

    private void OnGetParamError(string msg)
    {
        Debug.LogWarning("正在获取聚合配置");
    }

    private void OnGetParamSuccess(string msg)
    {
        Debug.LogWarning("正在获取聚合配置");
    }
    private void OnBigPicAdClose()
    {
        Debug.Log("关闭启动大图广告");
    }

    /// <summary>
    /// Unity passes true when the app gains focus, so `dateTime` marks the last gain. On losing
    /// focus, an interstitial is requested if more than 5 seconds have passed since then. If focus
    /// is lost before any gain, `dateTime` is still `DateTime.MinValue` and the test passes.
    /// </summary>
    void OnApplicationFocus(bool pause)
    {
        if (pause)
        {
            dateTime = System.DateTime.Now;
        }
        else
        {
            if ((System.DateTime.Now - dateTime).TotalSeconds > 5)
            {
                ShowInterstitial();
            }
        }
    }


    #region Welcome ZY Ads
    public static void ShowWelcomeAds()
    {
    }
    #endregion

    #region ShowCornerZYAds
    public static void ShowTriangleZYAds(bool show)
    {
    }
    #endregion

    public static void ShowRoundZYAds(bool show)
    {
    }
    #region Banner
    public static void ShowBanner()
    {
        if (!Instance.inited)
            return;
        if (Instance.bannerAds)
        {
        }
    }
    public static void HideBanner()
    {
    }
    #endregion

    #region Get NetWorking State
    /// <summary>
    /// Returns false for any system language whose enum name contains "Chinese", and true
    /// otherwise.
    /// </summary>
    public bool IsTranslate()
    {
        SystemLanguage language = Application.systemLanguage;
        if (language.ToString().Contains("Chinese"))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Calls `GetNetworkReachabilityType` up to three times: carrier data or LAN returns true, and
    /// anything else returns false.
    /// </summary>
    public static bool IsNetworking()
    {
        if (GetNetworkReachabilityType() == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            Debug.Log("当前为运行商网络（2g、3g、4g）");
            return true;
        }
        if (GetNetworkReachabilityType() == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            Debug.Log("当前为Wifi网络");
            return true;
        }
        if (GetNetworkReachabilityType() == NetworkReachability.NotReachable)
        {
            Debug.Log("没有连接网络");
            return false;
        }
        return false;
    }
    public static NetworkReachability GetNetworkReachabilityType()
    {
        return Application.internetReachability;
    }
    #endregion
    public static bool VideoLoadSuccess()
    {
        return Instance.videoAds;
    }
    #region Rate
    /// <summary>
    /// Returns false while the game is hung up and true otherwise.
    /// </summary>
    public static bool Rate(string reteOk, SDKGameEvent<bool> callback)
    {
        if (HangUpGame)
        {
            return false;
        }



        return true;
    }
    public static void Rate(string title, string text, string btnOk, string btnCanel, string reteOk,
        SDKGameEvent<bool> callback)
    {
        Debug.Log("显示评价");
        Debug.Log(title + "    " + text + "   " + btnOk + "     " + btnCanel + "     " + reteOk);
        if (HangUpGame)
        {
            return;
        }
    }
    #endregion

    /// <summary>
    /// While the game is hung up nothing is stored; before `inited` is set, the call only logs.
    /// </summary>
    public static void ShowVideo(SDKGameEvent<bool> callback, SDKGameEvent VideoPass)
    {
        if (HangUpGame)
        {
            return;
        }
        Debug.LogWarning("显示视频广告");

        if (Instance.inited)
        {
            Instance.onVideoADFailed = VideoPass;
            Instance.onVideoADFinish = callback;
        }
    }

    public static void ShowInterstitial()
    {
        if (HangUpGame)
        {
            return;
        }
        
       
    }

    /// <summary>
    /// The callbacks are stored before delegating to the parameterless overload, which checks the
    /// hang-up state again.
    /// </summary>
    public static void ShowInterstitial(SDKGameEvent onClose,SDKGameEvent onClick)
    {
        if (HangUpGame)
        {
            return;
        }
        Instance.onInterstitialADClose = onClose;
        Instance.onInterstitialADClick = onClick;

        ShowInterstitial();
    }
    #region Call Back

    void OnRateSuccess()
    {
        Evaluated = true;
        DoRateCallBack(true);
    }
    void OnRateCancel()
    {
        DoRateCallBack(false);
    }
    /// <summary>
    /// Clears `onRateSuccess` before invoking it, so each stored callback fires at most once, and a
    /// callback that stores a new one is not wiped. The game is resumed afterward in every case.
    /// </summary>
    private void DoRateCallBack(bool result)
    {
        if (onRateSuccess != null)
        {
            var o = onRateSuccess;
            onRateSuccess = null;
            o(result);
        }
        HangUpGame = false;
    }
    private void ZyAd_KAdFailToReceiveEvent()
    {
    }
    private void ZyAd_KAdReceivedEvent()
    {
    }

    private void ZyAd_KAdRequestEvent()
    {
    }

    private void ZyAd_KRefreshRemoteConfigSucccessEvent()
    {
        Debug.LogWarning("聚合配置获取成功");
    }

    private void ZyAd_KRefreshRemoteConfigFailedEvent(string errorMessage)
    {
        Debug.LogWarning("聚合配置获取失败");
    }

    private void ZyAd_KVideoAdSkippedEvent()
    {
    }

    private void ZyAd_KAdCompleteEvent()
    {
    }

    private void ZyAd_KAdDisplayEvent()
    {
    }

    private void ZyAd_KAdClickEvent()
    {
    }

    #endregion
}
