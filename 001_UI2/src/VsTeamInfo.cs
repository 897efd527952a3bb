/*
 * Fills one team panel on the versus screen with portrait, name, arena point and country flag, and
 * can hide the point display and shift the layout down for guild battles.
 */
using UI2.InGame.View;
using UnityEngine;
using UnityEngine.UI;

public class VsTeamInfo : MonoBehaviour
{
    [SerializeField] private Text     _nickName;
    [SerializeField] private Text     _score;
    [SerializeField] private Image    _scoreIcon;
    [SerializeField] private Image    _flag;
    [SerializeField] private RawImage _character;

    public void OnSetData(VSInfo info)
    {
        //캐릭터 셋팅
        var texture = LoadAllSprite.Instance.GetSummonerTexture("Summoner_" + info.SummonerId);

        //이름
        _nickName.text = info.NickName;
        //캐릭터
        _character.texture = texture;
        //점수
        _score.text = info.ArenaPoint.ToString();

        if (_flag != null)
        {
            // Looks up the flag by country, and uses the default flag if none is found. If the
            // default is also missing, an exception is thrown.
            var sptie = LoadAllSprite.Instance.GetFlagAtlas("FlagAtlas_"+ info.Country);

            //없으면 디폴트 가져오기
            if (sptie == null)
            {
                sptie = LoadAllSprite.Instance.GetFlagAtlas("FlagAtlas_Default");

                if (sptie == null)
                    throw new System.Exception("cannot found default flag atlas!");
            }
            
            _flag.sprite = sptie;
        }
    }

    /// <summary>
    /// 포인트 숨기기 
    /// </summary>
    public void OnHideEloPoint()
    {
        _score.gameObject.SetActive(false);
        _scoreIcon.gameObject.SetActive(false);
        // The offsets are added to the current positions, so each call moves the name down 25
        // units and the flag 24 units again.
        _nickName.gameObject.transform.localPosition += new Vector3(0, -25);

        if (_flag != null)
            _flag.gameObject.transform.localPosition += new Vector3(0f, -24f);
    }
}
