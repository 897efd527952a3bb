/*
 * Fills one row of the cube info list from an orb entry: it shows itself, loads the cube sprite
 * and name for the entry's grade, shows the total card count, and builds a colored
 * guaranteed-grade line from the rare, epic and legendary counts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Common.StaticInfo;
using Common.StaticData;

public class CubeInfoElement : MonoBehaviour
{
    [SerializeField]
    private Image _icon;
    
    [SerializeField]
    private Text _nameField;
    
    [SerializeField]
    private Text _cardCountField;
    
    [SerializeField]
    private Text _dercideCardCountField;
    
    public void OnSetData(OrbInfo info)
    {
            gameObject.SetActive(true);
        _icon.sprite = LoadAllSprite.Instance.GetLobbyUIAtlas("LobbyAtlas_Cube_" + info.ConsumeGrade);
        
        _nameField.text = StaticInfoManager.Instance.CubeUIInfos[info.ConsumeGrade].Name.GetValue();
        
        _cardCountField.text = "x" + info.TotalNumCard;

        // Each grade with a positive count appends a colored, localized label with its count and
        // two trailing spaces, while a zero count adds nothing.
        var count = string.Empty;
        if (info.RareCount > 0)
        {
            count += "<color=#0076FF>" + Localizing.Instance.GetValue("UI.Grade.Rare") + " x" + info.RareCount + "</color>" + "  ";   
        }
        
        if (info.EpicCount > 0)
        {
            count += "<color=#D100FF>" + Localizing.Instance.GetValue("UI.Grade.Epic") + " x" + info.EpicCount + "</color>" + "  ";   
        }
        
        if (info.LegendaryCount > 0)
        {
            count += "<color=#FFCE4D>" + Localizing.Instance.GetValue("UI.Grade.Legendary") + " x" + info.LegendaryCount + "</color>" + "  ";   
        }
        
        // If all three counts are zero, the field is cleared rather than showing the
        // guaranteed-grade suffix on its own.
        _dercideCardCountField.text = count != string.Empty ? count + "  " + Localizing.Instance.GetValue("UI.OrbInfo.GuaranteedGrade") : string.Empty; 
    }
}
