using UnityEngine;

/// <summary>
/// The effect a cube's prefab shows while the cube stands in a popup.
/// </summary>
public class CubeEffect : MonoBehaviour
{
    [SerializeField]
    private GameObject _effect;

    public void ShowEffect()
    {
        _effect.SetActive(true);
    }
}
