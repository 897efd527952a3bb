using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 게임상황에 따른 fps tunning을 진행합니다.
/// </summary>
public class FPSRateTuner : MonoBehaviour
{
    private const int Low = 30;
    private const int High = 60;

    private static FPSRateTuner _instance;
    private static int _fps;

    public static int FPS
    {
        set
        {
            // targetFrameRate is written only when the value changes, so repeated ToHigh or ToLow
            // calls do nothing extra.
            if (_fps != value)
            {
                _fps = value;
                Application.targetFrameRate = value;
            }
        }
    }

    private void Awake()
    {
        // The first instance wins and survives scene loads. Later copies destroy themselves, so
        // the scene change handler is subscribed only once.
        if (_instance == null)
        {
            _instance = this;
            _instance.Init();
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

    }

    private void Init()
    {
        // vSync must be off, otherwise Unity ignores targetFrameRate.
        QualitySettings.vSyncCount = 0;
        // Starts at 30; the first active scene change raises it to 60.
        FPS = Low;
        SceneManager.activeSceneChanged += OnActiveSceneChanged;
    }

    /// <summary>
    /// 스텐 변경 이벤트.
    /// </summary>
    /// <param name="oldScene"></param>
    /// <param name="newScene"></param>
    private void OnActiveSceneChanged(Scene oldScene, Scene newScene)
    {
        // FPS 60으로 조정.
        ToHigh();
    }

    /// <summary>
    /// 높은 주사율로 변경.( 60 )
    /// </summary>
    public static void ToHigh()
    {
        FPS = High;
    }

    /// <summary>
    /// 낮은 주사율로 변경 ( 30 )
    /// </summary>
    public static void ToLow()
    {
        FPS = Low;
    }
}
