/*
 * On Windows and macOS standalone players, sets a windowed 576 by 1024 resolution on Awake.
 */
using UnityEngine;

public class PCResolutionSetter : MonoBehaviour
{
    void Awake()
    {
        if(Application.platform == RuntimePlatform.WindowsPlayer
           || Application.platform == RuntimePlatform.OSXPlayer)
        {
            Screen.SetResolution(576,1024, false);
        }            
    }
}
