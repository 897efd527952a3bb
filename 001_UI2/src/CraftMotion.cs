using Common.StaticData;
using Common.StaticInfo;
using Common.Types;
using UI2.Lobby.Craft;
using UnityEngine;

/// <summary>
/// Plays the making of a cube: the cube of the level paid for appears and turns into the grade
/// made. When the motion ends the made cube is asked to be opened; the open result hides it.
/// </summary>
public class CraftMotion : MonoBehaviour
{
    [SerializeField]
    private MakeCubeMotion _makeCubeMotion;

    public int ConsumeElixirLevel;

    private CraftManager _craftManager;

    public MakeCubeMotion MakeCubeMotion
    {
        get { return _makeCubeMotion; }
    }

    public void Init()
    {
        _craftManager = GetComponent<CraftManager>();
        _makeCubeMotion.gameObject.SetActive(false);
        _makeCubeMotion.OnComplet.AddListener(_craftManager.RequestOpenCube);
    }

    /// <summary>
    /// The level's cube is the grade of its first row in the making table.
    /// </summary>
    public void MakeCube(ConsumeGrade result)
    {
        ConsumeElixirInfo info = StaticInfoManager.Instance.MakeCubeInfos.ConsumeElixirInfos.Find(x => x.Level == ConsumeElixirLevel);
        _makeCubeMotion.OnShow(info.Grade, result, ConsumeElixirLevel);
    }

    public void OnOpenCube()
    {
        _makeCubeMotion.OnHide();
    }
}
