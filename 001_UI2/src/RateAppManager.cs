using System.Collections;
using UnityEngine;
using Utility;

/// <summary>
/// Asks for a store rating each time the best arena level rises, until the player has gone to
/// the store or sent feedback. A skip only waits for the next rise.
/// </summary>
public static class RateAppManager
{
    private const string DoneKey = "RateAppDone";
    private const string BestMysticOrbLevelKey = "RateAppBestMysticOrbLevel";

    public static bool NeedShowPopup { get; private set; }

    public static void OnBestMysticOrbLevelUp(int level)
    {
        PlayerPrefsManager prefs = PlayerPrefsManager.Instance;
        if (level <= prefs.Get(BestMysticOrbLevelKey, 0))
        {
            return;
        }

        prefs.Set(BestMysticOrbLevelKey, level);
        NeedShowPopup = !prefs.Get(DoneKey, false);
    }

    public static IEnumerator ShowPopup()
    {
        NeedShowPopup = false;
        // Waits a frame so the popup opens over whatever closed to let it show.
        yield return null;
        Object.Instantiate(BundleManager.Load<GameObject>("ui2/common:AppReviewPopup"));
    }

    public static void OnSkip()
    {
        NeedShowPopup = false;
    }

    public static void OnMoveToStore()
    {
        PlayerPrefsManager.Instance.Set(DoneKey, true);
    }

    public static void OnFeedbackSubmit()
    {
        PlayerPrefsManager.Instance.Set(DoneKey, true);
    }
}
