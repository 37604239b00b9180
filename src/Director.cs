/*
 * Keeps one Director object alive across scene loads and sets up the platform layer, the Facebook
 * SDK and the ad manager in Awake. Start then skips interstitials on first run, initializes
 * ReferenceBook and registers daily notifications unless a saved flag says that was already done.
 * It also holds free-trial state that ResetCurrenFreeItemInfo clears as a group.
 */
using UnityEngine;
using PriveLio;
using static PriveLio.Context;

using Facebook.Unity;
using WellaZo;


public class Director : MonoBehaviour
{
    public enum SCENE_LIST{
        FirstScene = 0,
        PlayScene
    };

    public static Director Instance = null;
    public static int retryTimes = 0;
    [HideInInspector]
    public static bool isGameStarted = false;
    [HideInInspector]
    public bool isFreePotGivingTime = false;
    [HideInInspector]
    public static string nextSceneName = null;
    
    public static bool stageStarted = false;
    public static FREE_TRY_TYPE currentFreeType = FREE_TRY_TYPE.NONE;
    public enum FREE_TRY_TYPE { NONE, CHARACTER, LINE, BG };
    public int freeTrialItemIndex = -1;
    public int freeTrialTimes = 0;

    public float loadingSceneTypingIntrv = 0.05f;
    public float loadingSceneTime = 0.5f;
    private static bool sendTokenToAppsFlyer;


    void Awake()
    {
        if (Instance)
        {
            // A later copy is destroyed immediately and returns early, so the SDK and ad setup
            // below runs only for the first instance.
            DestroyImmediate(gameObject);
            return;
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        PriveLio.Platform.Init();

        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            // If the SDK is not ready yet, activation waits for the Init callback.
            FB.Init( ()=>{ FB.ActivateApp(); } );
        }
        AdManager.Run();

    }
    
    void Start()
    {
        if (BMPlatform.isFirstRun){
            AdManager.SkipInterstitial(180);
        }

        ReferenceBook.Init();

        if (!PlayerPrefsX.GetBool(ReferenceBook.DAILY_MESSAGE_REGISTERED, false)) NotifyingCenter.RegisterDaily();
    }


    void OnApplicationQuit()
    {
    }

    /// <summary>
    /// Restores the no-trial state: type NONE, index -1 and zero uses. currentFreeType is static,
    /// while the other two fields belong to this instance.
    /// </summary>
    public void ResetCurrenFreeItemInfo()
    {
        currentFreeType = FREE_TRY_TYPE.NONE;
        freeTrialItemIndex = -1;
        freeTrialTimes = 0;
    }
}
