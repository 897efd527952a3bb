/*
 * Tracks each team's owned skills, a pool of skill instances, reserved skill ids, cooldowns and
 * the local MP. AddTeamSkill must fill a team's list before GetSleepSkill can use it, and so
 * before ToggleSkill, ActiveSkill or instant picking. ToggleSkill checks cooldown and MP against
 * reserved costs, then readies or cancels a pooled instance. ActiveSkill initializes that instance
 * with level and serial and starts it; for the local team it also spends MP and starts the
 * cooldown. TurnStart ticks cooldowns on our turns, and IsAllEnd polls running instances and picks
 * the post delay.
 */
using System;
using System.Collections.Generic;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Common.Types;
using Skill;
using UnityEngine;
using DynamicInfo;
using Types;
using Controllers;
using Events;
using Effect;

public class SkillActivator
{
  /// <summary>
  /// A skill id and level that a team owns. ActiveSkill applies the level when it initializes an
  /// instance.
  /// </summary>
  public class SkillLevelInfo
  {
    public int Id;
    public int Level;
    public SkillLevelInfo(int id, int level)
    {
      Id = id;
      Level = level;
    }
  }

  // 스킬 인스턴스 관리.
  Dictionary<TeamType, List<SkillImpl>> _managedSkillInstances = new Dictionary<TeamType, List<SkillImpl>>();

  // 현재 대기중인 스킬.
  List<int> _reservedActiveSkills = new List<int>();

  // 팀별 소유 스킬 리스트.
  Dictionary<TeamType, List<SkillLevelInfo>> _teamSkillLevel = new Dictionary<TeamType, List<SkillLevelInfo>>();

  // 스킬 쿨타임.
  Dictionary<int, int> _coolTimes = new Dictionary<int, int>();

  ActorContainer _actorContainer;
  GameObject _skillParent;
  GameObject _pickSkillMask;

  public int MyMp { get; private set; }

  /// <summary>
  /// One object is reused by every ChangeMp call and updated before each send.
  /// </summary>
  OnChangeMpParam onChangeMpParam = new OnChangeMpParam();

  /// <summary>
  /// Set by IsAllEnd and reset to 0 by TurnStart.
  /// </summary>
  float _postDelay;
  public float PostDelay { get { return _postDelay; } }

  /// <summary>
  /// Serials of the highlight effects attached in InstantSkillPick. CancelInstantSkillPick detaches
  /// and clears them.
  /// </summary>
  List<int> _instantSkillPickableMonsterEffectSerials = new List<int>();
  List<Actor> _pickableActors = new List<Actor>();

  public void Init(ActorContainer actorContainer, GameObject skillParent, List<int> skills)
  {
    _actorContainer = actorContainer;
    _skillParent = skillParent;

    // The mask is created once and hidden; later Init calls reuse it.
    if(_pickSkillMask == null)
    {
      var maskPrefab = BundleManager.Load<GameObject>(StaticInfoManager.Instance.DirectingInfo.Skill.PickSkillMaskPath);
      _pickSkillMask = GameObject.Instantiate(maskPrefab);
      _pickSkillMask.SetActive(false);
    }
  }

  /// <summary>
  /// Returns a pooled instance for the id whose Serial is 0. If none exists, it creates one at
  /// level 1 with serial 0. An instance whose Serial becomes nonzero no longer matches, so the next
  /// request creates a new one.
  /// </summary>
  private SkillImpl GetSleepSkill(TeamType team, int skillId)
  {
    if (!_managedSkillInstances.ContainsKey(team))
    {
      _managedSkillInstances.Add(team, new List<SkillImpl>());
    }

    int instanceIndex = _managedSkillInstances[team].FindIndex(e => e.Serial == 0 && e.Id == skillId);
    if (instanceIndex == -1)
    {
      // Throws if the team has no list, and fails on info.Id if the id is not in the list. So the
      // skill must be added with AddTeamSkill first.
      SkillLevelInfo info = _teamSkillLevel[team].Find(e=>e.Id == skillId);
      var instance = CreateSkill(info.Id, 1, 0);
      _managedSkillInstances[team].Add(instance);
      return instance;
    }

    return _managedSkillInstances[team][instanceIndex];
  }

  /// <summary>
  /// Searches every team's pool and returns the first instance with that serial, or null if none
  /// matches.
  /// </summary>
  public SkillImpl GetActiveSkill(int serial)
  {
    var iter = _managedSkillInstances.GetEnumerator();
    while( iter.MoveNext())
    {
      var instance = iter.Current.Value.Find(e => e.Serial == serial);
      if (instance != null)
        return instance;
    }

    return null;
  }

