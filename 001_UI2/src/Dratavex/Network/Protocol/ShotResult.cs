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

    public static partial class Types {
      public sealed partial class SlingActionDamageInfo : pb::IMessage<SlingActionDamageInfo>
      #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          , pb::IBufferMessage
      #endif
      {
        private static readonly pb::MessageParser<SlingActionDamageInfo> _parser = new pb::MessageParser<SlingActionDamageInfo>(() => new SlingActionDamageInfo());
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pb::MessageParser<SlingActionDamageInfo> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::Dratavex.Network.Protocol.ShotResult.Descriptor.NestedTypes[9]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SlingActionDamageInfo() {
          OnConstruction();
        }

        partial void OnConstruction();

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SlingActionDamageInfo(SlingActionDamageInfo other) : this() {
          frameCount_ = other.frameCount_;
          ownerSerial_ = other.ownerSerial_;
          index_ = other.index_;
          targetSerial_ = other.targetSerial_;
          damage_ = other.damage_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SlingActionDamageInfo Clone() {
          return new SlingActionDamageInfo(this);
        }

        /// <summary>Field number for the "frameCount" field.</summary>
        public const int FrameCountFieldNumber = 1;
        private int frameCount_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int FrameCount {
          get { return frameCount_; }
          set {
            frameCount_ = value;
          }
        }

        /// <summary>Field number for the "ownerSerial" field.</summary>
        public const int OwnerSerialFieldNumber = 2;
        private int ownerSerial_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int OwnerSerial {
          get { return ownerSerial_; }
          set {
            ownerSerial_ = value;
          }
        }

        /// <summary>Field number for the "index" field.</summary>
        public const int IndexFieldNumber = 3;
        private int index_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Index {
          get { return index_; }
          set {
            index_ = value;
          }
        }

        /// <summary>Field number for the "targetSerial" field.</summary>
        public const int TargetSerialFieldNumber = 4;
        private int targetSerial_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int TargetSerial {
          get { return targetSerial_; }
          set {
            targetSerial_ = value;
          }
        }

        /// <summary>Field number for the "damage" field.</summary>
        public const int DamageFieldNumber = 5;
        private int damage_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Damage {
          get { return damage_; }
          set {
            damage_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
          return Equals(other as SlingActionDamageInfo);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(SlingActionDamageInfo other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (FrameCount != other.FrameCount) return false;
          if (OwnerSerial != other.OwnerSerial) return false;
          if (Index != other.Index) return false;
          if (TargetSerial != other.TargetSerial) return false;
          if (Damage != other.Damage) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
          int hash = 1;
          if (FrameCount != 0) hash ^= FrameCount.GetHashCode();
          if (OwnerSerial != 0) hash ^= OwnerSerial.GetHashCode();
          if (Index != 0) hash ^= Index.GetHashCode();
          if (TargetSerial != 0) hash ^= TargetSerial.GetHashCode();
          if (Damage != 0) hash ^= Damage.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          output.WriteRawMessage(this);
        #else
          if (FrameCount != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(FrameCount);
          }
          if (OwnerSerial != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(OwnerSerial);
          }
          if (Index != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(Index);
          }
          if (TargetSerial != 0) {
            output.WriteRawTag(32);
            output.WriteInt32(TargetSerial);
          }
          if (Damage != 0) {
            output.WriteRawTag(40);
            output.WriteInt32(Damage);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          if (FrameCount != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(FrameCount);
          }
          if (OwnerSerial != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(OwnerSerial);
          }
          if (Index != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(Index);
          }
          if (TargetSerial != 0) {
            output.WriteRawTag(32);
            output.WriteInt32(TargetSerial);
          }
          if (Damage != 0) {
            output.WriteRawTag(40);
            output.WriteInt32(Damage);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }
        #endif

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
          int size = 0;
          if (FrameCount != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(FrameCount);
          }
          if (OwnerSerial != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(OwnerSerial);
          }
          if (Index != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Index);
          }
          if (TargetSerial != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetSerial);
          }
          if (Damage != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Damage);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(SlingActionDamageInfo other) {
          if (other == null) {
            return;
          }
          if (other.FrameCount != 0) {
            FrameCount = other.FrameCount;
          }
          if (other.OwnerSerial != 0) {
            OwnerSerial = other.OwnerSerial;
          }
          if (other.Index != 0) {
            Index = other.Index;
          }
          if (other.TargetSerial != 0) {
            TargetSerial = other.TargetSerial;
          }
          if (other.Damage != 0) {
            Damage = other.Damage;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          input.ReadRawMessage(this);
        #else
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 8: {
                FrameCount = input.ReadInt32();
                break;
              }
              case 16: {
                OwnerSerial = input.ReadInt32();
                break;
              }
              case 24: {
                Index = input.ReadInt32();
                break;
              }
              case 32: {
                TargetSerial = input.ReadInt32();
                break;
              }
              case 40: {
                Damage = input.ReadInt32();
                break;
              }
            }
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 8: {
                FrameCount = input.ReadInt32();
                break;
              }
              case 16: {
                OwnerSerial = input.ReadInt32();
                break;
              }
              case 24: {
                Index = input.ReadInt32();
                break;
              }
              case 32: {
                TargetSerial = input.ReadInt32();
                break;
              }
              case 40: {
                Damage = input.ReadInt32();
                break;
              }
            }
          }
        }
        #endif

      }

      public sealed partial class NumberActionResultParam : pb::IMessage<NumberActionResultParam>
      #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          , pb::IBufferMessage
      #endif
      {
        private static readonly pb::MessageParser<NumberActionResultParam> _parser = new pb::MessageParser<NumberActionResultParam>(() => new NumberActionResultParam());
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pb::MessageParser<NumberActionResultParam> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::Dratavex.Network.Protocol.ShotResult.Descriptor.NestedTypes[10]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public NumberActionResultParam() {
          OnConstruction();
        }

        partial void OnConstruction();

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public NumberActionResultParam(NumberActionResultParam other) : this() {
          type_ = other.type_;
          frame_ = other.frame_;
          index_ = other.index_;
          param_ = other.param_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public NumberActionResultParam Clone() {
          return new NumberActionResultParam(this);
        }

        /// <summary>Field number for the "Type" field.</summary>
        public const int TypeFieldNumber = 1;
        private int type_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Type {
          get { return type_; }
          set {
            type_ = value;
          }
        }

        /// <summary>Field number for the "Frame" field.</summary>
        public const int FrameFieldNumber = 2;
        private int frame_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Frame {
          get { return frame_; }
          set {
            frame_ = value;
          }
        }

        /// <summary>Field number for the "Index" field.</summary>
        public const int IndexFieldNumber = 3;
        private int index_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Index {
          get { return index_; }
          set {
            index_ = value;
          }
        }

        /// <summary>Field number for the "Param" field.</summary>
        public const int ParamFieldNumber = 4;
        private float param_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public float Param {
          get { return param_; }
          set {
            param_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
          return Equals(other as NumberActionResultParam);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(NumberActionResultParam other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Type != other.Type) return false;
          if (Frame != other.Frame) return false;
          if (Index != other.Index) return false;
          if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Param, other.Param)) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
          int hash = 1;
          if (Type != 0) hash ^= Type.GetHashCode();
          if (Frame != 0) hash ^= Frame.GetHashCode();
          if (Index != 0) hash ^= Index.GetHashCode();
          if (Param != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Param);
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          output.WriteRawMessage(this);
        #else
          if (Type != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(Type);
          }
          if (Frame != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Frame);
          }
          if (Index != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(Index);
          }
          if (Param != 0F) {
            output.WriteRawTag(37);
            output.WriteFloat(Param);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          if (Type != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(Type);
          }
          if (Frame != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Frame);
          }
          if (Index != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(Index);
          }
          if (Param != 0F) {
            output.WriteRawTag(37);
            output.WriteFloat(Param);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }
        #endif

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
          int size = 0;
          if (Type != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
          }
          if (Frame != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Frame);
          }
          if (Index != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Index);
          }
          if (Param != 0F) {
            size += 1 + 4;
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(NumberActionResultParam other) {
          if (other == null) {
            return;
          }
          if (other.Type != 0) {
            Type = other.Type;
          }
          if (other.Frame != 0) {
            Frame = other.Frame;
          }
          if (other.Index != 0) {
            Index = other.Index;
          }
          if (other.Param != 0F) {
            Param = other.Param;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          input.ReadRawMessage(this);
        #else
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 8: {
                Type = input.ReadInt32();
                break;
              }
              case 16: {
                Frame = input.ReadInt32();
                break;
              }
              case 24: {
                Index = input.ReadInt32();
                break;
              }
              case 37: {
                Param = input.ReadFloat();
                break;
              }
            }
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 8: {
                Type = input.ReadInt32();
                break;
              }
              case 16: {
                Frame = input.ReadInt32();
                break;
              }
              case 24: {
                Index = input.ReadInt32();
                break;
              }
              case 37: {
                Param = input.ReadFloat();
                break;
              }
            }
          }
        }
        #endif

      }

      public sealed partial class EntityActionResultParam : pb::IMessage<EntityActionResultParam>
      #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          , pb::IBufferMessage
      #endif
      {
        private static readonly pb::MessageParser<EntityActionResultParam> _parser = new pb::MessageParser<EntityActionResultParam>(() => new EntityActionResultParam());
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pb::MessageParser<EntityActionResultParam> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::Dratavex.Network.Protocol.ShotResult.Descriptor.NestedTypes[11]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public EntityActionResultParam() {
          OnConstruction();
        }

        partial void OnConstruction();

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public EntityActionResultParam(EntityActionResultParam other) : this() {
          type_ = other.type_;
          frame_ = other.frame_;
          index_ = other.index_;
          serial_ = other.serial_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public EntityActionResultParam Clone() {
          return new EntityActionResultParam(this);
        }

        /// <summary>Field number for the "Type" field.</summary>
        public const int TypeFieldNumber = 1;
        private int type_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Type {
          get { return type_; }
          set {
            type_ = value;
          }
        }

        /// <summary>Field number for the "Frame" field.</summary>
        public const int FrameFieldNumber = 2;
        private int frame_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Frame {
          get { return frame_; }
          set {
            frame_ = value;
          }
        }

        /// <summary>Field number for the "Index" field.</summary>
        public const int IndexFieldNumber = 3;
        private int index_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Index {
          get { return index_; }
          set {
            index_ = value;
          }
        }

        /// <summary>Field number for the "Serial" field.</summary>
        public const int SerialFieldNumber = 4;
        private int serial_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Serial {
          get { return serial_; }
          set {
            serial_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
          return Equals(other as EntityActionResultParam);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(EntityActionResultParam other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Type != other.Type) return false;
          if (Frame != other.Frame) return false;
          if (Index != other.Index) return false;
          if (Serial != other.Serial) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
          int hash = 1;
          if (Type != 0) hash ^= Type.GetHashCode();
          if (Frame != 0) hash ^= Frame.GetHashCode();
          if (Index != 0) hash ^= Index.GetHashCode();
          if (Serial != 0) hash ^= Serial.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          output.WriteRawMessage(this);
        #else
          if (Type != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(Type);
          }
          if (Frame != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Frame);
          }
          if (Index != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(Index);
          }
          if (Serial != 0) {
            output.WriteRawTag(32);
            output.WriteInt32(Serial);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          if (Type != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(Type);
          }
          if (Frame != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Frame);
          }
          if (Index != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(Index);
          }
          if (Serial != 0) {
            output.WriteRawTag(32);
            output.WriteInt32(Serial);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }
        #endif

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
          int size = 0;
          if (Type != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
          }
          if (Frame != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Frame);
          }
          if (Index != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Index);
          }
          if (Serial != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Serial);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(EntityActionResultParam other) {
          if (other == null) {
            return;
          }
          if (other.Type != 0) {
            Type = other.Type;
          }
          if (other.Frame != 0) {
            Frame = other.Frame;
          }
          if (other.Index != 0) {
            Index = other.Index;
          }
          if (other.Serial != 0) {
            Serial = other.Serial;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          input.ReadRawMessage(this);
        #else
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 8: {
                Type = input.ReadInt32();
                break;
              }
              case 16: {
                Frame = input.ReadInt32();
                break;
              }
              case 24: {
                Index = input.ReadInt32();
                break;
              }
              case 32: {
                Serial = input.ReadInt32();
                break;
              }
            }
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 8: {
                Type = input.ReadInt32();
                break;
              }
              case 16: {
                Frame = input.ReadInt32();
                break;
              }
              case 24: {
                Index = input.ReadInt32();
                break;
              }
              case 32: {
                Serial = input.ReadInt32();
                break;
              }
            }
          }
        }
        #endif

      }

      public sealed partial class Vector2ActionResultParam : pb::IMessage<Vector2ActionResultParam>
      #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          , pb::IBufferMessage
      #endif
      {
        private static readonly pb::MessageParser<Vector2ActionResultParam> _parser = new pb::MessageParser<Vector2ActionResultParam>(() => new Vector2ActionResultParam());
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pb::MessageParser<Vector2ActionResultParam> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::Dratavex.Network.Protocol.ShotResult.Descriptor.NestedTypes[12]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public Vector2ActionResultParam() {
          OnConstruction();
        }

        partial void OnConstruction();

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public Vector2ActionResultParam(Vector2ActionResultParam other) : this() {
          type_ = other.type_;
          frame_ = other.frame_;
          index_ = other.index_;
          param_ = other.param_ != null ? other.param_.Clone() : null;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public Vector2ActionResultParam Clone() {
          return new Vector2ActionResultParam(this);
        }

        /// <summary>Field number for the "Type" field.</summary>
        public const int TypeFieldNumber = 1;
        private int type_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Type {
          get { return type_; }
          set {
            type_ = value;
          }
        }

        /// <summary>Field number for the "Frame" field.</summary>
        public const int FrameFieldNumber = 2;
        private int frame_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Frame {
          get { return frame_; }
          set {
            frame_ = value;
          }
        }

        /// <summary>Field number for the "Index" field.</summary>
        public const int IndexFieldNumber = 3;
        private int index_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Index {
          get { return index_; }
          set {
            index_ = value;
          }
        }

        /// <summary>Field number for the "Param" field.</summary>
        public const int ParamFieldNumber = 4;
        private global::Dratavex.Network.Protocol.Vector2 param_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Dratavex.Network.Protocol.Vector2 Param {
          get { return param_; }
          set {
            param_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
          return Equals(other as Vector2ActionResultParam);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(Vector2ActionResultParam other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Type != other.Type) return false;
          if (Frame != other.Frame) return false;
          if (Index != other.Index) return false;
          if (!object.Equals(Param, other.Param)) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
          int hash = 1;
          if (Type != 0) hash ^= Type.GetHashCode();
          if (Frame != 0) hash ^= Frame.GetHashCode();
          if (Index != 0) hash ^= Index.GetHashCode();
          if (param_ != null) hash ^= Param.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          output.WriteRawMessage(this);
        #else
          if (Type != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(Type);
          }
          if (Frame != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Frame);
          }
          if (Index != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(Index);
          }
          if (param_ != null) {
            output.WriteRawTag(34);
            output.WriteMessage(Param);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          if (Type != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(Type);
          }
          if (Frame != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Frame);
          }
          if (Index != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(Index);
          }
          if (param_ != null) {
            output.WriteRawTag(34);
            output.WriteMessage(Param);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }
        #endif

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
          int size = 0;
          if (Type != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
          }
          if (Frame != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Frame);
          }
          if (Index != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Index);
          }
          if (param_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Param);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(Vector2ActionResultParam other) {
          if (other == null) {
            return;
          }
          if (other.Type != 0) {
            Type = other.Type;
          }
          if (other.Frame != 0) {
            Frame = other.Frame;
          }
          if (other.Index != 0) {
            Index = other.Index;
          }
          if (other.param_ != null) {
            if (param_ == null) {
              Param = new global::Dratavex.Network.Protocol.Vector2();
            }
            Param.MergeFrom(other.Param);
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          input.ReadRawMessage(this);
        #else
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 8: {
                Type = input.ReadInt32();
                break;
              }
              case 16: {
                Frame = input.ReadInt32();
                break;
              }
              case 24: {
                Index = input.ReadInt32();
                break;
              }
              case 34: {
                if (param_ == null) {
                  Param = new global::Dratavex.Network.Protocol.Vector2();
                }
                input.ReadMessage(Param);
                break;
              }
            }
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 8: {
                Type = input.ReadInt32();
                break;
              }
              case 16: {
                Frame = input.ReadInt32();
                break;
              }
              case 24: {
                Index = input.ReadInt32();
                break;
              }
              case 34: {
                if (param_ == null) {
                  Param = new global::Dratavex.Network.Protocol.Vector2();
                }
                input.ReadMessage(Param);
                break;
              }
            }
          }
        }
        #endif

      }

      public sealed partial class AutoActionResultInfo : pb::IMessage<AutoActionResultInfo>
      #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          , pb::IBufferMessage
      #endif
      {
        private static readonly pb::MessageParser<AutoActionResultInfo> _parser = new pb::MessageParser<AutoActionResultInfo>(() => new AutoActionResultInfo());
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pb::MessageParser<AutoActionResultInfo> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::Dratavex.Network.Protocol.ShotResult.Descriptor.NestedTypes[13]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AutoActionResultInfo() {
          OnConstruction();
        }

        partial void OnConstruction();

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AutoActionResultInfo(AutoActionResultInfo other) : this() {
          numberParams_ = other.numberParams_.Clone();
          entityParams_ = other.entityParams_.Clone();
          vector2Params_ = other.vector2Params_.Clone();
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AutoActionResultInfo Clone() {
          return new AutoActionResultInfo(this);
        }

        /// <summary>Field number for the "NumberParams" field.</summary>
        public const int NumberParamsFieldNumber = 1;
        private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.NumberActionResultParam> _repeated_numberParams_codec
            = pb::FieldCodec.ForMessage(10, global::Dratavex.Network.Protocol.ShotResult.Types.NumberActionResultParam.Parser);
        private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.NumberActionResultParam> numberParams_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.NumberActionResultParam>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.NumberActionResultParam> NumberParams {
          get { return numberParams_; }
        }

        /// <summary>Field number for the "EntityParams" field.</summary>
        public const int EntityParamsFieldNumber = 2;
        private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.EntityActionResultParam> _repeated_entityParams_codec
            = pb::FieldCodec.ForMessage(18, global::Dratavex.Network.Protocol.ShotResult.Types.EntityActionResultParam.Parser);
        private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.EntityActionResultParam> entityParams_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.EntityActionResultParam>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.EntityActionResultParam> EntityParams {
          get { return entityParams_; }
        }

        /// <summary>Field number for the "Vector2Params" field.</summary>
        public const int Vector2ParamsFieldNumber = 3;
        private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.Vector2ActionResultParam> _repeated_vector2Params_codec
            = pb::FieldCodec.ForMessage(26, global::Dratavex.Network.Protocol.ShotResult.Types.Vector2ActionResultParam.Parser);
        private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.Vector2ActionResultParam> vector2Params_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.Vector2ActionResultParam>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<global::Dratavex.Network.Protocol.ShotResult.Types.Vector2ActionResultParam> Vector2Params {
          get { return vector2Params_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
          return Equals(other as AutoActionResultInfo);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(AutoActionResultInfo other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if(!numberParams_.Equals(other.numberParams_)) return false;
          if(!entityParams_.Equals(other.entityParams_)) return false;
          if(!vector2Params_.Equals(other.vector2Params_)) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
          int hash = 1;
          hash ^= numberParams_.GetHashCode();
          hash ^= entityParams_.GetHashCode();
          hash ^= vector2Params_.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          output.WriteRawMessage(this);
        #else
          numberParams_.WriteTo(output, _repeated_numberParams_codec);
          entityParams_.WriteTo(output, _repeated_entityParams_codec);
          vector2Params_.WriteTo(output, _repeated_vector2Params_codec);
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          numberParams_.WriteTo(ref output, _repeated_numberParams_codec);
          entityParams_.WriteTo(ref output, _repeated_entityParams_codec);
          vector2Params_.WriteTo(ref output, _repeated_vector2Params_codec);
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }
        #endif

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
          int size = 0;
          size += numberParams_.CalculateSize(_repeated_numberParams_codec);
          size += entityParams_.CalculateSize(_repeated_entityParams_codec);
          size += vector2Params_.CalculateSize(_repeated_vector2Params_codec);
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(AutoActionResultInfo other) {
          if (other == null) {
            return;
          }
          numberParams_.Add(other.numberParams_);
          entityParams_.Add(other.entityParams_);
          vector2Params_.Add(other.vector2Params_);
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          input.ReadRawMessage(this);
        #else
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 10: {
                numberParams_.AddEntriesFrom(input, _repeated_numberParams_codec);
                break;
              }
              case 18: {
                entityParams_.AddEntriesFrom(input, _repeated_entityParams_codec);
                break;
              }
              case 26: {
                vector2Params_.AddEntriesFrom(input, _repeated_vector2Params_codec);
                break;
              }
            }
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 10: {
                numberParams_.AddEntriesFrom(ref input, _repeated_numberParams_codec);
                break;
              }
              case 18: {
                entityParams_.AddEntriesFrom(ref input, _repeated_entityParams_codec);
                break;
              }
              case 26: {
                vector2Params_.AddEntriesFrom(ref input, _repeated_vector2Params_codec);
                break;
              }
            }
          }
        }
        #endif

      }

      public sealed partial class MonsterSyncInfo : pb::IMessage<MonsterSyncInfo>
      #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          , pb::IBufferMessage
      #endif
      {
        private static readonly pb::MessageParser<MonsterSyncInfo> _parser = new pb::MessageParser<MonsterSyncInfo>(() => new MonsterSyncInfo());
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pb::MessageParser<MonsterSyncInfo> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::Dratavex.Network.Protocol.ShotResult.Descriptor.NestedTypes[14]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public MonsterSyncInfo() {
          OnConstruction();
        }

        partial void OnConstruction();

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public MonsterSyncInfo(MonsterSyncInfo other) : this() {
          serial_ = other.serial_;
          level_ = other.level_;
          hp_ = other.hp_;
          shield_ = other.shield_;
          position_ = other.position_ != null ? other.position_.Clone() : null;
          direction_ = other.direction_ != null ? other.direction_.Clone() : null;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public MonsterSyncInfo Clone() {
          return new MonsterSyncInfo(this);
        }

        /// <summary>Field number for the "serial" field.</summary>
        public const int SerialFieldNumber = 1;
        private int serial_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Serial {
          get { return serial_; }
          set {
            serial_ = value;
          }
        }

        /// <summary>Field number for the "level" field.</summary>
        public const int LevelFieldNumber = 2;
        private int level_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Level {
          get { return level_; }
          set {
            level_ = value;
          }
        }

        /// <summary>Field number for the "hp" field.</summary>
        public const int HpFieldNumber = 3;
        private float hp_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public float Hp {
          get { return hp_; }
          set {
            hp_ = value;
          }
        }

        /// <summary>Field number for the "shield" field.</summary>
        public const int ShieldFieldNumber = 4;
        private float shield_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public float Shield {
          get { return shield_; }
          set {
            shield_ = value;
          }
        }

        /// <summary>Field number for the "position" field.</summary>
        public const int PositionFieldNumber = 5;
        private global::Dratavex.Network.Protocol.Vector2 position_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Dratavex.Network.Protocol.Vector2 Position {
          get { return position_; }
          set {
            position_ = value;
          }
        }

        /// <summary>Field number for the "direction" field.</summary>
        public const int DirectionFieldNumber = 6;
        private global::Dratavex.Network.Protocol.Vector2 direction_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Dratavex.Network.Protocol.Vector2 Direction {
          get { return direction_; }
          set {
            direction_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
          return Equals(other as MonsterSyncInfo);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(MonsterSyncInfo other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Serial != other.Serial) return false;
          if (Level != other.Level) return false;
          if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Hp, other.Hp)) return false;
          if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Shield, other.Shield)) return false;
          if (!object.Equals(Position, other.Position)) return false;
          if (!object.Equals(Direction, other.Direction)) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
          int hash = 1;
          if (Serial != 0) hash ^= Serial.GetHashCode();
          if (Level != 0) hash ^= Level.GetHashCode();
          if (Hp != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Hp);
          if (Shield != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Shield);
          if (position_ != null) hash ^= Position.GetHashCode();
          if (direction_ != null) hash ^= Direction.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          output.WriteRawMessage(this);
        #else
          if (Serial != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(Serial);
          }
          if (Level != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Level);
          }
          if (Hp != 0F) {
            output.WriteRawTag(29);
            output.WriteFloat(Hp);
          }
          if (Shield != 0F) {
            output.WriteRawTag(37);
            output.WriteFloat(Shield);
          }
          if (position_ != null) {
            output.WriteRawTag(42);
            output.WriteMessage(Position);
          }
          if (direction_ != null) {
            output.WriteRawTag(50);
            output.WriteMessage(Direction);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          if (Serial != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(Serial);
          }
          if (Level != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Level);
          }
          if (Hp != 0F) {
            output.WriteRawTag(29);
            output.WriteFloat(Hp);
          }
          if (Shield != 0F) {
            output.WriteRawTag(37);
            output.WriteFloat(Shield);
          }
          if (position_ != null) {
            output.WriteRawTag(42);
            output.WriteMessage(Position);
          }
          if (direction_ != null) {
            output.WriteRawTag(50);
            output.WriteMessage(Direction);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }
        #endif

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
          int size = 0;
          if (Serial != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Serial);
          }
          if (Level != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
          }
          if (Hp != 0F) {
            size += 1 + 4;
          }
          if (Shield != 0F) {
            size += 1 + 4;
          }
          if (position_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Position);
          }
          if (direction_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Direction);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(MonsterSyncInfo other) {
          if (other == null) {
            return;
          }
          if (other.Serial != 0) {
            Serial = other.Serial;
          }
          if (other.Level != 0) {
            Level = other.Level;
          }
          if (other.Hp != 0F) {
            Hp = other.Hp;
          }
          if (other.Shield != 0F) {
            Shield = other.Shield;
          }
          if (other.position_ != null) {
            if (position_ == null) {
              Position = new global::Dratavex.Network.Protocol.Vector2();
            }
            Position.MergeFrom(other.Position);
          }
          if (other.direction_ != null) {
            if (direction_ == null) {
              Direction = new global::Dratavex.Network.Protocol.Vector2();
            }
            Direction.MergeFrom(other.Direction);
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          input.ReadRawMessage(this);
        #else
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 8: {
                Serial = input.ReadInt32();
                break;
              }
              case 16: {
                Level = input.ReadInt32();
                break;
              }
              case 29: {
                Hp = input.ReadFloat();
                break;
              }
              case 37: {
                Shield = input.ReadFloat();
                break;
              }
              case 42: {
                if (position_ == null) {
                  Position = new global::Dratavex.Network.Protocol.Vector2();
                }
                input.ReadMessage(Position);
                break;
              }
              case 50: {
                if (direction_ == null) {
                  Direction = new global::Dratavex.Network.Protocol.Vector2();
                }
                input.ReadMessage(Direction);
                break;
              }
            }
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 8: {
                Serial = input.ReadInt32();
                break;
              }
              case 16: {
                Level = input.ReadInt32();
                break;
              }
              case 29: {
                Hp = input.ReadFloat();
                break;
              }
              case 37: {
                Shield = input.ReadFloat();
                break;
              }
              case 42: {
                if (position_ == null) {
                  Position = new global::Dratavex.Network.Protocol.Vector2();
                }
                input.ReadMessage(Position);
                break;
              }
              case 50: {
                if (direction_ == null) {
                  Direction = new global::Dratavex.Network.Protocol.Vector2();
                }
                input.ReadMessage(Direction);
                break;
              }
            }
          }
        }
        #endif

      }

      public sealed partial class ActiveSkillInfo : pb::IMessage<ActiveSkillInfo>
      #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          , pb::IBufferMessage
      #endif
      {
        private static readonly pb::MessageParser<ActiveSkillInfo> _parser = new pb::MessageParser<ActiveSkillInfo>(() => new ActiveSkillInfo());
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pb::MessageParser<ActiveSkillInfo> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::Dratavex.Network.Protocol.ShotResult.Descriptor.NestedTypes[15]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ActiveSkillInfo() {
          OnConstruction();
        }

        partial void OnConstruction();

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ActiveSkillInfo(ActiveSkillInfo other) : this() {
          serial_ = other.serial_;
          id_ = other.id_;
          level_ = other.level_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ActiveSkillInfo Clone() {
          return new ActiveSkillInfo(this);
        }

        /// <summary>Field number for the "serial" field.</summary>
        public const int SerialFieldNumber = 1;
        private int serial_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Serial {
          get { return serial_; }
          set {
            serial_ = value;
          }
        }

        /// <summary>Field number for the "id" field.</summary>
        public const int IdFieldNumber = 2;
        private int id_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Id {
          get { return id_; }
          set {
            id_ = value;
          }
        }

        /// <summary>Field number for the "level" field.</summary>
        public const int LevelFieldNumber = 3;
        private int level_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Level {
          get { return level_; }
          set {
            level_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
          return Equals(other as ActiveSkillInfo);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(ActiveSkillInfo other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Serial != other.Serial) return false;
          if (Id != other.Id) return false;
          if (Level != other.Level) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
          int hash = 1;
          if (Serial != 0) hash ^= Serial.GetHashCode();
          if (Id != 0) hash ^= Id.GetHashCode();
          if (Level != 0) hash ^= Level.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          output.WriteRawMessage(this);
        #else
          if (Serial != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(Serial);
          }
          if (Id != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Id);
          }
          if (Level != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(Level);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          if (Serial != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(Serial);
          }
          if (Id != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Id);
          }
          if (Level != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(Level);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }
        #endif

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
          int size = 0;
          if (Serial != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Serial);
          }
          if (Id != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
          }
          if (Level != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(ActiveSkillInfo other) {
          if (other == null) {
            return;
          }
          if (other.Serial != 0) {
            Serial = other.Serial;
          }
          if (other.Id != 0) {
            Id = other.Id;
          }
          if (other.Level != 0) {
            Level = other.Level;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          input.ReadRawMessage(this);
        #else
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 8: {
                Serial = input.ReadInt32();
                break;
              }
              case 16: {
                Id = input.ReadInt32();
                break;
              }
              case 24: {
                Level = input.ReadInt32();
                break;
              }
            }
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 8: {
                Serial = input.ReadInt32();
                break;
              }
              case 16: {
                Id = input.ReadInt32();
                break;
              }
              case 24: {
                Level = input.ReadInt32();
                break;
              }
            }
          }
        }
        #endif

      }

      public sealed partial class SummonInfo : pb::IMessage<SummonInfo>
      #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          , pb::IBufferMessage
      #endif
      {
        private static readonly pb::MessageParser<SummonInfo> _parser = new pb::MessageParser<SummonInfo>(() => new SummonInfo());
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pb::MessageParser<SummonInfo> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::Dratavex.Network.Protocol.ShotResult.Descriptor.NestedTypes[16]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SummonInfo() {
          OnConstruction();
        }

        partial void OnConstruction();

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SummonInfo(SummonInfo other) : this() {
          ownerSerial_ = other.ownerSerial_;
          serial_ = other.serial_;
          id_ = other.id_;
          hp_ = other.hp_;
          position_ = other.position_ != null ? other.position_.Clone() : null;
          direction_ = other.direction_ != null ? other.direction_.Clone() : null;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SummonInfo Clone() {
          return new SummonInfo(this);
        }

        /// <summary>Field number for the "ownerSerial" field.</summary>
        public const int OwnerSerialFieldNumber = 1;
        private int ownerSerial_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int OwnerSerial {
          get { return ownerSerial_; }
          set {
            ownerSerial_ = value;
          }
        }

        /// <summary>Field number for the "serial" field.</summary>
        public const int SerialFieldNumber = 2;
        private int serial_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Serial {
          get { return serial_; }
          set {
            serial_ = value;
          }
        }

        /// <summary>Field number for the "id" field.</summary>
        public const int IdFieldNumber = 3;
        private int id_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Id {
          get { return id_; }
          set {
            id_ = value;
          }
        }

        /// <summary>Field number for the "hp" field.</summary>
        public const int HpFieldNumber = 4;
        private int hp_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Hp {
          get { return hp_; }
          set {
            hp_ = value;
          }
        }

        /// <summary>Field number for the "position" field.</summary>
        public const int PositionFieldNumber = 5;
        private global::Dratavex.Network.Protocol.Vector2 position_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Dratavex.Network.Protocol.Vector2 Position {
          get { return position_; }
          set {
            position_ = value;
          }
        }

        /// <summary>Field number for the "direction" field.</summary>
        public const int DirectionFieldNumber = 6;
        private global::Dratavex.Network.Protocol.Vector2 direction_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Dratavex.Network.Protocol.Vector2 Direction {
          get { return direction_; }
          set {
            direction_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
          return Equals(other as SummonInfo);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(SummonInfo other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (OwnerSerial != other.OwnerSerial) return false;
          if (Serial != other.Serial) return false;
          if (Id != other.Id) return false;
          if (Hp != other.Hp) return false;
          if (!object.Equals(Position, other.Position)) return false;
          if (!object.Equals(Direction, other.Direction)) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
          int hash = 1;
          if (OwnerSerial != 0) hash ^= OwnerSerial.GetHashCode();
          if (Serial != 0) hash ^= Serial.GetHashCode();
          if (Id != 0) hash ^= Id.GetHashCode();
          if (Hp != 0) hash ^= Hp.GetHashCode();
          if (position_ != null) hash ^= Position.GetHashCode();
          if (direction_ != null) hash ^= Direction.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          output.WriteRawMessage(this);
        #else
          if (OwnerSerial != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(OwnerSerial);
          }
          if (Serial != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Serial);
          }
          if (Id != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(Id);
          }
          if (Hp != 0) {
            output.WriteRawTag(32);
            output.WriteInt32(Hp);
          }
          if (position_ != null) {
            output.WriteRawTag(42);
            output.WriteMessage(Position);
          }
          if (direction_ != null) {
            output.WriteRawTag(50);
            output.WriteMessage(Direction);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          if (OwnerSerial != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(OwnerSerial);
          }
          if (Serial != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Serial);
          }
          if (Id != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(Id);
          }
          if (Hp != 0) {
            output.WriteRawTag(32);
            output.WriteInt32(Hp);
          }
          if (position_ != null) {
            output.WriteRawTag(42);
            output.WriteMessage(Position);
          }
          if (direction_ != null) {
            output.WriteRawTag(50);
            output.WriteMessage(Direction);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }
        #endif

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
          int size = 0;
          if (OwnerSerial != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(OwnerSerial);
          }
          if (Serial != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Serial);
          }
          if (Id != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
          }
          if (Hp != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Hp);
          }
          if (position_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Position);
          }
          if (direction_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Direction);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(SummonInfo other) {
          if (other == null) {
            return;
          }
          if (other.OwnerSerial != 0) {
            OwnerSerial = other.OwnerSerial;
          }
          if (other.Serial != 0) {
            Serial = other.Serial;
          }
          if (other.Id != 0) {
            Id = other.Id;
          }
          if (other.Hp != 0) {
            Hp = other.Hp;
          }
          if (other.position_ != null) {
            if (position_ == null) {
              Position = new global::Dratavex.Network.Protocol.Vector2();
            }
            Position.MergeFrom(other.Position);
          }
          if (other.direction_ != null) {
            if (direction_ == null) {
              Direction = new global::Dratavex.Network.Protocol.Vector2();
            }
            Direction.MergeFrom(other.Direction);
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          input.ReadRawMessage(this);
        #else
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 8: {
                OwnerSerial = input.ReadInt32();
                break;
              }
              case 16: {
                Serial = input.ReadInt32();
                break;
              }
              case 24: {
                Id = input.ReadInt32();
                break;
              }
              case 32: {
                Hp = input.ReadInt32();
                break;
              }
              case 42: {
                if (position_ == null) {
                  Position = new global::Dratavex.Network.Protocol.Vector2();
                }
                input.ReadMessage(Position);
                break;
              }
              case 50: {
                if (direction_ == null) {
                  Direction = new global::Dratavex.Network.Protocol.Vector2();
                }
                input.ReadMessage(Direction);
                break;
              }
            }
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 8: {
                OwnerSerial = input.ReadInt32();
                break;
              }
              case 16: {
                Serial = input.ReadInt32();
                break;
              }
              case 24: {
                Id = input.ReadInt32();
                break;
              }
              case 32: {
                Hp = input.ReadInt32();
                break;
              }
              case 42: {
                if (position_ == null) {
                  Position = new global::Dratavex.Network.Protocol.Vector2();
                }
                input.ReadMessage(Position);
                break;
              }
              case 50: {
                if (direction_ == null) {
                  Direction = new global::Dratavex.Network.Protocol.Vector2();
                }
                input.ReadMessage(Direction);
                break;
              }
            }
          }
        }
        #endif

      }

      public sealed partial class SummonerActionResultInfo : pb::IMessage<SummonerActionResultInfo>
      #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          , pb::IBufferMessage
      #endif
      {
        private static readonly pb::MessageParser<SummonerActionResultInfo> _parser = new pb::MessageParser<SummonerActionResultInfo>(() => new SummonerActionResultInfo());
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pb::MessageParser<SummonerActionResultInfo> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::Dratavex.Network.Protocol.ShotResult.Descriptor.NestedTypes[17]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SummonerActionResultInfo() {
          OnConstruction();
        }

        partial void OnConstruction();

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SummonerActionResultInfo(SummonerActionResultInfo other) : this() {
          targetSerial_ = other.targetSerial_;
          damage_ = other.damage_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SummonerActionResultInfo Clone() {
          return new SummonerActionResultInfo(this);
        }

        /// <summary>Field number for the "targetSerial" field.</summary>
        public const int TargetSerialFieldNumber = 1;
        private int targetSerial_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int TargetSerial {
          get { return targetSerial_; }
          set {
            targetSerial_ = value;
          }
        }

        /// <summary>Field number for the "damage" field.</summary>
        public const int DamageFieldNumber = 2;
        private int damage_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Damage {
          get { return damage_; }
          set {
            damage_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
          return Equals(other as SummonerActionResultInfo);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(SummonerActionResultInfo other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (TargetSerial != other.TargetSerial) return false;
          if (Damage != other.Damage) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
          int hash = 1;
          if (TargetSerial != 0) hash ^= TargetSerial.GetHashCode();
          if (Damage != 0) hash ^= Damage.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          output.WriteRawMessage(this);
        #else
          if (TargetSerial != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(TargetSerial);
          }
          if (Damage != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Damage);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          if (TargetSerial != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(TargetSerial);
          }
          if (Damage != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Damage);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }
        #endif

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
          int size = 0;
          if (TargetSerial != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetSerial);
          }
          if (Damage != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Damage);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(SummonerActionResultInfo other) {
          if (other == null) {
            return;
          }
          if (other.TargetSerial != 0) {
            TargetSerial = other.TargetSerial;
          }
          if (other.Damage != 0) {
            Damage = other.Damage;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          input.ReadRawMessage(this);
        #else
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 8: {
                TargetSerial = input.ReadInt32();
                break;
              }
              case 16: {
                Damage = input.ReadInt32();
                break;
              }
            }
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 8: {
                TargetSerial = input.ReadInt32();
                break;
              }
              case 16: {
                Damage = input.ReadInt32();
                break;
              }
            }
          }
        }
        #endif

      }

      public sealed partial class SituationInfo : pb::IMessage<SituationInfo>
      #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          , pb::IBufferMessage
      #endif
      {
        private static readonly pb::MessageParser<SituationInfo> _parser = new pb::MessageParser<SituationInfo>(() => new SituationInfo());
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pb::MessageParser<SituationInfo> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::Dratavex.Network.Protocol.ShotResult.Descriptor.NestedTypes[18]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SituationInfo() {
          OnConstruction();
        }

        partial void OnConstruction();

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SituationInfo(SituationInfo other) : this() {
          type_ = other.type_;
          frame_ = other.frame_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SituationInfo Clone() {
          return new SituationInfo(this);
        }

        /// <summary>Field number for the "type" field.</summary>
        public const int TypeFieldNumber = 1;
        private int type_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Type {
          get { return type_; }
          set {
            type_ = value;
          }
        }

        /// <summary>Field number for the "frame" field.</summary>
        public const int FrameFieldNumber = 2;
        private int frame_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Frame {
          get { return frame_; }
          set {
            frame_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
          return Equals(other as SituationInfo);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(SituationInfo other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Type != other.Type) return false;
          if (Frame != other.Frame) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
          int hash = 1;
          if (Type != 0) hash ^= Type.GetHashCode();
          if (Frame != 0) hash ^= Frame.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          output.WriteRawMessage(this);
        #else
          if (Type != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(Type);
          }
          if (Frame != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Frame);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          if (Type != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(Type);
          }
          if (Frame != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Frame);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }
        #endif

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
          int size = 0;
          if (Type != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
          }
          if (Frame != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Frame);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(SituationInfo other) {
          if (other == null) {
            return;
          }
          if (other.Type != 0) {
            Type = other.Type;
          }
          if (other.Frame != 0) {
            Frame = other.Frame;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
          input.ReadRawMessage(this);
        #else
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 8: {
                Type = input.ReadInt32();
                break;
              }
              case 16: {
                Frame = input.ReadInt32();
                break;
              }
            }
          }
        #endif
        }

        #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 8: {
                Type = input.ReadInt32();
                break;
              }
              case 16: {
                Frame = input.ReadInt32();
                break;
              }
            }
          }
        }
        #endif

      }
    }

  }

}

#endregion Designer generated code
