/*
 * Holds the locale entries the UI asks for, as LocaleType objects built from dotted key strings,
 * plus a few fixed Korean titles for the deck screen. The shared instance runs OnInit as soon as
 * it is created, so the LocaleType fields read through Instance are already filled. GetValue looks
 * up any key, including keys with no matching field, and turns the literal two-character sequence
 * backslash-n in the stored text into real line breaks.
 */
using Common.Locale;
using global::Common.StaticInfo;
using System;

public class Localizing
{
    /// <summary>
    /// Any Localizing made with new has null LocaleType fields until OnInit is called on it; only
    /// the one held here is set up automatically.
    /// </summary>
    static Localizing _instance;

    #region Locale Key
    /// <summary>
    /// Every field in this region is assigned in OnInit from the key written there; a field added
    /// here without a matching line in OnInit stays null.
    /// </summary>
    public LocaleType Grade_Common;
    public LocaleType Grade_Rare;
    public LocaleType Grade_Epic;
    public LocaleType Grade_Legendary;

    public LocaleType MessageBox_Input_NickName;
    public LocaleType MessageBox_Input_NickName_Error_Empty;
    public LocaleType MessageBox_Input_NickName_Error_Vacuum;

    public LocaleType MessageBox_OK;
    public LocaleType MessageBox_Cancel;
    public LocaleType Message_LostConnection;
    public LocaleType Message_ReturnToLobby;
    public LocaleType InGame_Turn_Message_First;
    public LocaleType InGame_Turn_Message_Next;
    public LocaleType InGame_ToggleSkillResult_InstantSkillType_Summoner;
    public LocaleType InGame_ToggleSkillResult_Instant;
    public LocaleType InGame_FailPickMonster_AleadyShot;

    public LocaleType InGame_StateMessage_DamageRateMessage_Error_Title;
    public LocaleType InGame_StateMessage_DamageRateMessage_OK_Title;
    public LocaleType InGame_StateMessage_DamageRateMessage_Effect;
    public LocaleType InGame_StateMessage_SkipTurn_Myteam;
    public LocaleType InGame_StateMessage_SkipTurn_Enemy;

    public LocaleType InGame_SturnInfo;

    public LocaleType InGame_Not_Enough_Mana;

    //팝업
    public LocaleType UI_Tooltip_Monster_SummonerHitDamage_Title;
    public LocaleType UI_Tooltip_Monster_HP_Title;
    public LocaleType UI_Tooltip_Monster_ReviveTurn_Title;
    public LocaleType UI_Tooltip_Monster_SizeType_Title;

    public LocaleType UI_Tooltip_ComboAction_Title;
    public LocaleType UI_Tooltip_SlingAction_Title;

    public LocaleType UI_Tooltip_Skill_CoolTimeTurn_Title;
    public LocaleType UI_Tooltip_Skill_UsingCost_Title;
    public LocaleType UI_Tooltip_Skill_CastType_Reserve_Name;
    public LocaleType UI_Tooltip_Skill_CastType_Title;
    public LocaleType UI_Tooltip_Skill_CastType_Insant_Name;

    #endregion

    #region TITLE TEXT
    //Deck
    public readonly string Unity_UI2_Deck_BattleDeck_Title = "전투 덱";
    /// <summary>
    /// These strings are fixed when the object is built and never pass through LocaleType, so they
    /// do not follow any locale lookup.
    /// </summary>
    public readonly string Unity_UI2_Deck_Select_UseButton = "사용";
    public readonly string Unity_UI2_Deck_Select_CancelButton = "취소";
    public readonly string Unity_UI2_Deck_Select_InfoButton = "정보";
    public readonly string Unity_UI2_Deck_Select_UpgradeButton = "업그레이드";
    public readonly string Unity_UI2_Deck_ListMenu_SummonerButton = "소환사";
    public readonly string Unity_UI2_Deck_ListMenu_SkillButton = "스킬";
    public readonly string Unity_UI2_Deck_ListMenu_MonsterButton = "몬스터";
    #endregion