  public void ClearTeamSkill(TeamType team)
  {
    if (!_teamSkillLevel.ContainsKey(team))
    {
      return;
    }

    // Only forgets the owned list; pooled instances and cooldowns stay.
    _teamSkillLevel.Remove(team);
  }

  public List<SkillLevelInfo> GetTeamSkillList(TeamType team)
  {
    if (_teamSkillLevel.ContainsKey(team))
    {
      return _teamSkillLevel[team];
    }

    return null;
  }

  public void AddTeamSkill(TeamType team, int id, int level)
  {
    if (!_teamSkillLevel.ContainsKey(team))
    {
      _teamSkillLevel.Add(team, new List<SkillLevelInfo>());
    }

    var info = StaticInfoManager.Instance.SkillInfos[id];
    if (info == null)
    {
      Debug.Log(string.Format("Invalid SkillId : {0}", id));
      return;
    }

    // Skills whose info names an owner actor go to the front of the list; others go to the end.
    if (info.OwnerActorId != 0)
    {
      _teamSkillLevel[team].Insert(0, new SkillLevelInfo(id, level));
    }
    else
    {
      _teamSkillLevel[team].Add(new SkillLevelInfo(id, level));
    }
  }

  public void RemoveTeamSkill(TeamType team, int skillId)
  {
    if (!_teamSkillLevel.ContainsKey(team))
      return;

    // Breaking right after Remove stops the loop before it continues over the changed list. Only
    // the first entry with the id is removed.
    foreach (var info in _teamSkillLevel[team])
    {
      if (info.Id == skillId)
      {
        _teamSkillLevel[team].Remove(info);
        break;
      }
    }

    // The same break-after-remove pattern, applied to the cooldown entry for this id.
    foreach (var pair in _coolTimes)
    {
      if (pair.Key == skillId)
      {
        _coolTimes.Remove(pair.Key);
        break;
      }
    }

    _reservedActiveSkills.Remove(skillId);

    if (_managedSkillInstances.ContainsKey(team))
    {
      // Only the first pooled instance with this id is removed and destroyed.
      var instance = _managedSkillInstances[team].Find(e => e.Id == skillId);
      if (instance != null)
      {
        _managedSkillInstances[team].Remove(instance);
        GameObject.Destroy(instance);
      }
    }

  }

  public void RemoveAllTeamSkill(TeamType team)
  {
    if (!_teamSkillLevel.ContainsKey(team))
    {
      return;
    }

    _teamSkillLevel[team].Clear();
    // Cooldowns are not kept per team, so this clears them for every team.
    _coolTimes.Clear();

    if (_managedSkillInstances.ContainsKey(team))
    {
      var skills = _managedSkillInstances[team];
      for (int i = 0; i < skills.Count; i++)
      {
        GameObject.Destroy(skills[i]);
      }
      skills.Clear();
    }
  }

  /// <summary>
  /// Loads and instantiates the prefab at the skill's PrefabPath, then takes its first SkillImpl
  /// component. It sets that component's info and parents it under the skill parent. Returns null
  /// if the prefab has no SkillImpl.
  /// </summary>
  SkillImpl CreateSkill(int id, int level, int serial)
  {
    string SKILLPREFEB_PATH = StaticInfoManager.Instance.SkillInfos[id].PrefabPath;
    Debug.Log(string.Format("LoadSkill Id : {0}, Level : {1}, Path : {2}", id, level, SKILLPREFEB_PATH));
    var skillPrefab = BundleManager.Load<GameObject>(SKILLPREFEB_PATH);
    var go = GameObject.Instantiate(skillPrefab);

    SkillImpl skill = null;

    Component[] components = go.GetComponents<Component>();
    foreach (var component in components)
    {
      if (component is SkillImpl)
      {
        skill = (SkillImpl)component;
        skill.SetInfo(id, level, serial);
        skill.transform.parent = _skillParent.transform;
        break;
      }
    }

    return skill;
  }

