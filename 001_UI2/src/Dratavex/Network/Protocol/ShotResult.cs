#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

  /// <summary>
  /// 一击结果
  /// </summary>
  public sealed partial class ShotResult : pb::IMessage<ShotResult> {
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShotResult() {
    }

    /// <summary>
    /// This makes a deep copy. Each repeated field and the map is cloned, so editing the copy's
    /// lists does not change the source, and unknown fields are cloned too so they survive the
    /// round trip.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShotResult(ShotResult other) : this() {
      pid_ = other.pid_;
      monsterSerial_ = other.monsterSerial_;
      positions_ = other.positions_.Clone();
      freezeInfos_ = other.freezeInfos_.Clone();
      moveExtendInfos_ = other.moveExtendInfos_.Clone();
      hitInfos_ = other.hitInfos_.Clone();
      comboActionActivates_ = other.comboActionActivates_.Clone();
      comboActionExtends_ = other.comboActionExtends_.Clone();
      comboActionDamages_ = other.comboActionDamages_.Clone();
      monsterSyncInfos_ = other.monsterSyncInfos_.Clone();
      activeSkillInfos_ = other.activeSkillInfos_.Clone();
      teamWhiteRageMode_ = other.teamWhiteRageMode_;
      teamBlackRageMode_ = other.teamBlackRageMode_;
      teamWhiteFaintTurn_ = other.teamWhiteFaintTurn_;
      teamBlackFaintTurn_ = other.teamBlackFaintTurn_;
      activeTrapSkillInfos_ = other.activeTrapSkillInfos_.Clone();
      teamBlackTrapFailed_ = other.teamBlackTrapFailed_;
      teamWhiteTrapFailed_ = other.teamWhiteTrapFailed_;
      slingActionExtends_ = other.slingActionExtends_.Clone();
      slingActionDamages_ = other.slingActionDamages_.Clone();
      slingActionActivates_ = other.slingActionActivates_.Clone();
      autoActionResults_ = other.autoActionResults_.Clone();
      skillResults_ = other.skillResults_.Clone();
      summons_ = other.summons_.Clone();
      destroySummons_ = other.destroySummons_.Clone();
      summonerActionResults_ = other.summonerActionResults_.Clone();
      intervalActions_ = other.intervalActions_.Clone();
      situations_ = other.situations_.Clone();
      // Without this clone, fields received from a newer schema would be lost when the copy is
      // written out again.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ShotResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // This message is the first type declared in its .proto file, which is why index 0 is used.
      // Adding a message type ahead of it in that file would shift this index.
      get { return global::Dratavex.Network.Protocol.ShotResultReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShotResult Clone() {
      return new ShotResult(this);
    }

    /// <summary>Field number for the "pid" field.</summary>
    public const int PidFieldNumber = 1;
    private long pid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Pid {
      get { return pid_; }
      set {
        pid_ = value;
      }
    }

    /// <summary>Field number for the "monster_serial" field.</summary>
    public const int MonsterSerialFieldNumber = 2;
    private int monsterSerial_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MonsterSerial {
      get { return monsterSerial_; }
      set {
        monsterSerial_ = value;
      }
    }

    /// <summary>Field number for the "positions" field.</summary>
    public const int PositionsFieldNumber = 3;
    /// <summary>
    /// The collection is readonly and created eagerly, so Positions is never null and callers
    /// modify it in place rather than replacing it. The other repeated fields follow the same
    /// pattern.
    /// </summary>
    private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.PositionInfo> positions_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.PositionInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.PositionInfo> Positions {
      get { return positions_; }
    }

    /// <summary>Field number for the "freeze_infos" field.</summary>
    public const int FreezeInfosFieldNumber = 4;
    private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.MoveFreezeInfo> freezeInfos_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.MoveFreezeInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.MoveFreezeInfo> FreezeInfos {
      get { return freezeInfos_; }
    }

    /// <summary>Field number for the "move_extend_infos" field.</summary>
    public const int MoveExtendInfosFieldNumber = 5;
    private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.MoveExtendInfo> moveExtendInfos_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.MoveExtendInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.MoveExtendInfo> MoveExtendInfos {
      get { return moveExtendInfos_; }
    }

    /// <summary>Field number for the "hit_infos" field.</summary>
    public const int HitInfosFieldNumber = 6;
    private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.NormalHitDamageInfo> hitInfos_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.NormalHitDamageInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.NormalHitDamageInfo> HitInfos {
      get { return hitInfos_; }
    }

    /// <summary>Field number for the "combo_action_activates" field.</summary>
    public const int ComboActionActivatesFieldNumber = 7;
    private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionActivateInfo> comboActionActivates_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionActivateInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionActivateInfo> ComboActionActivates {
      get { return comboActionActivates_; }
    }

    /// <summary>Field number for the "combo_action_extends" field.</summary>
    public const int ComboActionExtendsFieldNumber = 8;
    private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionExtendInfo> comboActionExtends_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionExtendInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionExtendInfo> ComboActionExtends {
      get { return comboActionExtends_; }
    }

    /// <summary>Field number for the "combo_action_damages" field.</summary>
    public const int ComboActionDamagesFieldNumber = 9;
    private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionDamageInfo> comboActionDamages_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionDamageInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionDamageInfo> ComboActionDamages {
      get { return comboActionDamages_; }
    }

    /// <summary>Field number for the "monster_sync_infos" field.</summary>
    public const int MonsterSyncInfosFieldNumber = 10;
    private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.MonsterSyncInfo> monsterSyncInfos_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.MonsterSyncInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.MonsterSyncInfo> MonsterSyncInfos {
      get { return monsterSyncInfos_; }
    }

    /// <summary>Field number for the "active_skill_infos" field.</summary>
    public const int ActiveSkillInfosFieldNumber = 11;
    private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.ActiveSkillInfo> activeSkillInfos_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.ActiveSkillInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.ActiveSkillInfo> ActiveSkillInfos {
      get { return activeSkillInfos_; }
    }

    /// <summary>Field number for the "teamWhiteRageMode" field.</summary>
    public const int TeamWhiteRageModeFieldNumber = 12;
    private bool teamWhiteRageMode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool TeamWhiteRageMode {
      get { return teamWhiteRageMode_; }
      set {
        teamWhiteRageMode_ = value;
      }
    }

    /// <summary>Field number for the "teamBlackRageMode" field.</summary>
    public const int TeamBlackRageModeFieldNumber = 13;
    private bool teamBlackRageMode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool TeamBlackRageMode {
      get { return teamBlackRageMode_; }
      set {
        teamBlackRageMode_ = value;
      }
    }

    /// <summary>Field number for the "teamWhiteFaintTurn" field.</summary>
    public const int TeamWhiteFaintTurnFieldNumber = 14;
    private int teamWhiteFaintTurn_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TeamWhiteFaintTurn {
      get { return teamWhiteFaintTurn_; }
      set {
        teamWhiteFaintTurn_ = value;
      }
    }

    /// <summary>Field number for the "teamBlackFaintTurn" field.</summary>
    public const int TeamBlackFaintTurnFieldNumber = 15;
    private int teamBlackFaintTurn_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TeamBlackFaintTurn {
      get { return teamBlackFaintTurn_; }
      set {
        teamBlackFaintTurn_ = value;
      }
    }

    /// <summary>Field number for the "active_trap_skill_infos" field.</summary>
    public const int ActiveTrapSkillInfosFieldNumber = 16;
    /// <summary>
    /// This list uses the same element type as ActiveSkillInfos but a separate field number, so the
    /// two lists are kept apart on the wire.
    /// </summary>
    private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.ActiveSkillInfo> activeTrapSkillInfos_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.ActiveSkillInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.ActiveSkillInfo> ActiveTrapSkillInfos {
      get { return activeTrapSkillInfos_; }
    }

    /// <summary>Field number for the "teamBlackTrapFailed" field.</summary>
    public const int TeamBlackTrapFailedFieldNumber = 17;
    private bool teamBlackTrapFailed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool TeamBlackTrapFailed {
      get { return teamBlackTrapFailed_; }
      set {
        teamBlackTrapFailed_ = value;
      }
    }

    /// <summary>Field number for the "teamWhiteTrapFailed" field.</summary>
    public const int TeamWhiteTrapFailedFieldNumber = 18;
    private bool teamWhiteTrapFailed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool TeamWhiteTrapFailed {
      get { return teamWhiteTrapFailed_; }
      set {
        teamWhiteTrapFailed_ = value;
      }
    }

    /// <summary>Field number for the "sling_action_extends" field.</summary>
    public const int SlingActionExtendsFieldNumber = 19;
    private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionExtendInfo> slingActionExtends_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionExtendInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionExtendInfo> SlingActionExtends {
      get { return slingActionExtends_; }
    }

    /// <summary>Field number for the "sling_action_damages" field.</summary>
    public const int SlingActionDamagesFieldNumber = 20;
    private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionDamageInfo> slingActionDamages_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionDamageInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionDamageInfo> SlingActionDamages {
      get { return slingActionDamages_; }
    }

    /// <summary>Field number for the "sling_action_activates" field.</summary>
    public const int SlingActionActivatesFieldNumber = 21;
    private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionActivateInfo> slingActionActivates_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionActivateInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionActivateInfo> SlingActionActivates {
      get { return slingActionActivates_; }
    }

    /// <summary>Field number for the "auto_action_results" field.</summary>
    public const int AutoActionResultsFieldNumber = 22;
    private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.AutoActionResultInfo> autoActionResults_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.AutoActionResultInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.AutoActionResultInfo> AutoActionResults {
      get { return autoActionResults_; }
    }

    /// <summary>Field number for the "skill_results" field.</summary>
    public const int SkillResultsFieldNumber = 23;
    /// <summary>
    /// The keys are long values, each mapping to a list of skill results. Map entries are written
    /// as nested key/value messages under field 23.
    /// </summary>
    private readonly pbc::MapField<long, global::Dratavex.Network.Protocol.SkillResultInfoList> skillResults_ = new pbc::MapField<long, global::Dratavex.Network.Protocol.SkillResultInfoList>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<long, global::Dratavex.Network.Protocol.SkillResultInfoList> SkillResults {
      get { return skillResults_; }
    }

    /// <summary>Field number for the "summons" field.</summary>
    public const int SummonsFieldNumber = 24;
    private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.SummonInfo> summons_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.SummonInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.SummonInfo> Summons {
      get { return summons_; }
    }

    /// <summary>Field number for the "destroy_summons" field.</summary>
    public const int DestroySummonsFieldNumber = 25;
    /// <summary>
    /// This is a packed or unpacked repeated int32 according to its codec. An empty list writes
    /// nothing at all.
    /// </summary>
    private readonly pbc::RepeatedField<int> destroySummons_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> DestroySummons {
      get { return destroySummons_; }
    }

    /// <summary>Field number for the "summoner_action_results" field.</summary>
    public const int SummonerActionResultsFieldNumber = 26;
    private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.SummonerActionResultInfo> summonerActionResults_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.SummonerActionResultInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.SummonerActionResultInfo> SummonerActionResults {
      get { return summonerActionResults_; }
    }

    /// <summary>Field number for the "interval_actions" field.</summary>
    public const int IntervalActionsFieldNumber = 27;
    /// <summary>
    /// This follows the same encoding rules as DestroySummons, and an empty list adds zero bytes to
    /// the size.
    /// </summary>
    private readonly pbc::RepeatedField<int> intervalActions_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> IntervalActions {
      get { return intervalActions_; }
    }

    /// <summary>Field number for the "situations" field.</summary>
    public const int SituationsFieldNumber = 28;
    private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.SituationInfo> situations_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.SituationInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.SituationInfo> Situations {
      get { return situations_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ShotResult);
    }

    /// <summary>
    /// Two messages are equal only if every field matches. Lists must hold equal elements in the
    /// same order, and unknown fields must also match. A null argument is never equal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ShotResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Pid != other.Pid) return false;
      if (MonsterSerial != other.MonsterSerial) return false;
      // Comparison of a repeated field is element by element and order-sensitive, so the same hits
      // in a different order make the messages unequal.
      if(!positions_.Equals(other.positions_)) return false;
      if(!freezeInfos_.Equals(other.freezeInfos_)) return false;
      if(!moveExtendInfos_.Equals(other.moveExtendInfos_)) return false;
      if(!hitInfos_.Equals(other.hitInfos_)) return false;
      if(!comboActionActivates_.Equals(other.comboActionActivates_)) return false;
      if(!comboActionExtends_.Equals(other.comboActionExtends_)) return false;
      if(!comboActionDamages_.Equals(other.comboActionDamages_)) return false;
      if(!monsterSyncInfos_.Equals(other.monsterSyncInfos_)) return false;
      if(!activeSkillInfos_.Equals(other.activeSkillInfos_)) return false;
      if (TeamWhiteRageMode != other.TeamWhiteRageMode) return false;
      if (TeamBlackRageMode != other.TeamBlackRageMode) return false;
      if (TeamWhiteFaintTurn != other.TeamWhiteFaintTurn) return false;
      if (TeamBlackFaintTurn != other.TeamBlackFaintTurn) return false;
      if(!activeTrapSkillInfos_.Equals(other.activeTrapSkillInfos_)) return false;
      if (TeamBlackTrapFailed != other.TeamBlackTrapFailed) return false;
      if (TeamWhiteTrapFailed != other.TeamWhiteTrapFailed) return false;
      if(!slingActionExtends_.Equals(other.slingActionExtends_)) return false;
      if(!slingActionDamages_.Equals(other.slingActionDamages_)) return false;
      if(!slingActionActivates_.Equals(other.slingActionActivates_)) return false;
      if(!autoActionResults_.Equals(other.autoActionResults_)) return false;
      // The map is compared by its key/value contents, not by insertion order.
      if (!SkillResults.Equals(other.SkillResults)) return false;
      if(!summons_.Equals(other.summons_)) return false;
      if(!destroySummons_.Equals(other.destroySummons_)) return false;
      if(!summonerActionResults_.Equals(other.summonerActionResults_)) return false;
      if(!intervalActions_.Equals(other.intervalActions_)) return false;
      if(!situations_.Equals(other.situations_)) return false;
      // Unknown fields take part in equality, so two messages that differ only in fields this
      // build cannot read are still unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Default scalars are left out of the hash, which matches how they are skipped on the wire.
    /// Lists are always mixed in, because an empty list contributes a fixed value. Equal messages
    /// therefore always hash alike.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The seed of 1 keeps the hash non-zero when everything is at its default and there are no
      // unknown fields.
      int hash = 1;
      if (Pid != 0L) hash ^= Pid.GetHashCode();
      if (MonsterSerial != 0) hash ^= MonsterSerial.GetHashCode();
      hash ^= positions_.GetHashCode();
      hash ^= freezeInfos_.GetHashCode();
      hash ^= moveExtendInfos_.GetHashCode();
      hash ^= hitInfos_.GetHashCode();
      hash ^= comboActionActivates_.GetHashCode();
      hash ^= comboActionExtends_.GetHashCode();
      hash ^= comboActionDamages_.GetHashCode();
      hash ^= monsterSyncInfos_.GetHashCode();
      hash ^= activeSkillInfos_.GetHashCode();
      if (TeamWhiteRageMode != false) hash ^= TeamWhiteRageMode.GetHashCode();
      if (TeamBlackRageMode != false) hash ^= TeamBlackRageMode.GetHashCode();
      if (TeamWhiteFaintTurn != 0) hash ^= TeamWhiteFaintTurn.GetHashCode();
      if (TeamBlackFaintTurn != 0) hash ^= TeamBlackFaintTurn.GetHashCode();
      hash ^= activeTrapSkillInfos_.GetHashCode();
      if (TeamBlackTrapFailed != false) hash ^= TeamBlackTrapFailed.GetHashCode();
      if (TeamWhiteTrapFailed != false) hash ^= TeamWhiteTrapFailed.GetHashCode();
      hash ^= slingActionExtends_.GetHashCode();
      hash ^= slingActionDamages_.GetHashCode();
      hash ^= slingActionActivates_.GetHashCode();
      hash ^= autoActionResults_.GetHashCode();
      hash ^= SkillResults.GetHashCode();
      hash ^= summons_.GetHashCode();
      hash ^= destroySummons_.GetHashCode();
      hash ^= summonerActionResults_.GetHashCode();
      hash ^= intervalActions_.GetHashCode();
      hash ^= situations_.GetHashCode();
      // _unknownFields stays null until unknown data is actually parsed or merged in, so every use
      // of it checks for null first.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// This produces JSON intended for logs and debugging. It is not meant to be parsed back into a
    /// message.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Fields are written in ascending field-number order, with unknown fields last. Each step here
    /// must have a matching step in CalculateSize. If the two disagree, an enclosing message that
    /// length-prefixes this one will get a wrong length and its stream will be corrupted.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Scalars equal to their default (0 or false) are never written. A reader therefore gets the
      // same default back, and it cannot tell an explicit zero from an absent field.
      if (Pid != 0L) {
        // The tag is the field number shifted left by three, ORed with the wire type. Field 1 as a
        // varint is (1 << 3) | 0 = 8. Renumbering a field without changing this literal breaks the
        // wire format.
        output.WriteRawTag(8);
        output.WriteInt64(Pid);
      }
      if (MonsterSerial != 0) {
        // Field 2 as a varint gives (2 << 3) | 0 = 16.
        output.WriteRawTag(16);
        output.WriteInt32(MonsterSerial);
      }
      // An empty list writes nothing. A non-empty list writes one tagged, length-prefixed entry
      // per element.
      positions_.WriteTo(output, _repeated_positions_codec);
      freezeInfos_.WriteTo(output, _repeated_freezeInfos_codec);
      moveExtendInfos_.WriteTo(output, _repeated_moveExtendInfos_codec);
      hitInfos_.WriteTo(output, _repeated_hitInfos_codec);
      comboActionActivates_.WriteTo(output, _repeated_comboActionActivates_codec);
      comboActionExtends_.WriteTo(output, _repeated_comboActionExtends_codec);
      comboActionDamages_.WriteTo(output, _repeated_comboActionDamages_codec);
      monsterSyncInfos_.WriteTo(output, _repeated_monsterSyncInfos_codec);
      activeSkillInfos_.WriteTo(output, _repeated_activeSkillInfos_codec);
      if (TeamWhiteRageMode != false) {
        // Field 12 as a varint gives 12 << 3 = 96. Fields 13, 14 and 15 below follow the same rule
        // and give 104, 112 and 120.
        output.WriteRawTag(96);
        output.WriteBool(TeamWhiteRageMode);
      }
      if (TeamBlackRageMode != false) {
        output.WriteRawTag(104);
        output.WriteBool(TeamBlackRageMode);
      }
      if (TeamWhiteFaintTurn != 0) {
        output.WriteRawTag(112);
        output.WriteInt32(TeamWhiteFaintTurn);
      }
      if (TeamBlackFaintTurn != 0) {
        output.WriteRawTag(120);
        output.WriteInt32(TeamBlackFaintTurn);
      }
      activeTrapSkillInfos_.WriteTo(output, _repeated_activeTrapSkillInfos_codec);
      if (TeamBlackTrapFailed != false) {
        // The two-byte tag is field 17 with wire type 0 (17 << 3 = 136), written as a varint: 136
        // does not fit in seven bits, so it becomes 0x88 followed by 0x01. Any field numbered 16
        // or higher needs two tag bytes, which is why CalculateSize counts 2 here.
        output.WriteRawTag(136, 1);
        output.WriteBool(TeamBlackTrapFailed);
      }
      if (TeamWhiteTrapFailed != false) {
        // Field 18 gives 18 << 3 = 144, which is also too large for one varint byte, so the tag is
        // written as 0x90 0x01. CalculateSize must keep counting 2 bytes for it.
        output.WriteRawTag(144, 1);
        output.WriteBool(TeamWhiteTrapFailed);
      }
      slingActionExtends_.WriteTo(output, _repeated_slingActionExtends_codec);
      slingActionDamages_.WriteTo(output, _repeated_slingActionDamages_codec);
      slingActionActivates_.WriteTo(output, _repeated_slingActionActivates_codec);
      autoActionResults_.WriteTo(output, _repeated_autoActionResults_codec);
      skillResults_.WriteTo(output, _map_skillResults_codec);
      summons_.WriteTo(output, _repeated_summons_codec);
      destroySummons_.WriteTo(output, _repeated_destroySummons_codec);
      summonerActionResults_.WriteTo(output, _repeated_summonerActionResults_codec);
      intervalActions_.WriteTo(output, _repeated_intervalActions_codec);
      situations_.WriteTo(output, _repeated_situations_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Pid != 0L) {
        // The 1 is the one-byte tag for field 1. A negative Pid takes the full ten varint bytes,
        // because int64 is not zigzag-encoded.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Pid);
      }
      if (MonsterSerial != 0) {
        // A negative MonsterSerial is sign-extended to ten bytes by ComputeInt32Size, not five.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MonsterSerial);
      }
      size += positions_.CalculateSize(_repeated_positions_codec);
      size += freezeInfos_.CalculateSize(_repeated_freezeInfos_codec);
      size += moveExtendInfos_.CalculateSize(_repeated_moveExtendInfos_codec);
      size += hitInfos_.CalculateSize(_repeated_hitInfos_codec);
      size += comboActionActivates_.CalculateSize(_repeated_comboActionActivates_codec);
      size += comboActionExtends_.CalculateSize(_repeated_comboActionExtends_codec);
      size += comboActionDamages_.CalculateSize(_repeated_comboActionDamages_codec);
      size += monsterSyncInfos_.CalculateSize(_repeated_monsterSyncInfos_codec);
      size += activeSkillInfos_.CalculateSize(_repeated_activeSkillInfos_codec);
      if (TeamWhiteRageMode != false) {
        // A bool is always one varint byte when written, and the tag for field 12 (96) fits in one
        // byte, so the total is fixed at 2.
        size += 1 + 1;
      }
      if (TeamBlackRageMode != false) {
        size += 1 + 1;
      }
      if (TeamWhiteFaintTurn != 0) {
        // Negative faint-turn values also cost ten bytes here, for the same int32 sign-extension
        // reason.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TeamWhiteFaintTurn);
      }
      if (TeamBlackFaintTurn != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TeamBlackFaintTurn);
      }
      size += activeTrapSkillInfos_.CalculateSize(_repeated_activeTrapSkillInfos_codec);
      if (TeamBlackTrapFailed != false) {
        // The 2 is the two-byte tag for field 17, and the 1 is the bool payload. This must match
        // the two bytes written by WriteRawTag(136, 1) in WriteTo.
        size += 2 + 1;
      }
      if (TeamWhiteTrapFailed != false) {
        // The 2 is the two-byte tag for field 18, and the 1 is the bool payload. This must match
        // WriteRawTag(144, 1).
        size += 2 + 1;
      }
      size += slingActionExtends_.CalculateSize(_repeated_slingActionExtends_codec);
      size += slingActionDamages_.CalculateSize(_repeated_slingActionDamages_codec);
      size += slingActionActivates_.CalculateSize(_repeated_slingActionActivates_codec);
      size += autoActionResults_.CalculateSize(_repeated_autoActionResults_codec);
      size += skillResults_.CalculateSize(_map_skillResults_codec);
      size += summons_.CalculateSize(_repeated_summons_codec);
      size += destroySummons_.CalculateSize(_repeated_destroySummons_codec);
      size += summonerActionResults_.CalculateSize(_repeated_summonerActionResults_codec);
      size += intervalActions_.CalculateSize(_repeated_intervalActions_codec);
      size += situations_.CalculateSize(_repeated_situations_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Scalars are copied only when the other side is non-default, so a merge can never reset a
    /// field back to 0 or false. For example, merging a message whose TeamWhiteRageMode is false
    /// into one where it is true leaves it true. Repeated fields are appended, not replaced. A null
    /// argument is a no-op.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ShotResult other) {
      if (other == null) {
        return;
      }
      if (other.Pid != 0L) {
        Pid = other.Pid;
      }
      if (other.MonsterSerial != 0) {
        MonsterSerial = other.MonsterSerial;
      }
      // Elements are appended after the existing ones, so merging the same message twice doubles
      // every list.
      positions_.Add(other.positions_);
      freezeInfos_.Add(other.freezeInfos_);
      moveExtendInfos_.Add(other.moveExtendInfos_);
      hitInfos_.Add(other.hitInfos_);
      comboActionActivates_.Add(other.comboActionActivates_);
      comboActionExtends_.Add(other.comboActionExtends_);
      comboActionDamages_.Add(other.comboActionDamages_);
      monsterSyncInfos_.Add(other.monsterSyncInfos_);
      activeSkillInfos_.Add(other.activeSkillInfos_);
      if (other.TeamWhiteRageMode != false) {
        TeamWhiteRageMode = other.TeamWhiteRageMode;
      }
      if (other.TeamBlackRageMode != false) {
        TeamBlackRageMode = other.TeamBlackRageMode;
      }
      if (other.TeamWhiteFaintTurn != 0) {
        TeamWhiteFaintTurn = other.TeamWhiteFaintTurn;
      }
      if (other.TeamBlackFaintTurn != 0) {
        TeamBlackFaintTurn = other.TeamBlackFaintTurn;
      }
      activeTrapSkillInfos_.Add(other.activeTrapSkillInfos_);
      if (other.TeamBlackTrapFailed != false) {
        TeamBlackTrapFailed = other.TeamBlackTrapFailed;
      }
      if (other.TeamWhiteTrapFailed != false) {
        TeamWhiteTrapFailed = other.TeamWhiteTrapFailed;
      }
      slingActionExtends_.Add(other.slingActionExtends_);
      slingActionDamages_.Add(other.slingActionDamages_);
      slingActionActivates_.Add(other.slingActionActivates_);
      autoActionResults_.Add(other.autoActionResults_);
      // Map entries from other are added into this map, unlike the lists, which are simply
      // concatenated.
      skillResults_.Add(other.skillResults_);
      summons_.Add(other.summons_);
      destroySummons_.Add(other.destroySummons_);
      summonerActionResults_.Add(other.summonerActionResults_);
      intervalActions_.Add(other.intervalActions_);
      situations_.Add(other.situations_);
      // Unknown fields from both messages are combined, so data from fields this build does not
      // know still travels on when the message is re-serialized.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

  }

}

#endregion Designer generated code