    #region SingleTone
    /// <summary>
    /// OnInit runs only on the call that creates the instance, so later reads return the same
    /// object that is already filled.
    /// </summary>
    public static Localizing Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Localizing();
                _instance.OnInit();
            }

            return _instance;
        }
    }

    #endregion

    /// <summary>
    /// Public and unguarded, so calling it again replaces each field with a new LocaleType for the
    /// same key.
    /// </summary>
    public void OnInit()
    {
        Grade_Common = new LocaleType("UI.Grade.Common");
        Grade_Rare = new LocaleType("UI.Grade.Rare");
        Grade_Epic = new LocaleType("UI.Grade.Epic");
        Grade_Legendary = new LocaleType("UI.Grade.Legendary");

        MessageBox_Input_NickName = new LocaleType("UI.MessageBox.Input.NickName");
        MessageBox_Input_NickName_Error_Empty = new LocaleType("UI.MessageBox.Input.NickName.Error.Empty");
        MessageBox_Input_NickName_Error_Vacuum = new LocaleType("UI.MessageBox.Input.NickName.Error.Vacuum");

        MessageBox_OK = new LocaleType("UI.MessageBox.OK");
        MessageBox_Cancel = new LocaleType("UI.MessageBox.Cancel");
        Message_LostConnection = new LocaleType("UI.MessageBox.LostConnection");
        Message_ReturnToLobby = new LocaleType("UI.MessageBox.ReturnToLobby");

        InGame_Turn_Message_First = new LocaleType("UI.InGame.Turn.Message.First");
        InGame_Turn_Message_Next = new LocaleType("UI.InGame.Turn.Message.Next");
        InGame_ToggleSkillResult_InstantSkillType_Summoner = new LocaleType("UI.InGame.ToggleSkillResult.InstantSkillType.Summoner");
        InGame_ToggleSkillResult_Instant = new LocaleType("UI.InGame.ToggleSkillResult.Instant");
        InGame_FailPickMonster_AleadyShot = new LocaleType("UI.InGame.FailPickMonster.AleadyShot");

        InGame_StateMessage_DamageRateMessage_Error_Title = new LocaleType("UI.InGame.StateMessage.DamageRateMessage.Error.Title");
        InGame_StateMessage_DamageRateMessage_OK_Title = new LocaleType("UI.InGame.StateMessage.DamageRateMessage.OK.Title");
        InGame_StateMessage_DamageRateMessage_Effect = new LocaleType("UI.InGame.StateMessage.DamageRateMessage.Effect");
        InGame_StateMessage_SkipTurn_Myteam = new LocaleType("UI.InGame.StateMessage.SkipTurn.Myteam");
        InGame_StateMessage_SkipTurn_Enemy = new LocaleType("UI.InGame.StateMessage.SkipTurn.Enemy");

        InGame_SturnInfo = new LocaleType("UI.InGame.SturnInfo");

        InGame_Not_Enough_Mana = new LocaleType("UI.InGame.Not.Enough.Mana");

        UI_Tooltip_Monster_SummonerHitDamage_Title = new LocaleType("UI.Tooltip.Monster.SummonerHitDamage.Title");
        UI_Tooltip_Monster_HP_Title = new LocaleType("UI.Tooltip.Monster.HP.Title");
        UI_Tooltip_Monster_ReviveTurn_Title = new LocaleType("UI.Tooltip.Monster.ReviveTurn.Title");
        UI_Tooltip_Monster_SizeType_Title = new LocaleType("UI.Tooltip.Monster.SizeType.Title");

        UI_Tooltip_ComboAction_Title = new LocaleType("UI.Tooltip.ComboAction.Title");
        UI_Tooltip_SlingAction_Title = new LocaleType("UI.Tooltip.SlingAction.Title");

        UI_Tooltip_Skill_CoolTimeTurn_Title = new LocaleType("UI.Tooltip.Skill.CoolTimeTurn.Title");
        UI_Tooltip_Skill_UsingCost_Title = new LocaleType("UI.Tooltip.Skill.UsingCost.Title");
        UI_Tooltip_Skill_CastType_Reserve_Name = new LocaleType("UI.Tooltip.Skill.CastType.Reserve.Name");
        UI_Tooltip_Skill_CastType_Title = new LocaleType("UI.Tooltip.Skill.CastType.Title");
        UI_Tooltip_Skill_CastType_Insant_Name = new LocaleType("UI.Tooltip.Skill.CastType.Insant.Name");
    }

    /// <summary>
    /// Builds a throwaway LocaleType for the key and reads its value. Only the escaped form is
    /// replaced: stored text A\nB, where \n is a backslash followed by an n, comes back as A, a
    /// newline, then B. Text that already holds real newlines is left as it is.
    /// </summary>
    public string GetValue(string key)
    {
        var delimitedValue = new LocaleType(key).GetValue();
        var message = delimitedValue.Replace("\\n", Environment.NewLine);

        return message;
    }
}
