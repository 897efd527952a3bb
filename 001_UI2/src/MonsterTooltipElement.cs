/*
 * Sets the height of a serialized child panel's RectTransform, keeping its width, and exposes that
 * panel to callers.
 */
using UnityEngine;

public class MonsterTooltipElement : MonoBehaviour
{
    [SerializeField]
    private GameObject _commonInfo;
    public GameObject CommonInfo
    {
        get { return _commonInfo; }
    }

    public void OnSetSize(float height)
    {
        RectTransform size = this._commonInfo.GetComponent<RectTransform>();
        Vector2 sizeDelta = size.sizeDelta;
        sizeDelta.y = height;
        size.sizeDelta = sizeDelta;
    }
}
