/*
 * Indicator with two images; SetOn and SetOff each activate one and deactivate the other, so
 * exactly one shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class BatteryLight : MonoBehaviour
{
    [SerializeField] private Image On;
    [SerializeField] private Image Off;

    public void SetOn()
    {
        On.gameObject.SetActive(true);
        Off.gameObject.SetActive(false); 
    }

    public void SetOff()
    {
        On.gameObject.SetActive(false);
        Off.gameObject.SetActive(true);
    }
}
