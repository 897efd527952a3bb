/*
 * Maps a condition id string to a new instance of the matching mission condition class. Each call
 * builds a fresh object, so callers never share condition state between steps. The factory only
 * constructs the object: parameters and event subscriptions come later, through the condition's
 * own Init, which the caller must still run. An id that matches no case yields null, so callers
 * need to check the result before using it.
 */
namespace Mission.Conditions
{
    /// <summary>
    /// Stateless, so it can be called from anywhere without setup or teardown.
    /// </summary>
    public static class ConditionFactory
    {
        /// <summary>
        /// The id must match a case label exactly, since C# string switches compare ordinally and
        /// are case-sensitive: "WaitForTurnEnd" returns a WaitForTurnEnd, but "waitForTurnEnd" or "
        /// WaitForTurnEnd" returns null. Adding a condition type means adding a case here, or its
        /// id will silently produce null.
        /// </summary>
        public static AbstractCondition Create(string id)
        {
            // Starts as null so that any id without a matching case, including a null id, falls
            // through to the return unchanged.
            AbstractCondition condition = null;
            // There is no default branch. An unknown id raises no error and logs nothing, so a
            // misspelled id in mission data only shows up as a null result at the caller.
            switch (id)
            {
                case "WaitForTurnEnd":
                    condition = new WaitForTurnEnd();
                    break;
                case "WaitForChangeTurn":
                    condition = new WaitForChangeTurn();
                    break;
                case "WaitForNSeconds":
                    condition = new WaitForNSeconds();
                    break;
                case "SlingHitEnemy":
                    condition = new SlingHitEnemy();
                    break;
                case "KillAllMonstersOrKillSummoner":
                    condition = new KillAllMonstersOrKillSummoner();
                    break;
                case "KillTargetEnemys":
                    condition = new KillTargetEnemys();
                    break;
                case "KillAllEnemys":
                    condition = new KillAllEnemys();
                    break;
                case "KillNEnemys":
                    condition = new KillNEnemys();
                    break;
                case "KillSummoner":
                    condition = new KillSummoner();
                    break;
                case "EndMissionIfSummonerDead":
                    condition = new EndMissionIfSummonerDead();
                    break;
                case "HitEnemyByComboAction":
                    condition = new HitEnemyByComboAction();
                    break;
                case "HitEnemyBySlingAction":
                    condition = new HitEnemyBySlingAction();
                    break;
                case "ActivateNComboAction":
                    condition = new ActivateNComboAction();
                    break;
                case "ActivateNSlingAction":
                    condition = new ActivateNSlingAction();
                    break;
                case "ClearInNTurn":
                    condition = new ClearInNTurn();
                    break;
                case "ClearInNTurnOrReset":
                    condition = new ClearInNTurnOrReset();
                    break;
                case "WaitForChangeTurnIfTurnEndStopped":
                    condition = new WaitForChangeTurnIfTurnEndStopped();
                    break;
                case "GiveNDamage":
                    condition = new GiveNDamage();
                    break;
                case "GiveNDamageToTarget":
                    condition = new GiveNDamageToTarget();
                    break;
                case "HitNTargetsBySkill":
                    condition = new HitNTargetsBySkill();
                    break;
                case "WaitForTurnEndAvailable":
                    condition = new WaitForTurnEndAvailable();
                    break;
                case "ProcessTurnEndWhenClear":
                    condition = new ProcessTurnEndWhenClear();
                    break;
                case "StopTurnEndWhenClear":
                    condition = new StopTurnEndWhenClear();
                    break;
                case "StopTurnEnd":
                    condition = new StopTurnEnd();
                    break;
                case "ProcessTurnEnd":
                    condition = new ProcessTurnEnd();
                    break;
                case "BlockShotInput":
                    condition = new BlockShotInput();
                    break;
                case "TutorialSystemMessage":
                    condition = new TutorialSystemMessage();
                    break;
                case "TutorialNpcMessage":
                    condition = new TutorialNpcMessage();
                    break;
                case "SummonerSpeechBubble":
                    condition = new SummonerSpeechBubble();
                    break;
                case "MonsterSpeechBubble":
                    condition = new MonsterSpeechBubble();
                    break;
                case "ShowMissionMessage":
                    condition = new ShowMissionMessage();
                    break;
                case "ShowComboActivatableDirection":
                    condition = new ShowComboActivatableDirection();
                    break;
                case "PickTargetMonster":
                    condition = new PickTargetMonster();
                    break;
                case "SummonerFaintAlarm":
                    condition = new SummonerFaintAlarm();
                    break;
                case "WeakEnemyMonsterAlarm":
                    condition = new WeakEnemyMonsterAlarm();
                    break;
                case "SelectTargetSkill":
                    condition = new SelectTargetSkill();
                    break;
                case "ShotMonsterAlarm":
                    condition = new ShotMonsterAlarm();
                    break;
                case "ShotMonsterAlarmDelay":
                    condition = new ShotMonsterAlarmDelay();
                    break;
                case "UseSkillAlarm":
                    condition = new UseSkillAlarm();
                    break;
                case "HighlightTarget":
                    condition = new HighlightTarget();
                    break;
                case "MonsterReviveExplain":
                    condition = new MonsterReviveExplain();
                    break;
                case "PickShotBubble":
                    condition = new PickShotBubble();
                    break;
                // Tutorial Stage Conditions.
                case "Tutorial1FirstComboActivate":
                    condition = new Tutorial1FirstComboActivate();
                    break;
                case "Tutorial2ZoomSummoner":
                    condition = new Tutorial2ZoomSummoner();
                    break;
                case "Tutorial2FirstKillMonster":
                    condition = new Tutorial2FirstKillMonster();
                    break;
                case "Tutorial2ComboActionAlarm":
                    condition = new Tutorial2ComboActionAlarm();
                    break;
                case "Tutorial3ShowSummonerSkill":
                    condition = new Tutorial3ShowSummonerSkill();
                    break;
                case "Tutorial4ShowShield":
                    condition = new Tutorial4ShowShield();
                    break;
                case "Tutorial4ShowShieldDestroy":
                    condition = new Tutorial4ShowShieldDestroy();
                    break;
                case "Tutorial4ShowShieldEmerge":
                    condition = new Tutorial4ShowShieldEmerge();
                    break;
            }

            // Returns a constructor-only instance. Several constructors set only Type, and
            // anything that reads parameters or subscribes to events waits for Init.
            return condition;
        }
    }
}
