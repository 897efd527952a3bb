/*
 * Shows the eligible grades as a chain of icons in the given order, replacing any earlier chain on
 * each call.
 */
using System.Collections.Generic;
using Common.Types;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 확률형 큐브가 차례대로 변하는 것을 표시
/// </summary>
public class ProbablityCubeList : MonoBehaviour
{
    [SerializeField] private GameObject _cubeElement;

    private List<GameObject> _cubes;

    public void OnSetInfo(List<ConsumeGrade> grades)
    {
        // The first call creates the list; later calls destroy the old elements before rebuilding.
        if (_cubes != null)
        {
            for (int i = 0; i < _cubes.Count; i++)
            {
                Destroy(_cubes[i]);
            }
        }
        else
        {
            _cubes = new List<GameObject>();
        }
        _cubes.Clear();
        
        for (int i = 0; i < grades.Count; i++)
        {
            var obj = Instantiate(_cubeElement, transform);
            obj.SetActive(true);
            // The element must have children named "Icon" and "Arrow", because Find returns null
            // for a missing child.
            obj.transform.Find("Icon").GetComponent<Image>().sprite =
                LoadAllSprite.Instance.GetLobbyUIAtlas("LobbyAtlas_Cube_"+grades[i]);
            // The final element hides its arrow, so no arrow trails the last grade; an empty list
            // builds nothing.
            if (i == grades.Count - 1)
            {
                obj.transform.Find("Arrow").gameObject.SetActive(false);
            }
            _cubes.Add(obj);
        }
    }
}
