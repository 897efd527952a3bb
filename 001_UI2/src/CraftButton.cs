/*
 * Holds serialized text references for a craft button and has no behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraftButton : MonoBehaviour
{
    [SerializeField] public Text Title;

    [SerializeField] public Text ElixirTextField;
    [SerializeField] public Text BatteryTextField;
}
