/*
 * Builds a row of grade icons for an elixir level. Each OnSetStep call destroys the previous
 * clones, then clones the hidden template once per grade with a positive probability at that
 * level. Each clone gets its sprite and a click handler that opens the grade tooltip.
 */
using System.Collections.Generic;
using Common.Types;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 확률형큐브 확률 표시
/// </summary>
public class ProbablityCubeInfo : MonoBehaviour
{
    /// <summary>
    /// Template for the clones; it is hidden in Start and never shown itself.
    /// </summary>
    [SerializeField] public UIButton _icon;
    
    private List<UIButton> _icons = new List<UIButton>();
    
    void Start()
    {
        _icon.gameObject.SetActive(false);
    }
    
    public void OnSetStep(int level)
    {
        RemoveIcon();
        // Clearing after destroying leaves the list holding only the clones made by this call.
        _icons.Clear();
        
        var consumeElixirInfos = Common.StaticInfo.StaticInfoManager.Instance.MakeCubeInfos;
        for (int i = 0; i < consumeElixirInfos.ConsumeElixirInfos.Count; i++)
        {
            var data = consumeElixirInfos.ConsumeElixirInfos[i];
            if (data.Level == level && data.Probability > 0)
            {
                // Cloned under the template's parent, so the icons sit beside it in the same
                // layout.
                UIButton go = Instantiate(_icon.gameObject, _icon.gameObject.transform.parent.gameObject.transform).GetComponent<UIButton>();
                go.onClick.AddListener(() =>
                {
                    // data is declared inside the loop, so each handler keeps its own row's grade.
                    UI2.Common.CubeTooltip.Instance.OnShow(data.Grade, 0);
                });
                Image icon = go.gameObject.GetComponent<Image>();
                icon.sprite = LoadAllSprite.Instance.GetCraftUIAtlas("CraftAtlas_Cube_"+data.Grade);
                go.gameObject.SetActive(true);
                _icons.Add(go);
            }
        }
    }

    private void RemoveIcon()
    {
        for (int i = 0; i < _icons.Count; i++)
        {
            Destroy(_icons[i].gameObject);
        }
    }
}
