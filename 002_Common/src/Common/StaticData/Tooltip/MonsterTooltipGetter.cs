/*
 * Works out the numbers shown in monster action tooltips from static data. Each method takes a
 * tooltip type, an id and a level. It then reads a fixed field by type test, finds a field by its
 * public name through reflection, or looks up a param row keyed by id, level and ActionTableType.
 * The sling and combo methods let a flag pick which manager supplies the param table, while the
 * auto method always uses StaticInfoManager. Any request that matches no action type or field ends
 * at a fallback value, which is 0 in most branches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Common.Types;

using Common.StaticData.Action;
using Common.StaticData.SlingAction;
using Common.StaticData.SummonerAction;
using Common.StaticData.ComboAction;
using Common.StaticInfo;

using Common.StaticData.Actor;
using Slash = Common.StaticData.SlingAction.Slash;
using ChainSlash = Common.StaticData.SlingAction.ChainSlash;
using Rush = Common.StaticData.SlingAction.Rush;
using Common.StaticData.SummonerAction;

namespace Common.StaticData.Tooltip
{
    public static class MonsterTooltipGetter
    {
        /// <summary>
        /// The isMono flag picks only the param table and, for MinionHp, the minion table. Action
        /// definitions always come from StaticInfoManager.Instance.SlingActionInfos. Each branch
        /// looks the action up again by id, so id must exist in that collection for every type
        /// except the plain param-table ones.
        /// </summary>
        public static float GetNumberOnSlingAction(MonsterTooltipType type, int id, int level, bool isMono = false)
        {
            StaticTableInfo<ActionKeyType, MonsterActionParam> slingActionParamTable = null;
            if (isMono == false)
                slingActionParamTable = StaticInfoManager.Instance.SlingActionParamTable;
            else
                slingActionParamTable = MonoStaticInfoManager.Instance.SlingActionParamTable;

            // Only Slash, giving 1, and GiveShield, giving MaxCount, have a target count.
            // ChainSlash derives straight from SlingActionInfo, not from Slash, so it falls
            // through to the final 0.
            if (type == MonsterTooltipType.TargetCount)
            {
                SlingActionInfo slingActionInfo = StaticInfoManager.Instance.SlingActionInfos[id];

                if (slingActionInfo is Slash)
                {
                    return 1;
                }
                else if (slingActionInfo is GiveShield)
                {
                    return ((GiveShield)slingActionInfo).MaxCount;
                }
            }
            else if (type == MonsterTooltipType.Distance)
            {
                float dist = 0;

                SlingActionInfo slingActionInfo = StaticInfoManager.Instance.SlingActionInfos[id];

                // ChainSlash and Slash are separate classes, so at most one test matches. Every
                // other action type keeps dist at 0.
                if (slingActionInfo is ChainSlash)
                {
                    dist = ((ChainSlash)slingActionInfo).HitInfo.Distance;
                }
                else if (slingActionInfo is Slash)
                {
                    dist = ((Slash)slingActionInfo).HitInfo.Distance;
                }

                return dist;
            }
            else if (type == MonsterTooltipType.HitCount)
            {
                SlingActionInfo slingActionInfo = StaticInfoManager.Instance.SlingActionInfos[id];

                // Defers to the action's own HitCountUsingTooltip, so a Bomb with splashes of 3
                // and 5 reports 3 and a ChainSlash reports one chain's hits.
                return slingActionInfo.HitCountUsingTooltip;
            }
            else if (type == MonsterTooltipType.Radius)
            {
                SlingActionInfo slingActionInfo = StaticInfoManager.Instance.SlingActionInfos[id];

                // Fields are found by exact public name. Renaming RushInfo, SplashInfo or
                // SplashInfos on an action class makes this branch skip it and return 0. The first
                // match wins, checked in the order RushInfo, SplashInfo, SplashInfos, so a Rush
                // reports its RushInfo splash radius and a Bomb its first splash's radius.
                System.Reflection.FieldInfo fieldInfo;

                fieldInfo = slingActionInfo.GetType().GetField("RushInfo");

                if (fieldInfo != null)
                {
                    RushInfo rushInfo = (RushInfo)fieldInfo.GetValue(slingActionInfo);
                    return rushInfo.SplashInfo.Radius;
                }

                fieldInfo = slingActionInfo.GetType().GetField("SplashInfo");

                if (fieldInfo != null)
                {
                    SplashInfo splashInfo = (SplashInfo)fieldInfo.GetValue(slingActionInfo);
                    return splashInfo.Radius;
                }

                fieldInfo = slingActionInfo.GetType().GetField("SplashInfos");

                if (fieldInfo != null)
                {
                    List<SplashInfo> splashInfos = (List<SplashInfo>)fieldInfo.GetValue(slingActionInfo);

                    // Only the first splash counts, and the list needs at least one entry.
                    return splashInfos[0].Radius;
                }
            }
            else if (type == MonsterTooltipType.LaserRadius)
            {
                SlingActionInfo slingActionInfo = StaticInfoManager.Instance.SlingActionInfos[id];

                System.Reflection.FieldInfo fieldInfo;

                // A single LaserInfo field, as on LockOnLaser, is checked before a LaserInfos
                // list, as on Laser, where the first entry's radius is used and must exist.
                fieldInfo = slingActionInfo.GetType().GetField("LaserInfo");

                if (fieldInfo != null)
                {
                    LaserInfo laserInfo = (LaserInfo)fieldInfo.GetValue(slingActionInfo);
                    return laserInfo.Radius;
                }

                fieldInfo = slingActionInfo.GetType().GetField("LaserInfos");

                if (fieldInfo != null)
                {
                    List<LaserInfo> laserInfos = (List<LaserInfo>)fieldInfo.GetValue(slingActionInfo);
                    return laserInfos[0].Radius;
                }
            }
            else if (type == MonsterTooltipType.LaserDistance)
            {
                SlingActionInfo slingActionInfo = StaticInfoManager.Instance.SlingActionInfos[id];

                System.Reflection.FieldInfo fieldInfo;

                // Same lookup order as LaserRadius, but returns Distance instead of Radius.
                fieldInfo = slingActionInfo.GetType().GetField("LaserInfo");

                if (fieldInfo != null)
                {
                    LaserInfo laserInfo = (LaserInfo)fieldInfo.GetValue(slingActionInfo);
                    return laserInfo.Distance;
                }

                fieldInfo = slingActionInfo.GetType().GetField("LaserInfos");

                if (fieldInfo != null)
                {
                    List<LaserInfo> laserInfos = (List<LaserInfo>)fieldInfo.GetValue(slingActionInfo);
                    return laserInfos[0].Distance;
                }
            }
            else if (type == MonsterTooltipType.DamageForActor)
            {
                // Param rows are keyed by action id, level and table type. The Actor tooltip types
                // read MonsterValue and the Summoner types read SummonerValue from the same row.
                return slingActionParamTable.Get(new ActionKeyType(id, level, ActionTableType.Damage)).MonsterValue;
            }
            else if (type == MonsterTooltipType.AreaDamageForActor)
            {
                SlingActionInfo slingActionInfo = StaticInfoManager.Instance.SlingActionInfos[id];

                System.Reflection.FieldInfo fieldInfo;

                // The row's table type comes from the first missile's first splash, then from a
                // RushInfo's splash, and otherwise from the plain Damage row. If MissileInfos
                // exists but its first missile has no splash, the search goes on to RushInfo. The
                // missile list itself must be non-empty, because index 0 is read before the splash
                // count is checked.
                fieldInfo = slingActionInfo.GetType().GetField("MissileInfos");

                if (fieldInfo != null)
                {
                    List<MissileInfo> missileInfos = (List<MissileInfo>)fieldInfo.GetValue(slingActionInfo);

                    if (missileInfos[0].SplashInfos.Count > 0)
                    {
                        return slingActionParamTable.Get(new ActionKeyType(id, level, missileInfos[0].SplashInfos[0].TableType)).MonsterValue;
                    }
                }

                fieldInfo = slingActionInfo.GetType().GetField("RushInfo");

                if (fieldInfo != null)
                {
                    RushInfo rushInfo = (RushInfo)fieldInfo.GetValue(slingActionInfo);
                    return slingActionParamTable.Get(new ActionKeyType(id, level, rushInfo.SplashInfo.TableType)).MonsterValue;
                }

                return slingActionParamTable.Get(new ActionKeyType(id, level, ActionTableType.Damage)).MonsterValue;
            }
            else if (type == MonsterTooltipType.DamageForSummoner)
            {
                return slingActionParamTable.Get(new ActionKeyType(id, level, ActionTableType.Damage)).SummonerValue;
            }
            else if (type == MonsterTooltipType.AreaDamageForSummoner)
            {
                // Chooses the row exactly as AreaDamageForActor does, but returns its
                // SummonerValue.
                SlingActionInfo slingActionInfo = StaticInfoManager.Instance.SlingActionInfos[id];

                System.Reflection.FieldInfo fieldInfo;

                fieldInfo = slingActionInfo.GetType().GetField("MissileInfos");

                if (fieldInfo != null)
                {
                    List<MissileInfo> missileInfos = (List<MissileInfo>)fieldInfo.GetValue(slingActionInfo);

                    if (missileInfos[0].SplashInfos.Count > 0)
                    {
                        return slingActionParamTable.Get(new ActionKeyType(id, level, missileInfos[0].SplashInfos[0].TableType)).SummonerValue;
                    }
                }

                fieldInfo = slingActionInfo.GetType().GetField("RushInfo");

                if (fieldInfo != null)
                {
                    RushInfo rushInfo = (RushInfo)fieldInfo.GetValue(slingActionInfo);
                    return slingActionParamTable.Get(new ActionKeyType(id, level, rushInfo.SplashInfo.TableType)).SummonerValue;
                }

                return slingActionParamTable.Get(new ActionKeyType(id, level, ActionTableType.Damage)).SummonerValue;
            }
            else if (type == MonsterTooltipType.AliveTurn)
            {
                SlingActionInfo slingActionInfo = StaticInfoManager.Instance.SlingActionInfos[id];
                // Only GiveShield carries ShieldAliveTurn. Other actions reach the final 0.
                if(slingActionInfo is GiveShield)
                {
                    return ((GiveShield)slingActionInfo).ShieldAliveTurn;
                }
            }
            else if (type == MonsterTooltipType.MinionCount)
            {
                float value = 0;

                SlingActionInfo slingActionInfo = StaticInfoManager.Instance.SlingActionInfos[id];

                if (slingActionInfo is SummonMinion)
                {
                    // This is the number of SummonMinionInfo entries. SummonInfos has no
                    // initializer, so it must come from data or this line throws.
                    value = ((SummonMinion)slingActionInfo).SummonInfos.Count;
                }

                return value;
            }
            else if (type == MonsterTooltipType.MinionHp)
            {
                SlingActionInfo slingActionInfo = StaticInfoManager.Instance.SlingActionInfos[id];

                if (slingActionInfo is SummonMinion)
                {
                    // Hp is read from the minion row for the first summon entry's Id at the
                    // action's level. isMono picks whose MinionTable is used, and SummonInfos
                    // needs at least one entry.
                    if (isMono == false)
                    {
                        return StaticInfoManager.Instance.MinionTable.Get(new IntegerKeyType(((SummonMinion)slingActionInfo).SummonInfos[0].Id, level)).Hp;
                    }
                    else
                    {
                        return MonoStaticInfoManager.Instance.MinionTable.Get(new IntegerKeyType(((SummonMinion)slingActionInfo).SummonInfos[0].Id, level)).Hp;
                    }
                }
            }
            else if (type == MonsterTooltipType.SealComboActionTurn)
            {
                float value = 0;

                SlingActionInfo slingActionInfo = StaticInfoManager.Instance.SlingActionInfos[id];

                // Only a Rush has a SealComboActionTurn, read through its RushInfo. Other actions
                // report 0.
                if (slingActionInfo is Rush)
                {
                    value = ((Rush)slingActionInfo).RushInfo.SealComboActionTurn;
                }

                return value;
            }
            else if (type == MonsterTooltipType.MaxChainCount)
            {
                float value = 0;

                SlingActionInfo slingActionInfo = StaticInfoManager.Instance.SlingActionInfos[id];
                if(slingActionInfo is ChainSlash)
                {
                    // The int chain count widens to float for the shared return type.
                    value = ((ChainSlash)slingActionInfo).MaxChainCount;
                }

                return value;
            }
            else if (type == MonsterTooltipType.ReturnDistance)
            {
                float value = 0;

                SlingActionInfo slingActionInfo = StaticInfoManager.Instance.SlingActionInfos[id];
                if (slingActionInfo is ChainSlash)
                {
                    value = ((ChainSlash)slingActionInfo).ReturnDistance;
                }

                return value;
            }
            else if (type == MonsterTooltipType.GainMp)
            {
                float value = 0;

                SlingActionInfo slingActionInfo = StaticInfoManager.Instance.SlingActionInfos[id];

                // Only MpGain actions report an amount. Others stay at 0.
                if (slingActionInfo is MpGain)
                {
                    value = ((MpGain)slingActionInfo).MpAmount;
                }

                return value;
            }
            else if (type == MonsterTooltipType.Shield)
            {
                // Reads MonsterValue from the Shield row for this id and level.
                return slingActionParamTable.Get(new ActionKeyType(id, level, ActionTableType.Shield)).MonsterValue;
            }
            else if (type == MonsterTooltipType.PercentDamageForActor)
            {
                SlingActionInfo slingActionInfo = StaticInfoManager.Instance.SlingActionInfos[id];

                // The interface value is multiplied by 100 for display, so 0.25 becomes 25.
                // Actions that do not implement it fall through to 0.
                if (slingActionInfo is IPercentDamagable)
                {
                    return ((IPercentDamagable)slingActionInfo).GetPercentDamageForActor() * 100;
                }
            }
            else if (type == MonsterTooltipType.PercentDamageForSummoner)
            {
                SlingActionInfo slingActionInfo = StaticInfoManager.Instance.SlingActionInfos[id];

                if (slingActionInfo is IPercentDamagable)
                {
                    return ((IPercentDamagable)slingActionInfo).GetPercentDamageForSummoner() * 100;
                }
            }
            else if (type == MonsterTooltipType.Width)
            {
                SlingActionInfo slingActionInfo = StaticInfoManager.Instance.SlingActionInfos[id];

                // Named in full because both SlingAction and ComboAction are imported and each has
                // a PushArea. Width is the first push area's Distance, or 0 when there are none.
                if (slingActionInfo is SlingAction.PushArea pushAreaInfo)
                {
                    if (pushAreaInfo.PushAreaInfos.Count > 0)
                    {
                        return pushAreaInfo.PushAreaInfos[0].Distance;
                    }
                }
            }
            else if (type == MonsterTooltipType.Height)
            {
                SlingActionInfo slingActionInfo = StaticInfoManager.Instance.SlingActionInfos[id];

                if (slingActionInfo is SlingAction.PushArea pushAreaInfo)
                {
                    if (pushAreaInfo.PushAreaInfos.Count > 0)
                    {
                        // Height is twice the first push area's radius, so Radius 1.5 gives 3.
                        return pushAreaInfo.PushAreaInfos[0].Radius * 2;
                    }
                }
            }
            else if (type == MonsterTooltipType.NormalDamageRate)
            {
                // The stored rate is multiplied by 100, so 0.8 becomes 80.
                return slingActionParamTable.Get(new ActionKeyType(id, level, ActionTableType.NormalDamageRate)).MonsterValue * 100;
            }
            else if(type == MonsterTooltipType.AliveGainMp)
            {
                // Here id is an actor key into ActorInfos, not an action id. AliveGainMp is
                // returned only when that entry is non-null.
                ActorInfo actorInfo = StaticInfoManager.Instance.ActorInfos[id];
                if(actorInfo != null)
                {
                    return actorInfo.AliveGainMp;
                }
            }

            // Every branch that does not return ends here, and so does any tooltip type not
            // handled above.
            return 0;
        }

        /// <summary>
        /// Combo counterpart of the sling method. It reads
        /// StaticInfoManager.Instance.ComboActionInfos no matter what isMono says, and takes its
        /// param table from the manager that isMono picks. Unlike the sling version, TargetCount
        /// and Distance fall back to 1 instead of 0, and MaxShootCount and Count are handled here.
        /// </summary>
        public static float GetNumberOnComboAction(MonsterTooltipType type, int id, int level, bool isMono = false)
        {
            StaticTableInfo<ActionKeyType, MonsterActionParam> comboActionParamTable = null;
            if (isMono == false)
                comboActionParamTable = StaticInfoManager.Instance.ComboActionParamTable;
            else
                comboActionParamTable = MonoStaticInfoManager.Instance.ComboActionParamTable;

            if (type == MonsterTooltipType.TargetCount)
            {
                ComboActionInfo comboActionInfo = StaticInfoManager.Instance.ComboActionInfos[id];

                System.Reflection.FieldInfo fieldInfo;

                // The boxed field is cast with (int), so a MaxChainCount field declared with
                // another type would throw InvalidCastException. Actions without the field report
                // 1 target.
                fieldInfo = comboActionInfo.GetType().GetField("MaxChainCount");

                if (fieldInfo != null)
                {
                    return (int)fieldInfo.GetValue(comboActionInfo);
                }

                return 1;
            }
            else if (type == MonsterTooltipType.Distance)
            {
                ComboActionInfo comboActionInfo = StaticInfoManager.Instance.ComboActionInfos[id];

                System.Reflection.FieldInfo fieldInfo;

                // Tries HitInfo first, then the first missile's Distance, then a plain Distance
                // field. The (float) cast needs that last field to be declared float, and the
                // missile list needs at least one entry.
                fieldInfo = comboActionInfo.GetType().GetField("HitInfo");

                if (fieldInfo != null)
                {
                    DistanceHitInfo hitInfo = (DistanceHitInfo)fieldInfo.GetValue(comboActionInfo);
                    return hitInfo.Distance;
                }
                else
                {
                    fieldInfo = comboActionInfo.GetType().GetField("MissileInfos");

                    if (fieldInfo != null)
                    {
                        List<MissileInfo> missileInfos = (List<MissileInfo>)fieldInfo.GetValue(comboActionInfo);
                        return missileInfos[0].Distance;
                    }
                    else
                    {
                        fieldInfo = comboActionInfo.GetType().GetField("Distance");

                        if (fieldInfo != null)
                        {
                            return (float)fieldInfo.GetValue(comboActionInfo);
                        }
                    }
                }

                return 1;
            }
            else if (type == MonsterTooltipType.HitCount)
            {
                ComboActionInfo comboActionInfo = StaticInfoManager.Instance.ComboActionInfos[id];

                // Defers to the combo action's own tooltip hit count.
                return comboActionInfo.HitCountUsingTooltip;
            }
            else if (type == MonsterTooltipType.Radius)
            {
                ComboActionInfo comboActionInfo = StaticInfoManager.Instance.ComboActionInfos[id];

                System.Reflection.FieldInfo fieldInfo;

                // SplashInfos is checked before MissileInfos. A first missile without splashes, or
                // an action with neither field, falls through to the final 0.
                fieldInfo = comboActionInfo.GetType().GetField("SplashInfos");

                if (fieldInfo != null)
                {
                    List<SplashInfo> splashInfos = (List<SplashInfo>)fieldInfo.GetValue(comboActionInfo);

                    return splashInfos[0].Radius;
                }
                else
                {
                    fieldInfo = comboActionInfo.GetType().GetField("MissileInfos");

                    if (fieldInfo != null)
                    {
                        List<MissileInfo> missileInfos = (List<MissileInfo>)fieldInfo.GetValue(comboActionInfo);
                        
                        if (missileInfos[0].SplashInfos.Count > 0)
                        {
                            return missileInfos[0].SplashInfos[0].Radius;
                        }
                    }
                }
            }
            else if (type == MonsterTooltipType.Count)
            {
                ComboActionInfo comboActionInfo = StaticInfoManager.Instance.ComboActionInfos[id];

                // The combo action class supplies CountUsingTooltip itself, and nothing is derived
                // here.
                return comboActionInfo.CountUsingTooltip;
            }
            else if (type == MonsterTooltipType.LaserRadius)
            {
                ComboActionInfo comboActionInfo = StaticInfoManager.Instance.ComboActionInfos[id];

                System.Reflection.FieldInfo fieldInfo;

                // Same order as the sling method: a single LaserInfo first, then the first entry
                // of LaserInfos.
                fieldInfo = comboActionInfo.GetType().GetField("LaserInfo");

                if (fieldInfo != null)
                {
                    LaserInfo laserInfo = (LaserInfo)fieldInfo.GetValue(comboActionInfo);
                    return laserInfo.Radius;
                }

                fieldInfo = comboActionInfo.GetType().GetField("LaserInfos");

                if (fieldInfo != null)
                {
                    List<LaserInfo> laserInfos = (List<LaserInfo>)fieldInfo.GetValue(comboActionInfo);
                    return laserInfos[0].Radius;
                }
            }
            else if (type == MonsterTooltipType.LaserDistance)
            {
                ComboActionInfo comboActionInfo = StaticInfoManager.Instance.ComboActionInfos[id];

                System.Reflection.FieldInfo fieldInfo;

                // As LaserRadius above, but returns each laser's Distance.
                fieldInfo = comboActionInfo.GetType().GetField("LaserInfo");

                if (fieldInfo != null)
                {
                    LaserInfo laserInfo = (LaserInfo)fieldInfo.GetValue(comboActionInfo);
                    return laserInfo.Distance;
                }

                fieldInfo = comboActionInfo.GetType().GetField("LaserInfos");

                if (fieldInfo != null)
                {
                    List<LaserInfo> laserInfos = (List<LaserInfo>)fieldInfo.GetValue(comboActionInfo);
                    return laserInfos[0].Distance;
                }
            }
            else if (type == MonsterTooltipType.MaxShootCount)
            {
                // A fixed 50 for every combo action, whatever the id and level.
                return 50;
            }
            else if (type == MonsterTooltipType.DamageForActor)
            {
                // Reads MonsterValue from the Damage row keyed by id and level in the chosen combo
                // table.
                return comboActionParamTable.Get(new ActionKeyType(id, level, ActionTableType.Damage)).MonsterValue;
            }
            else if (type == MonsterTooltipType.AreaDamageForActor)
            {
                ComboActionInfo comboActionInfo = StaticInfoManager.Instance.ComboActionInfos[id];

                System.Reflection.FieldInfo fieldInfo;

                // Table type comes from the first missile's first splash, then from RushInfo's
                // splash, and otherwise from Damage, the same fallback chain as the sling method.
                fieldInfo = comboActionInfo.GetType().GetField("MissileInfos");

                if (fieldInfo != null)
                {
                    List<MissileInfo> missileInfos = (List<MissileInfo>)fieldInfo.GetValue(comboActionInfo);

                    if (missileInfos[0].SplashInfos.Count > 0)
                    {
                        return comboActionParamTable.Get(new ActionKeyType(id, level, missileInfos[0].SplashInfos[0].TableType)).MonsterValue;
                    }
                }

                fieldInfo = comboActionInfo.GetType().GetField("RushInfo");

                if (fieldInfo != null)
                {
                    RushInfo rushInfo = (RushInfo)fieldInfo.GetValue(comboActionInfo);
                    return comboActionParamTable.Get(new ActionKeyType(id, level, rushInfo.SplashInfo.TableType)).MonsterValue;
                }

                return comboActionParamTable.Get(new ActionKeyType(id, level, ActionTableType.Damage)).MonsterValue;
            }
            else if (type == MonsterTooltipType.DamageForSummoner)
            {
                return comboActionParamTable.Get(new ActionKeyType(id, level, ActionTableType.Damage)).SummonerValue;
            }
            else if (type == MonsterTooltipType.AreaDamageForSummoner)
            {
                // Chooses the same row as AreaDamageForActor and returns its SummonerValue.
                ComboActionInfo comboActionInfo = StaticInfoManager.Instance.ComboActionInfos[id];

                System.Reflection.FieldInfo fieldInfo;

                fieldInfo = comboActionInfo.GetType().GetField("MissileInfos");

                if (fieldInfo != null)
                {
                    List<MissileInfo> missileInfos = (List<MissileInfo>)fieldInfo.GetValue(comboActionInfo);

                    if (missileInfos[0].SplashInfos.Count > 0)
                    {
                        return comboActionParamTable.Get(new ActionKeyType(id, level, missileInfos[0].SplashInfos[0].TableType)).SummonerValue;
                    }
                }

                fieldInfo = comboActionInfo.GetType().GetField("RushInfo");

                if (fieldInfo != null)
                {
                    RushInfo rushInfo = (RushInfo)fieldInfo.GetValue(comboActionInfo);
                    return comboActionParamTable.Get(new ActionKeyType(id, level, rushInfo.SplashInfo.TableType)).SummonerValue;
                }

                return comboActionParamTable.Get(new ActionKeyType(id, level, ActionTableType.Damage)).SummonerValue;
            }
            else if (type == MonsterTooltipType.AliveTurn)
            {
                float value = 0;

                ComboActionInfo comboActionInfo = StaticInfoManager.Instance.ComboActionInfos[id];

                // Among combo actions only Grab supplies ShieldAliveTurn. Others report 0.
                if(comboActionInfo is Grab)
                {
                    value = ((Grab)comboActionInfo).ShieldAliveTurn;
                }

                return value;
            }
            else if (type == MonsterTooltipType.Shield)
            {
                return comboActionParamTable.Get(new ActionKeyType(id, level, ActionTableType.Shield)).MonsterValue;
            }
            else if (type == MonsterTooltipType.PercentDamageForActor)
            {
                ComboActionInfo comboActionInfo = StaticInfoManager.Instance.ComboActionInfos[id];

                if (comboActionInfo is IPercentDamagable)
                {
                    // Multiplied by 100 for display, so 0.1 becomes 10.
                    return ((IPercentDamagable)comboActionInfo).GetPercentDamageForActor() * 100;
                }
            }
            else if (type == MonsterTooltipType.PercentDamageForSummoner)
            {
                ComboActionInfo comboActionInfo = StaticInfoManager.Instance.ComboActionInfos[id];

                if (comboActionInfo is IPercentDamagable)
                {
                    return ((IPercentDamagable)comboActionInfo).GetPercentDamageForSummoner() * 100;
                }
            }
            else if (type == MonsterTooltipType.Width)
            {
                ComboActionInfo comboActionInfo = StaticInfoManager.Instance.ComboActionInfos[id];

                // The ComboAction variant of PushArea, named in full for the same reason as in the
                // sling method. Width is the first area's Distance.
                if (comboActionInfo is ComboAction.PushArea pushAreaInfo)
                {
                    if (pushAreaInfo.PushAreaInfos.Count > 0)
                    {
                        return pushAreaInfo.PushAreaInfos[0].Distance;
                    }
                }
            }
            else if (type == MonsterTooltipType.Height)
            {
                ComboActionInfo comboActionInfo = StaticInfoManager.Instance.ComboActionInfos[id];

                if (comboActionInfo is ComboAction.PushArea pushAreaInfo)
                {
                    if (pushAreaInfo.PushAreaInfos.Count > 0)
                    {
                        // Twice the first area's radius, so Radius 2 gives 4.
                        return pushAreaInfo.PushAreaInfos[0].Radius * 2;
                    }
                }
            }
            else if (type == MonsterTooltipType.NormalDamageRate)
            {
                // Multiplied by 100, so 1.25 becomes 125.
                return comboActionParamTable.Get(new ActionKeyType(id, level, ActionTableType.NormalDamageRate)).MonsterValue * 100;
            }
            else if (type == MonsterTooltipType.AliveGainMp)
            {
                // Looks id up as an actor, as the sling method does.
                ActorInfo actorInfo = StaticInfoManager.Instance.ActorInfos[id];
                if (actorInfo != null)
                {
                    return actorInfo.AliveGainMp;
                }
            }

            // Fallback for unmatched combo types and for branches whose type tests failed.
            return 0;
        }

        /// <summary>
        /// The damage of an auto action from its param table; other types return 0.
        /// </summary>
        public static float GetNumberOnAutoAction(MonsterTooltipType type, int id, int level)
        {
            // The auto table always comes from StaticInfoManager, and only the two damage types
            // read from it.
            var autoActionParamTable = StaticInfoManager.Instance.AutoActionParamTable;

            if (type == MonsterTooltipType.DamageForActor)
            {
                return autoActionParamTable.Get(new ActionKeyType(id, level, ActionTableType.Damage)).MonsterValue;
            }
            else if (type == MonsterTooltipType.DamageForSummoner)
            {
                return autoActionParamTable.Get(new ActionKeyType(id, level, ActionTableType.Damage)).SummonerValue;
            }

            return 0;
        }
    }
}
