/*
 * Plays the configured UI sound when the scene's BundleManager reports its update done; if none
 * exists at Awake, it logs an error and never plays.
 */
using Effect;
using UnityEngine;
using Utility;

public class AppStartSoundPlayer : MonoBehaviour
{
    [SerializeField]
    private string _soundPath;
    
    private void Awake()
    {
        BundleManager bundleManager = FindObjectOfType<BundleManager>();

        if (bundleManager == null)
        {
            Debug.LogError("BundleManager not found!");
            return;
        }

        bundleManager.OnUpdateDone += OnUpdateDone;
    }

    private void OnUpdateDone()
    {
        EffectManager.Instance.PlayUISound(_soundPath);
    }
}