  /// <summary>
  /// Takes the new absolute MP, not a change, and broadcasts it with the static maximum.
  /// </summary>
  public void ChangeMp(int mp, ChangeMpReason reason)
  {
    MyMp = mp;
    onChangeMpParam.Mp = mp;
    onChangeMpParam.MaxMp = StaticInfoManager.Instance.MpInfo.MaxPoint;
    onChangeMpParam.Reason = reason;
    Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnChangeMp, onChangeMpParam);
    Debug.Log(string.Format("ChangeMp. Mp : {0}, Reason : {1}", mp, reason));
  }

  /// <summary>
  /// 스킬 대기상태를 On/Off 한다.
  /// </summary>
  public ToggleSkillResult ToggleSkill(Actor target, int id, bool ignoreCost = false)
  {
    ToggleSkillResult result = ToggleSkillResult.Deselect;

    if (_coolTimes.ContainsKey(id) && _coolTimes[id] > 0)
    {
      return ToggleSkillResult.Locked;
    }

    // Sum of the costs of skills already reserved; the new skill's cost must fit in what remains.
    int readyCost = 0;
    for (int i = 0; i < _reservedActiveSkills.Count; i++)
    {
      var info = StaticInfoManager.Instance.SkillInfos[_reservedActiveSkills[i]];
      readyCost += info.UsingCost;
    }

    var instance = GetSleepSkill(target.Team, id);

    // Already reserved ids keep Deselect and are cancelled below, turning the reservation off.
    if(!_reservedActiveSkills.Contains(id))
    {
      if (ToggledInstantSkillId != 0)
        return ToggleSkillResult.Locked;

      if (ignoreCost)
      {
        readyCost = -999;
      }

      // Example: MyMp 10 with reserved costs of 6 leaves 4, so a cost of 5 gives Not_Enough_Mana
      // and the instance is left untouched. With ignoreCost, the limit becomes MyMp plus 999.
      if (instance.Info.UsingCost > MyMp - readyCost)
      {
        result = ToggleSkillResult.Not_Enough_Mana;
      }
      else
      {
        result = ToggleSkillResult.Select;
      }
    }

    if (result == ToggleSkillResult.Deselect)
    {
      instance.CancelToActive();
    }
    else if (result == ToggleSkillResult.Select)
    {
      instance.ReadyToActive(target);
    }

    return result;
  }

  public Dratavex.Network.Protocol.ActiveInstanceSkill CreateActiveInstantSkillInfo(Actor target, int id)
  {
    Actor owner = target;
    Actor actorSerial = null;

    var info = StaticInfoManager.Instance.SkillInfos[id];

    var currentActor = target.GetActorContainer().CurrentTurnActor;

    // Relies on the enum order: types from Enemy_Monster upward are cast by the current turn's
    // summoner, with the picked actor as the enemy.
    if ((int)info.InstantSkillType >= (int)Common.Types.InstantSkillType.Enemy_Monster)
    {
      owner = currentActor.GetActorContainer().GetSummoner(currentActor.Team);
      actorSerial = target;
    }

    // EnemySerial stays 0 unless the skill type made the picked actor the enemy.
    var activeInfo = new Dratavex.Network.Protocol.ActiveInstanceSkill
    {
      OwnerSerial = owner.Serial,
      EnemySerial = actorSerial == null ? 0 : actorSerial.Serial,
      Pid = MyInfo.Instance.Pid,
      SkillId = id
    };

    return activeInfo;
  }

  /// <summary>
  /// True only when all of these hold: the id is reserved, it is an instant skill, and its type
  /// flags allow the target's side relative to the current turn actor. The instance's CanActive
  /// must also return Select.
  /// </summary>
  public bool CanActiveInstantSkill(Actor target, int id)
  {
    Actor actorOwner = target;
    if (!_reservedActiveSkills.Contains(id))
      return false;

    SkillInfo info = StaticInfoManager.Instance.SkillInfos[id];
    if (info == null)
      return false;

    if (info.InstantSkillType == Common.Types.InstantSkillType.None)
      return false;

    var currentActor = target.GetActorContainer().CurrentTurnActor;

    if (currentActor.Team != target.Team && (info.InstantSkillType & (Common.Types.InstantSkillType.Enemy_Monster | Common.Types.InstantSkillType.Enemy_Summoner)) == 0)
      return false;

    if (currentActor.Team == target.Team && (info.InstantSkillType & (Common.Types.InstantSkillType.MyTeam_Monster | Common.Types.InstantSkillType.MyTeam_Summoner)) == 0)
      return false;

    // Any enemy flag makes the current turn team's summoner the caster, even when the target is on
    // that team.
    if ((info.InstantSkillType & (Common.Types.InstantSkillType.Enemy_Monster | Common.Types.InstantSkillType.Enemy_Summoner)) != 0)
    {
      actorOwner = target.GetActorContainer().GetSummoner(currentActor.Team);
    }

    var instance = GetSleepSkill( actorOwner.Team, id);

    if (instance.CanActive(actorOwner, null) != ToggleSkillResult.Select)
      return false;

    return true;
  }


  private void ActiveSkill(Actor target, SkillImpl skill)
  {
    var info = StaticInfoManager.Instance.SkillInfos[skill.Id];

    target.ActiveSkill(skill);
    // MP and cooldown apply only to the local team, but the reservation is removed for either
    // side.
    if (MyInfo.Instance.IsMyTeam(target))
    {
      ChangeMp(MyMp - info.UsingCost, ChangeMpReason.ActiveSkill);
      SetCoolTime(skill.Id, skill.Info.CoolTimeTurn);
    }

    _reservedActiveSkills.Remove(skill.Id);
  }

  public SkillImpl ActiveSkill(Actor target, int skillId, int serial, List<SkillResultInfo> resultInfos = null)
  {
    SkillImpl skill = GetSleepSkill(target.Team, skillId);
    // Needs the team's owned list to contain this id; the level comes from that list and the
    // serial from the caller.
    SkillLevelInfo skillInfo = _teamSkillLevel[target.Team].Find(e=>e.Id == skillId);

    skill.Init(skillInfo.Level, serial);
    ActiveSkill(target, skill);

    // Results are handed over only after activation.
    if(resultInfos!=null)
      skill.SetSkillResult(resultInfos);
    return skill;
  }

  public void DummyTrapSkillEnd(TeamType team)
  {
    // Each team's dummy trap uses a fixed serial. GetActiveSkill returns null if no instance has
    // that serial, and ForceEnd would then fail.
    int dummySerial = (team == TeamType.Black) ? Common.Constants.Skill.BlackTeamDummySerial : Common.Constants.Skill.WhiteTeamDummySerial;
    var skill = GetActiveSkill(dummySerial);
    skill.ForceEnd();
  }

  public void SetReservedActiveSkillId(int skillid, bool isActive)
  {
    if (isActive)
    {
      // Adding does not check for duplicates, and removing takes out one occurrence per call.
      _reservedActiveSkills.Add(skillid);
    }
    else
    {
      _reservedActiveSkills.Remove(skillid);
    }
  }

  /// <summary>
  /// Nonzero while an instant skill is being picked; ToggleSkill refuses new reservations during
  /// that time.
  /// </summary>
  public int ToggledInstantSkillId { get; set; }

  /// <summary>
  /// Creates the entry if it is missing, and broadcasts OnSkillCoolTimeChange on every call, even
  /// when the value is unchanged.
  /// </summary>
  public void SetCoolTime(int id, int coolTime)
  {
    if (!_coolTimes.ContainsKey(id))
    {
      _coolTimes.Add(id, 0);
    }

    _coolTimes[id] = coolTime;

    Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnSkillCoolTimeChange, new OnSkillCoolTimeChangeParam(id, coolTime));
  }

  public void TurnStart(TeamType currentTurnTeam)
  {
    _postDelay = 0f;

    // The post delay resets on every turn, but cooldowns tick only at the start of our team's
    // turns.
    if (!MyInfo.Instance.IsOurTeam(currentTurnTeam))
    {
      return;
    }

    // Keys are gathered first so SetCoolTime's writes happen outside the dictionary enumeration.
    // Example: a cooldown of 2 drops to 1 at our next turn start and to 0 at the one after, when
    // ToggleSkill stops returning Locked.
    List<int> keyList = new List<int>();

    foreach (KeyValuePair<int, int> pair in _coolTimes)
    {
      if (pair.Value > 0)
      {
        keyList.Add(pair.Key);
      }
    }

    for (int i = 0; i < keyList.Count; i++)
    {
      int id = keyList[i];

      if(_coolTimes[id] > 0)
      {
        SetCoolTime(id, _coolTimes[id] - 1);
      }
    }
  }

  public List<int> GetReservedSkillId()
  {
    return _reservedActiveSkills;
  }

  public void Clear()
  {
    _reservedActiveSkills.Clear();
  }

  public void InstantSkillPick(TeamType team, int skillId)
  {
    _pickSkillMask.SetActive(true);

    // Setting this id locks ToggleSkill until CancelInstantSkillPick clears it.
    ToggledInstantSkillId = skillId;
    SkillInfo skill = StaticInfoManager.Instance.SkillInfos[skillId];

    int pickableLayer = LayerMask.NameToLayer("ActorSkillPick");
    int actorLayer = LayerMask.NameToLayer("Actor");

    SkillImpl instance = GetSleepSkill(team, skillId);
    _pickableActors = instance.GetPickableActors(_actorContainer, team);

    for (int i = 0; i < _pickableActors.Count; i++)
    {
      // Dead actors get no highlight and keep their layer.
      if (_pickableActors[i].IsDead)
        continue;

      _instantSkillPickableMonsterEffectSerials.Add(Utility.SingletonMonoBehaviour<EffectManager>.Instance.Attach(_pickableActors[i].gameObject, StaticInfoManager.Instance.EffectInfo.InstantSkillPickableMonsterEffectPath?.GetValue()));

      Actor.SetLayerRecursively(_pickableActors[i].gameObject, actorLayer, pickableLayer);
    }
  }

  /// <summary>
  /// Hides the mask and moves every listed actor back from the pick layer. It also clears the
  /// picked id and detaches all highlights.
  /// </summary>
  public void CancelInstantSkillPick()
  {
    _pickSkillMask.SetActive(false);
    int actorLayer = LayerMask.NameToLayer("Actor");
    int pickableLayer = LayerMask.NameToLayer("ActorSkillPick");

    for (int i = 0; i < _pickableActors.Count; i++)
    {
      Actor.SetLayerRecursively(_pickableActors[i].gameObject, pickableLayer, actorLayer);
    }

    ToggledInstantSkillId = 0;

    for(int i=0; i<_instantSkillPickableMonsterEffectSerials.Count; i++)
    {
      Utility.SingletonMonoBehaviour<EffectManager>.Instance.Detach(_instantSkillPickableMonsterEffectSerials[i]);
    }

    _instantSkillPickableMonsterEffectSerials.Clear();
    _pickableActors.Clear();
  }

  /// <summary>
  /// True when at least one owned skill of the local team is off cooldown and affordable with MyMp
  /// alone; reserved costs are not subtracted.
  /// </summary>
  public bool CanUseAnySkill()
  {
    bool result = false;
    TeamType team = MyInfo.Instance.Team;
    List<SkillLevelInfo> skills = _teamSkillLevel[team];

    for (int i = 0; i < skills.Count; i++)
    {
      int Id = skills[i].Id;
      int usingCost = StaticInfoManager.Instance.SkillInfos[Id].UsingCost;

      if (_coolTimes.ContainsKey(Id) && _coolTimes[Id] > 0)
      {
        continue;
      }

      if (MyMp < usingCost)
      {
        continue;
      }

      result = true;
    }

    return result;
  }

  /// <summary>
  /// Keys are copied because SetCoolTime writes to the dictionary. Entries remain at 0, and each
  /// one sends an event.
  /// </summary>
  public void ClearCoolTimes()
  {
    List<int> keys = new List<int>(_coolTimes.Keys);
    
    for(int i=0; i<keys.Count; i++)
    {
      SetCoolTime(keys[i], 0);
    }
  }

  public bool IsAllEnd()
  {
    int count = 0;

    SkillImpl skillInstance = null;
    var iter = _managedSkillInstances.GetEnumerator();
    while (iter.MoveNext())
    {
      List<SkillImpl> skills = iter.Current.Value;
      foreach (var instance in skills)
      {
        if (!instance.IsDoing)
          continue;

        count++;
        skillInstance = instance;
      }
    }

    // The post delay is taken only when exactly one instance is running and none has been set this
    // turn. So it comes from a skill seen running alone.
    if (skillInstance != null && count == 1 && PostDelay == 0f)
    {
      _postDelay = skillInstance.Info.PostDelay;
    }

    if (count == 0)
      return true;
    else
      return false;
  }

  public List<SkillImpl> GetDoingSkills()
  {
    List<SkillImpl> skillList = new List<SkillImpl>();
    
    var iter = _managedSkillInstances.GetEnumerator();
    while (iter.MoveNext())
    {
      List<SkillImpl> skills = iter.Current.Value;
      foreach (var skill in skills)
      {
        if (skill.IsDoing)
        {
          skillList.Add(skill);
        }
      }
    }

    return skillList;
  }

  /// <summary>
  /// Calls ForceEnd on every pooled instance, running or not.
  /// </summary>
  public void ForceEndAllSkills()
  {
    foreach( var instances in _managedSkillInstances)
    {
      foreach(var instance in instances.Value)
      {
        instance.ForceEnd();
      }
    }
  }
}
