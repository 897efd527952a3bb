/*
 * Tints a submenu label white when selected and otherwise restores the colour captured in Awake,
 * so the authored colour is the off state.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubMenuButton : MonoBehaviour
{
    [SerializeField] private Text text;
    private Color32 offColor;

    private void Awake()
    {
        offColor = text.color;
    }

    public void OnSelect(bool isOn)
    {
        if (isOn)
        {
            text.color = new Color32(255, 255, 255, 255);
        }
        else
        {
            text.color = offColor;
        }
    }
}
