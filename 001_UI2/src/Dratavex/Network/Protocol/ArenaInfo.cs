/*
 * Defines an arena-state message and its nested monster, skill and team messages, which convert to
 * and from the protobuf wire format using the Google.Protobuf runtime. An ArenaInfo holds two
 * TeamContext objects, each with a summoner Monster and lists of Monster and Skill entries, plus
 * shared Vector2 values, so reading, writing, cloning and merging all recurse down that tree.
 * Every message follows the same cycle: MergeFrom(CodedInputStream) fills fields from tags, and
 * CalculateSize and WriteTo emit only fields that differ from their default. Equals and
 * GetHashCode treat defaults the same way, and tags the reader does not know are kept in
 * _unknownFields and written back out.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

#region Messages
/// <summary>
/// Top-level message for one arena: a room id, an owner id, two team contexts, two Vector2 values,
/// and two integers for match type and turn count. Its scalar fields default to zero and its
/// message fields to null. Any value left at its default is absent on the wire.
/// </summary>
public sealed class ArenaInfo : pb::IMessage<ArenaInfo> {
  /// <summary>
  /// One parser instance is shared by all callers. Its factory creates a fresh ArenaInfo, so each
  /// parse starts from all-default fields before MergeFrom fills them.
  /// </summary>
  private static readonly pb::MessageParser<ArenaInfo> _parser = new pb::MessageParser<ArenaInfo>(() => new ArenaInfo());
  /// <summary>
  /// Holds fields read from the wire whose tag is not handled by the switch in
  /// MergeFrom(CodedInputStream). It stays null until the first unknown tag is read.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ArenaInfo() {
  }

  /// <summary>
  /// The copy constructor makes a deep copy. Scalars are copied by value, and each non-null
  /// sub-message is replaced by its own Clone, so editing the copy's teams or vectors never changes
  /// the source.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ArenaInfo(ArenaInfo other) : this() {
    roomId_ = other.roomId_;
    ownerPid_ = other.ownerPid_;
    // A null sub-message stays null in the copy rather than becoming an empty instance, so
    // WriteTo, Equals and GetHashCode still treat it as absent.
    teamBlack_ = other.teamBlack_ != null ? other.teamBlack_.Clone() : null;
    teamWhite_ = other.teamWhite_ != null ? other.teamWhite_.Clone() : null;
    center_ = other.center_ != null ? other.center_.Clone() : null;
    extens_ = other.extens_ != null ? other.extens_.Clone() : null;
    matchType_ = other.matchType_;
    turnCount_ = other.turnCount_;
    // Unknown fields are cloned too, so a copy re-serializes the same unrecognized bytes as the
    // source.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  /// <summary>
  /// Entry point for decoding, used as ArenaInfo.Parser.ParseFrom(bytes) or by a parent message's
  /// field codec.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<ArenaInfo> Parser { get { return _parser; } }

  /// <summary>
  /// The index 0 ties this class to the first message type in the ArenaInfo reflection descriptor.
  /// The nested types below use NestedTypes indices 0, 1 and 2 in declaration order, and those
  /// indices must stay in step with that descriptor.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::Dratavex.Network.Protocol.ArenaInfoReflection.Descriptor.MessageTypes[0]; }
  }

  /// <summary>
  /// Explicit IMessage implementation that forwards to the static descriptor, so reflection-based
  /// code such as JsonFormatter can reach it through the interface.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  /// <summary>
  /// Returns a deep copy through the copy constructor. Sub-messages and unknown fields are
  /// duplicated and never shared with the copy.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ArenaInfo Clone() {
    return new ArenaInfo(this);
  }

  /// <summary>Field number for the "roomId" field.</summary>
  public const int RoomIdFieldNumber = 1;
  /// <summary>
  /// Written as an int32 varint. A negative value takes ten bytes on the wire, and zero is not
  /// written at all.
  /// </summary>
  private int roomId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int RoomId {
    get { return roomId_; }
    set {
      roomId_ = value;
    }
  }

  /// <summary>Field number for the "ownerPid" field.</summary>
  public const int OwnerPidFieldNumber = 2;
  /// <summary>
  /// Unsigned 64-bit field, encoded with WriteUInt64 under tag 16 (field 2, varint).
  /// </summary>
  private ulong ownerPid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ulong OwnerPid {
    get { return ownerPid_; }
    set {
      ownerPid_ = value;
    }
  }

  /// <summary>Field number for the "team_black" field.</summary>
  public const int TeamBlackFieldNumber = 3;
  /// <summary>
  /// A null value means the team is absent. Tag 26 is field 3 with wire type 2 (length-delimited),
  /// because a nested message is written as a length prefix followed by its own bytes.
  /// </summary>
  private global::Dratavex.Network.Protocol.ArenaInfo.Types.TeamContext teamBlack_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Dratavex.Network.Protocol.ArenaInfo.Types.TeamContext TeamBlack {
    get { return teamBlack_; }
    set {
      teamBlack_ = value;
    }
  }

  /// <summary>Field number for the "team_white" field.</summary>
  public const int TeamWhiteFieldNumber = 4;
  private global::Dratavex.Network.Protocol.ArenaInfo.Types.TeamContext teamWhite_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Dratavex.Network.Protocol.ArenaInfo.Types.TeamContext TeamWhite {
    get { return teamWhite_; }
    set {
      teamWhite_ = value;
    }
  }

  /// <summary>Field number for the "center" field.</summary>
  public const int CenterFieldNumber = 5;
  /// <summary>
  /// Reference-typed sub-message, deep-copied by Clone and merged field by field in MergeFrom
  /// instead of being replaced.
  /// </summary>
  private global::Dratavex.Network.Protocol.Vector2 center_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Dratavex.Network.Protocol.Vector2 Center {
    get { return center_; }
    set {
      center_ = value;
    }
  }

  /// <summary>Field number for the "extens" field.</summary>
  public const int ExtensFieldNumber = 6;
  private global::Dratavex.Network.Protocol.Vector2 extens_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Dratavex.Network.Protocol.Vector2 Extens {
    get { return extens_; }
    set {
      extens_ = value;
    }
  }

  /// <summary>Field number for the "matchType" field.</summary>
  public const int MatchTypeFieldNumber = 7;
  private int matchType_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int MatchType {
    get { return matchType_; }
    set {
      matchType_ = value;
    }
  }

  /// <summary>Field number for the "turnCount" field.</summary>
  public const int TurnCountFieldNumber = 8;
  private int turnCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int TurnCount {
    get { return turnCount_; }
    set {
      turnCount_ = value;
    }
  }

  /// <summary>
  /// Routes any object through the typed overload. A non-ArenaInfo becomes null through the as
  /// cast, so the result is false.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as ArenaInfo);
  }

  /// <summary>
  /// Compares field by field after the null and same-reference shortcuts. Sub-messages use their
  /// own value equality, so two separately built ArenaInfo objects with identical contents are
  /// equal.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(ArenaInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (RoomId != other.RoomId) return false;
    if (OwnerPid != other.OwnerPid) return false;
    // object.Equals treats two nulls as equal and null versus non-null as unequal before it calls
    // TeamContext.Equals. A missing team therefore differs from an empty but present one.
    if (!object.Equals(TeamBlack, other.TeamBlack)) return false;
    if (!object.Equals(TeamWhite, other.TeamWhite)) return false;
    if (!object.Equals(Center, other.Center)) return false;
    if (!object.Equals(Extens, other.Extens)) return false;
    if (MatchType != other.MatchType) return false;
    if (TurnCount != other.TurnCount) return false;
    // Unrecognized wire data also takes part in equality: two messages with equal known fields but
    // different unknown bytes are not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// XORs the hashes of non-default fields into a seed of 1. For example, RoomId 3 with everything
  /// else default gives 1 ^ 3 = 2. Default fields add nothing, which matches Equals, where such
  /// fields compare equal.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    if (RoomId != 0) hash ^= RoomId.GetHashCode();
    if (OwnerPid != 0UL) hash ^= OwnerPid.GetHashCode();
    // A null sub-message is skipped, while a present but empty one adds its own hash. This keeps
    // the hash in step with Equals, which tells those two cases apart.
    if (teamBlack_ != null) hash ^= TeamBlack.GetHashCode();
    if (teamWhite_ != null) hash ^= TeamWhite.GetHashCode();
    if (center_ != null) hash ^= Center.GetHashCode();
    if (extens_ != null) hash ^= Extens.GetHashCode();
    if (MatchType != 0) hash ^= MatchType.GetHashCode();
    if (TurnCount != 0) hash ^= TurnCount.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  /// <summary>
  /// Produces JSON text built by the library's diagnostic formatter, meant for logs and debugging.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Writes each non-default field as a tag followed by its value, in field-number order, then
  /// appends any unknown fields. The output can be read back by MergeFrom(CodedInputStream).
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (RoomId != 0) {
      // Tag 8 is (field 1 << 3) | wire type 0 (varint). Each tag below follows the same formula,
      // so changing a field number means changing its tag here, in CalculateSize and in the reader
      // switch.
      output.WriteRawTag(8);
      output.WriteInt32(RoomId);
    }
    if (OwnerPid != 0UL) {
      output.WriteRawTag(16);
      output.WriteUInt64(OwnerPid);
    }
    if (teamBlack_ != null) {
      // WriteMessage writes the sub-message's length, which it gets from that message's
      // CalculateSize, and then its bytes.
      output.WriteRawTag(26);
      output.WriteMessage(TeamBlack);
    }
    if (teamWhite_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(TeamWhite);
    }
    if (center_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(Center);
    }
    if (extens_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(Extens);
    }
    if (MatchType != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(MatchType);
    }
    if (TurnCount != 0) {
      output.WriteRawTag(64);
      output.WriteInt32(TurnCount);
    }
    // Unknown fields go last, so fields kept from a newer sender survive a read-and-write round
    // trip through this code.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// Returns the exact byte count WriteTo will produce, and it must mirror WriteTo field for field.
  /// Each present field costs one tag byte, because all field numbers here are below 16, plus its
  /// encoded value.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (RoomId != 0) {
      // For example, RoomId 300 is a two-byte varint, so it adds 1 + 2 = 3 bytes. RoomId 0 adds
      // nothing because it is not written.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RoomId);
    }
    if (OwnerPid != 0UL) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(OwnerPid);
    }
    if (teamBlack_ != null) {
      // ComputeMessageSize includes both the length prefix and the nested message's own size,
      // which is computed recursively.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(TeamBlack);
    }
    if (teamWhite_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(TeamWhite);
    }
    if (center_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Center);
    }
    if (extens_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Extens);
    }
    if (MatchType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MatchType);
    }
    if (TurnCount != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(TurnCount);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// Merges another message into this one using protobuf merge rules. Non-default scalars in other
  /// overwrite the values here, default scalars leave them unchanged, and sub-messages are merged
  /// recursively. A null argument is ignored.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(ArenaInfo other) {
    if (other == null) {
      return;
    }
    // For example, if this has RoomId 5 and other has RoomId 0, the result keeps 5. If other has
    // 7, the result becomes 7.
    if (other.RoomId != 0) {
      RoomId = other.RoomId;
    }
    if (other.OwnerPid != 0UL) {
      OwnerPid = other.OwnerPid;
    }
    // The local team is created empty if needed and then merged, rather than assigned by
    // reference. This keeps the two objects independent and keeps any fields set only on this
    // side.
    if (other.teamBlack_ != null) {
      if (teamBlack_ == null) {
        TeamBlack = new global::Dratavex.Network.Protocol.ArenaInfo.Types.TeamContext();
      }
      TeamBlack.MergeFrom(other.TeamBlack);
    }
    if (other.teamWhite_ != null) {
      if (teamWhite_ == null) {
        TeamWhite = new global::Dratavex.Network.Protocol.ArenaInfo.Types.TeamContext();
      }
      TeamWhite.MergeFrom(other.TeamWhite);
    }
    if (other.center_ != null) {
      if (center_ == null) {
        Center = new global::Dratavex.Network.Protocol.Vector2();
      }
      Center.MergeFrom(other.Center);
    }
    if (other.extens_ != null) {
      if (extens_ == null) {
        Extens = new global::Dratavex.Network.Protocol.Vector2();
      }
      Extens.MergeFrom(other.Extens);
    }
    if (other.MatchType != 0) {
      MatchType = other.MatchType;
    }
    if (other.TurnCount != 0) {
      TurnCount = other.TurnCount;
    }
    // Unknown fields from both messages are combined instead of one replacing the other.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Reads tags until ReadTag returns 0, which marks the end of the input or of the enclosing
  /// length-delimited block. A field that appears more than once keeps the last scalar value, and a
  /// repeated sub-message is merged into the existing one.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        // Any tag not listed here, including a known field number sent with another wire type, is
        // skipped into _unknownFields instead of failing the parse.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          RoomId = input.ReadInt32();
          break;
        }
        case 16: {
          OwnerPid = input.ReadUInt64();
          break;
        }
        case 26: {
          // The backing field is created only if missing, so a second occurrence of tag 26 merges
          // into the same TeamContext, following protobuf's rule for repeated sub-messages.
          if (teamBlack_ == null) {
            teamBlack_ = new global::Dratavex.Network.Protocol.ArenaInfo.Types.TeamContext();
          }
          input.ReadMessage(teamBlack_);
          break;
        }
        case 34: {
          if (teamWhite_ == null) {
            teamWhite_ = new global::Dratavex.Network.Protocol.ArenaInfo.Types.TeamContext();
          }
          input.ReadMessage(teamWhite_);
          break;
        }
        case 42: {
          if (center_ == null) {
            center_ = new global::Dratavex.Network.Protocol.Vector2();
          }
          input.ReadMessage(center_);
          break;
        }
        case 50: {
          if (extens_ == null) {
            extens_ = new global::Dratavex.Network.Protocol.Vector2();
          }
          input.ReadMessage(extens_);
          break;
        }
        case 56: {
          MatchType = input.ReadInt32();
          break;
        }
        case 64: {
          TurnCount = input.ReadInt32();
          break;
        }
      }
    }
  }

  private void ForceAot() {
    new pbr::ReflectionUtil.ReflectionHelper<ArenaInfo, int>();
    new pbr::ReflectionUtil.ReflectionHelper<ArenaInfo, ulong>();
    new pbr::ReflectionUtil.ReflectionHelper<ArenaInfo, global::Dratavex.Network.Protocol.ArenaInfo.Types.TeamContext>();
    new pbr::ReflectionUtil.ReflectionHelper<ArenaInfo, global::Dratavex.Network.Protocol.ArenaInfo.Types.TeamContext>();
    new pbr::ReflectionUtil.ReflectionHelper<ArenaInfo, global::Dratavex.Network.Protocol.Vector2>();
    new pbr::ReflectionUtil.ReflectionHelper<ArenaInfo, global::Dratavex.Network.Protocol.Vector2>();
    new pbr::ReflectionUtil.ReflectionHelper<ArenaInfo, int>();
    new pbr::ReflectionUtil.ReflectionHelper<ArenaInfo, int>();
  }

  /// <summary>Container for nested types declared in the ArenaInfo message type.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class Types {
    #region Messages
    /// <summary>
    /// One creature's state: ids, a level, a team, direction and position vectors, and two floats
    /// for hp and shield. It appears as a TeamContext's summoner and inside its monster list.
    /// </summary>
    public sealed class Monster : pb::IMessage<Monster> {
      private static readonly pb::MessageParser<Monster> _parser = new pb::MessageParser<Monster>(() => new Monster());
      private pb::UnknownFieldSet _unknownFields;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public Monster() {
      }

      /// <summary>
      /// Deep copy: both vectors are cloned when present, and the enum and numeric fields are
      /// copied by value.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public Monster(Monster other) : this() {
        id_ = other.id_;
        level_ = other.level_;
        monsterUid_ = other.monsterUid_;
        team_ = other.team_;
        direction_ = other.direction_ != null ? other.direction_.Clone() : null;
        position_ = other.position_ != null ? other.position_.Clone() : null;
        hp_ = other.hp_;
        shield_ = other.shield_;
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static pb::MessageParser<Monster> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static pbr::MessageDescriptor Descriptor {
        // Looks up the first type nested under ArenaInfo's descriptor, so this class depends on
        // ArenaInfo's descriptor being available.
        get { return global::Dratavex.Network.Protocol.ArenaInfo.Descriptor.NestedTypes[0]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public Monster Clone() {
        return new Monster(this);
      }

      /// <summary>Field number for the "id" field.</summary>
      public const int IdFieldNumber = 1;
      private int id_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int Id {
        get { return id_; }
        set {
          id_ = value;
        }
      }

      /// <summary>Field number for the "level" field.</summary>
      public const int LevelFieldNumber = 2;
      private int level_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int Level {
        get { return level_; }
        set {
          level_ = value;
        }
      }

      /// <summary>Field number for the "monsterUid" field.</summary>
      public const int MonsterUidFieldNumber = 3;
      private int monsterUid_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int MonsterUid {
        get { return monsterUid_; }
        set {
          monsterUid_ = value;
        }
      }

      /// <summary>Field number for the "team" field.</summary>
      public const int TeamFieldNumber = 4;
      /// <summary>
      /// TeamType.Black acts as the unset value here: it is skipped by WriteTo, CalculateSize,
      /// GetHashCode and MergeFrom. A Monster on the Black team therefore sends no team tag at all.
      /// </summary>
      private global::Dratavex.Network.Protocol.TeamType team_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public global::Dratavex.Network.Protocol.TeamType Team {
        get { return team_; }
        set {
          team_ = value;
        }
      }

      /// <summary>Field number for the "direction" field.</summary>
      public const int DirectionFieldNumber = 5;
      private global::Dratavex.Network.Protocol.Vector2 direction_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public global::Dratavex.Network.Protocol.Vector2 Direction {
        get { return direction_; }
        set {
          direction_ = value;
        }
      }

      /// <summary>Field number for the "position" field.</summary>
      public const int PositionFieldNumber = 6;
      private global::Dratavex.Network.Protocol.Vector2 position_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public global::Dratavex.Network.Protocol.Vector2 Position {
        get { return position_; }
        set {
          position_ = value;
        }
      }

      /// <summary>Field number for the "hp" field.</summary>
      public const int HpFieldNumber = 7;
      /// <summary>
      /// Floats travel as fixed 32-bit values, wire type 5, so each present float always takes four
      /// bytes plus its tag.
      /// </summary>
      private float hp_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float Hp {
        get { return hp_; }
        set {
          hp_ = value;
        }
      }

      /// <summary>Field number for the "shield" field.</summary>
      public const int ShieldFieldNumber = 8;
      private float shield_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public float Shield {
        get { return shield_; }
        set {
          shield_ = value;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override bool Equals(object other) {
        return Equals(other as Monster);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public bool Equals(Monster other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        if (Id != other.Id) return false;
        if (Level != other.Level) return false;
        if (MonsterUid != other.MonsterUid) return false;
        if (Team != other.Team) return false;
        if (!object.Equals(Direction, other.Direction)) return false;
        if (!object.Equals(Position, other.Position)) return false;
        // The float comparer compares bit patterns rather than using ==. Two NaN values with the
        // same bits are therefore equal, which keeps Equals consistent with GetHashCode.
        if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Hp, other.Hp)) return false;
        if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Shield, other.Shield)) return false;
        return Equals(_unknownFields, other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override int GetHashCode() {
        int hash = 1;
        if (Id != 0) hash ^= Id.GetHashCode();
        if (Level != 0) hash ^= Level.GetHashCode();
        if (MonsterUid != 0) hash ^= MonsterUid.GetHashCode();
        // Comparing against TeamType.Black instead of zero gives the same default rule that
        // WriteTo uses, so a Black team does not change the hash.
        if (Team != global::Dratavex.Network.Protocol.TeamType.Black) hash ^= Team.GetHashCode();
        if (direction_ != null) hash ^= Direction.GetHashCode();
        if (position_ != null) hash ^= Position.GetHashCode();
        if (Hp != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Hp);
        if (Shield != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Shield);
        if (_unknownFields != null) {
          hash ^= _unknownFields.GetHashCode();
        }
        return hash;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override string ToString() {
        return pb::JsonFormatter.ToDiagnosticString(this);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void WriteTo(pb::CodedOutputStream output) {
        if (Id != 0) {
          output.WriteRawTag(8);
          output.WriteInt32(Id);
        }
        if (Level != 0) {
          output.WriteRawTag(16);
          output.WriteInt32(Level);
        }
        if (MonsterUid != 0) {
          output.WriteRawTag(24);
          output.WriteInt32(MonsterUid);
        }
        // WriteEnum writes the enum's integer value as a varint under tag 32, which is field 4
        // with wire type 0.
        if (Team != global::Dratavex.Network.Protocol.TeamType.Black) {
          output.WriteRawTag(32);
          output.WriteEnum((int) Team);
        }
        if (direction_ != null) {
          output.WriteRawTag(42);
          output.WriteMessage(Direction);
        }
        if (position_ != null) {
          output.WriteRawTag(50);
          output.WriteMessage(Position);
        }
        // Tag 61 is (7 << 3) | 5, field 7 as fixed32, and tag 69 is (8 << 3) | 5 for the shield
        // below.
        if (Hp != 0F) {
          output.WriteRawTag(61);
          output.WriteFloat(Hp);
        }
        if (Shield != 0F) {
          output.WriteRawTag(69);
          output.WriteFloat(Shield);
        }
        if (_unknownFields != null) {
          _unknownFields.WriteTo(output);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int CalculateSize() {
        int size = 0;
        if (Id != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
        }
        if (Level != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
        }
        if (MonsterUid != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(MonsterUid);
        }
        if (Team != global::Dratavex.Network.Protocol.TeamType.Black) {
          size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Team);
        }
        if (direction_ != null) {
          size += 1 + pb::CodedOutputStream.ComputeMessageSize(Direction);
        }
        if (position_ != null) {
          size += 1 + pb::CodedOutputStream.ComputeMessageSize(Position);
        }
        if (Hp != 0F) {
          // A float has a fixed width: one tag byte plus four value bytes, with no varint
          // computation.
          size += 1 + 4;
        }
        if (Shield != 0F) {
          size += 1 + 4;
        }
        if (_unknownFields != null) {
          size += _unknownFields.CalculateSize();
        }
        return size;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void MergeFrom(Monster other) {
        if (other == null) {
          return;
        }
        if (other.Id != 0) {
          Id = other.Id;
        }
        if (other.Level != 0) {
          Level = other.Level;
        }
        if (other.MonsterUid != 0) {
          MonsterUid = other.MonsterUid;
        }
        // A source team of Black cannot overwrite a non-Black team here, because Black counts as
        // "not set".
        if (other.Team != global::Dratavex.Network.Protocol.TeamType.Black) {
          Team = other.Team;
        }
        if (other.direction_ != null) {
          if (direction_ == null) {
            Direction = new global::Dratavex.Network.Protocol.Vector2();
          }
          Direction.MergeFrom(other.Direction);
        }
        if (other.position_ != null) {
          if (position_ == null) {
            Position = new global::Dratavex.Network.Protocol.Vector2();
          }
          Position.MergeFrom(other.Position);
        }
        if (other.Hp != 0F) {
          Hp = other.Hp;
        }
        if (other.Shield != 0F) {
          Shield = other.Shield;
        }
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
            default:
              _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
              break;
            case 8: {
              Id = input.ReadInt32();
              break;
            }
            case 16: {
              Level = input.ReadInt32();
              break;
            }
            case 24: {
              MonsterUid = input.ReadInt32();
              break;
            }
            case 32: {
              // The int read from the wire is cast straight to TeamType. A number with no named
              // enum member is still stored rather than rejected.
              team_ = (global::Dratavex.Network.Protocol.TeamType) input.ReadEnum();
              break;
            }
            case 42: {
              if (direction_ == null) {
                direction_ = new global::Dratavex.Network.Protocol.Vector2();
              }
              input.ReadMessage(direction_);
              break;
            }
            case 50: {
              if (position_ == null) {
                position_ = new global::Dratavex.Network.Protocol.Vector2();
              }
              input.ReadMessage(position_);
              break;
            }
            // ReadFloat reads four little-endian bytes. It matches WriteFloat above only because
            // both sides use tag 61.
            case 61: {
              Hp = input.ReadFloat();
              break;
            }
            case 69: {
              Shield = input.ReadFloat();
              break;
            }
          }
        }
      }

      private void ForceAot() {
        new pbr::ReflectionUtil.ReflectionHelper<Monster, int>();
        new pbr::ReflectionUtil.ReflectionHelper<Monster, int>();
        new pbr::ReflectionUtil.ReflectionHelper<Monster, int>();
        new pbr::ReflectionUtil.ReflectionHelper<Monster, global::Dratavex.Network.Protocol.TeamType>();
        new pbr::ReflectionUtil.ReflectionHelper<Monster, global::Dratavex.Network.Protocol.Vector2>();
        new pbr::ReflectionUtil.ReflectionHelper<Monster, global::Dratavex.Network.Protocol.Vector2>();
        new pbr::ReflectionUtil.ReflectionHelper<Monster, float>();
        new pbr::ReflectionUtil.ReflectionHelper<Monster, float>();
      }

    }

    /// <summary>
    /// A minimal pair of integers, id and level, listed in a team's skill list. Both are zero by
    /// default and then absent from the wire.
    /// </summary>
    public sealed class Skill : pb::IMessage<Skill> {
      private static readonly pb::MessageParser<Skill> _parser = new pb::MessageParser<Skill>(() => new Skill());
      private pb::UnknownFieldSet _unknownFields;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public Skill() {
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public Skill(Skill other) : this() {
        id_ = other.id_;
        level_ = other.level_;
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static pb::MessageParser<Skill> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static pbr::MessageDescriptor Descriptor {
        // Second nested type under ArenaInfo's descriptor.
        get { return global::Dratavex.Network.Protocol.ArenaInfo.Descriptor.NestedTypes[1]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public Skill Clone() {
        return new Skill(this);
      }

      /// <summary>Field number for the "id" field.</summary>
      public const int IdFieldNumber = 1;
      private int id_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int Id {
        get { return id_; }
        set {
          id_ = value;
        }
      }

      /// <summary>Field number for the "level" field.</summary>
      public const int LevelFieldNumber = 2;
      private int level_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int Level {
        get { return level_; }
        set {
          level_ = value;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override bool Equals(object other) {
        return Equals(other as Skill);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public bool Equals(Skill other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        // Compares both integers and then the unknown fields. A Skill with id 0 and level 0 equals
        // a fresh Skill.
        if (Id != other.Id) return false;
        if (Level != other.Level) return false;
        return Equals(_unknownFields, other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override int GetHashCode() {
        int hash = 1;
        if (Id != 0) hash ^= Id.GetHashCode();
        if (Level != 0) hash ^= Level.GetHashCode();
        if (_unknownFields != null) {
          hash ^= _unknownFields.GetHashCode();
        }
        return hash;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override string ToString() {
        return pb::JsonFormatter.ToDiagnosticString(this);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void WriteTo(pb::CodedOutputStream output) {
        if (Id != 0) {
          output.WriteRawTag(8);
          output.WriteInt32(Id);
        }
        if (Level != 0) {
          output.WriteRawTag(16);
          output.WriteInt32(Level);
        }
        if (_unknownFields != null) {
          _unknownFields.WriteTo(output);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int CalculateSize() {
        int size = 0;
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

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void MergeFrom(Skill other) {
        if (other == null) {
          return;
        }
        if (other.Id != 0) {
          Id = other.Id;
        }
        if (other.Level != 0) {
          Level = other.Level;
        }
        // Id and level overwrite only when non-zero, so merging a zeroed Skill changes nothing
        // except adding its unknown fields.
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
            default:
              _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
              break;
            case 8: {
              Id = input.ReadInt32();
              break;
            }
            case 16: {
              Level = input.ReadInt32();
              break;
            }
          }
        }
      }

      private void ForceAot() {
        new pbr::ReflectionUtil.ReflectionHelper<Skill, int>();
        new pbr::ReflectionUtil.ReflectionHelper<Skill, int>();
      }

    }

    /// <summary>
    /// One side of the arena: team enum, player name, player level, an optional summoner, the
    /// monster and skill lists, two integers for points and faint turn, and a country string.
    /// ArenaInfo holds two of these, one for black and one for white.
    /// </summary>
    public sealed class TeamContext : pb::IMessage<TeamContext> {
      private static readonly pb::MessageParser<TeamContext> _parser = new pb::MessageParser<TeamContext>(() => new TeamContext());
      private pb::UnknownFieldSet _unknownFields;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public TeamContext() {
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public TeamContext(TeamContext other) : this() {
        team_ = other.team_;
        nickName_ = other.nickName_;
        playerLevel_ = other.playerLevel_;
        summoner_ = other.summoner_ != null ? other.summoner_.Clone() : null;
        // The lists are always non-null, because they are readonly and built at construction, so
        // they are cloned without a null check. RepeatedField.Clone deep-copies message elements.
        monsters_ = other.monsters_.Clone();
        skills_ = other.skills_.Clone();
        arenaPoint_ = other.arenaPoint_;
        faintTurn_ = other.faintTurn_;
        country_ = other.country_;
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static pb::MessageParser<TeamContext> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static pbr::MessageDescriptor Descriptor {
        get { return global::Dratavex.Network.Protocol.ArenaInfo.Descriptor.NestedTypes[2]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public TeamContext Clone() {
        return new TeamContext(this);
      }

      /// <summary>Field number for the "team" field.</summary>
      public const int TeamFieldNumber = 1;
      private global::Dratavex.Network.Protocol.TeamType team_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public global::Dratavex.Network.Protocol.TeamType Team {
        get { return team_; }
        set {
          team_ = value;
        }
      }

      /// <summary>Field number for the "nickName" field.</summary>
      public const int NickNameFieldNumber = 2;
      /// <summary>
      /// Strings start as "" rather than null. The setter rejects null, so length checks elsewhere
      /// never dereference null.
      /// </summary>
      private string nickName_ = "";
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public string NickName {
        get { return nickName_; }
        set {
          // CheckNotNull throws ArgumentNullException when given null. To clear the name, assign
          // "", which is then treated as absent on the wire.
          nickName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      /// <summary>Field number for the "playerLevel" field.</summary>
      public const int PlayerLevelFieldNumber = 3;
      private int playerLevel_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int PlayerLevel {
        get { return playerLevel_; }
        set {
          playerLevel_ = value;
        }
      }

      /// <summary>Field number for the "summoner" field.</summary>
      public const int SummonerFieldNumber = 4;
      /// <summary>
      /// The summoner is a Monster sub-message. Null means no summoner, and that is different from
      /// an empty Monster in Equals and GetHashCode.
      /// </summary>
      private global::Dratavex.Network.Protocol.ArenaInfo.Types.Monster summoner_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public global::Dratavex.Network.Protocol.ArenaInfo.Types.Monster Summoner {
        get { return summoner_; }
        set {
          summoner_ = value;
        }
      }

      /// <summary>Field number for the "monsters" field.</summary>
      public const int MonstersFieldNumber = 5;
      /// <summary>
      /// The codec carries tag 42, field 5 length-delimited, and uses Monster.Parser for each
      /// element. The list writes one tagged entry per Monster, and this tag must match case 42 in
      /// the reader.
      /// </summary>
      private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ArenaInfo.Types.Monster> _repeated_monsters_codec
          = pb::FieldCodec.ForMessage(42, global::Dratavex.Network.Protocol.ArenaInfo.Types.Monster.Parser);
      /// <summary>
      /// The list has no setter. Callers change its contents through the Monsters property, which
      /// keeps one list instance for the message's lifetime.
      /// </summary>
      private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ArenaInfo.Types.Monster> monsters_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ArenaInfo.Types.Monster>();
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public pbc::RepeatedField<global::Dratavex.Network.Protocol.ArenaInfo.Types.Monster> Monsters {
        get { return monsters_; }
      }

      /// <summary>Field number for the "skills" field.</summary>
      public const int SkillsFieldNumber = 6;
      private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ArenaInfo.Types.Skill> _repeated_skills_codec
          = pb::FieldCodec.ForMessage(50, global::Dratavex.Network.Protocol.ArenaInfo.Types.Skill.Parser);
      private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ArenaInfo.Types.Skill> skills_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ArenaInfo.Types.Skill>();
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public pbc::RepeatedField<global::Dratavex.Network.Protocol.ArenaInfo.Types.Skill> Skills {
        get { return skills_; }
      }

      /// <summary>Field number for the "arenaPoint" field.</summary>
      public const int ArenaPointFieldNumber = 7;
      private int arenaPoint_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int ArenaPoint {
        get { return arenaPoint_; }
        set {
          arenaPoint_ = value;
        }
      }

      /// <summary>Field number for the "faintTurn" field.</summary>
      public const int FaintTurnFieldNumber = 8;
      private int faintTurn_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int FaintTurn {
        get { return faintTurn_; }
        set {
          faintTurn_ = value;
        }
      }

      /// <summary>Field number for the "country" field.</summary>
      public const int CountryFieldNumber = 9;
      /// <summary>
      /// Like NickName, this string defaults to "" and is written under tag 74, field 9
      /// length-delimited, only when non-empty.
      /// </summary>
      private string country_ = "";
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public string Country {
        get { return country_; }
        set {
          country_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override bool Equals(object other) {
        return Equals(other as TeamContext);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public bool Equals(TeamContext other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        if (Team != other.Team) return false;
        // String != compares by ordinal value, so names that differ only in case are unequal.
        if (NickName != other.NickName) return false;
        if (PlayerLevel != other.PlayerLevel) return false;
        if (!object.Equals(Summoner, other.Summoner)) return false;
        // RepeatedField.Equals compares element by element in order. The same monsters in a
        // different order make the teams unequal.
        if(!monsters_.Equals(other.monsters_)) return false;
        if(!skills_.Equals(other.skills_)) return false;
        if (ArenaPoint != other.ArenaPoint) return false;
        if (FaintTurn != other.FaintTurn) return false;
        if (Country != other.Country) return false;
        return Equals(_unknownFields, other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override int GetHashCode() {
        int hash = 1;
        if (Team != global::Dratavex.Network.Protocol.TeamType.Black) hash ^= Team.GetHashCode();
        if (NickName.Length != 0) hash ^= NickName.GetHashCode();
        if (PlayerLevel != 0) hash ^= PlayerLevel.GetHashCode();
        if (summoner_ != null) hash ^= Summoner.GetHashCode();
        // Lists are hashed even when empty, because they are never null. An empty list's hash is
        // the same for every instance, so empty teams still hash alike.
        hash ^= monsters_.GetHashCode();
        hash ^= skills_.GetHashCode();
        if (ArenaPoint != 0) hash ^= ArenaPoint.GetHashCode();
        if (FaintTurn != 0) hash ^= FaintTurn.GetHashCode();
        if (Country.Length != 0) hash ^= Country.GetHashCode();
        if (_unknownFields != null) {
          hash ^= _unknownFields.GetHashCode();
        }
        return hash;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override string ToString() {
        return pb::JsonFormatter.ToDiagnosticString(this);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void WriteTo(pb::CodedOutputStream output) {
        if (Team != global::Dratavex.Network.Protocol.TeamType.Black) {
          output.WriteRawTag(8);
          output.WriteEnum((int) Team);
        }
        if (NickName.Length != 0) {
          output.WriteRawTag(18);
          output.WriteString(NickName);
        }
        if (PlayerLevel != 0) {
          output.WriteRawTag(24);
          output.WriteInt32(PlayerLevel);
        }
        if (summoner_ != null) {
          output.WriteRawTag(34);
          output.WriteMessage(Summoner);
        }
        // Each element is written with the codec's tag. An empty list writes nothing, so an empty
        // list and a missing list look the same on the wire.
        monsters_.WriteTo(output, _repeated_monsters_codec);
        skills_.WriteTo(output, _repeated_skills_codec);
        if (ArenaPoint != 0) {
          output.WriteRawTag(56);
          output.WriteInt32(ArenaPoint);
        }
        if (FaintTurn != 0) {
          output.WriteRawTag(64);
          output.WriteInt32(FaintTurn);
        }
        if (Country.Length != 0) {
          output.WriteRawTag(74);
          output.WriteString(Country);
        }
        if (_unknownFields != null) {
          _unknownFields.WriteTo(output);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int CalculateSize() {
        int size = 0;
        if (Team != global::Dratavex.Network.Protocol.TeamType.Black) {
          size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Team);
        }
        if (NickName.Length != 0) {
          size += 1 + pb::CodedOutputStream.ComputeStringSize(NickName);
        }
        if (PlayerLevel != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(PlayerLevel);
        }
        if (summoner_ != null) {
          size += 1 + pb::CodedOutputStream.ComputeMessageSize(Summoner);
        }
        // Adds tag and length-prefix bytes for every element, which matches what the WriteTo call
        // above emits.
        size += monsters_.CalculateSize(_repeated_monsters_codec);
        size += skills_.CalculateSize(_repeated_skills_codec);
        if (ArenaPoint != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(ArenaPoint);
        }
        if (FaintTurn != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(FaintTurn);
        }
        if (Country.Length != 0) {
          size += 1 + pb::CodedOutputStream.ComputeStringSize(Country);
        }
        if (_unknownFields != null) {
          size += _unknownFields.CalculateSize();
        }
        return size;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void MergeFrom(TeamContext other) {
        if (other == null) {
          return;
        }
        if (other.Team != global::Dratavex.Network.Protocol.TeamType.Black) {
          Team = other.Team;
        }
        if (other.NickName.Length != 0) {
          NickName = other.NickName;
        }
        if (other.PlayerLevel != 0) {
          PlayerLevel = other.PlayerLevel;
        }
        if (other.summoner_ != null) {
          if (summoner_ == null) {
            Summoner = new global::Dratavex.Network.Protocol.ArenaInfo.Types.Monster();
          }
          Summoner.MergeFrom(other.Summoner);
        }
        // Repeated fields are appended, not replaced. Merging a team with two monsters into one
        // with three gives five, in that order.
        monsters_.Add(other.monsters_);
        skills_.Add(other.skills_);
        if (other.ArenaPoint != 0) {
          ArenaPoint = other.ArenaPoint;
        }
        if (other.FaintTurn != 0) {
          FaintTurn = other.FaintTurn;
        }
        if (other.Country.Length != 0) {
          Country = other.Country;
        }
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
            default:
              _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
              break;
            case 8: {
              // Assigns the backing field directly. Black read from the wire is stored as well,
              // even though WriteTo never sends it.
              team_ = (global::Dratavex.Network.Protocol.TeamType) input.ReadEnum();
              break;
            }
            case 18: {
              // Reads a length-prefixed UTF-8 string and passes it through the NickName setter.
              // ReadString does not return null, so the null check there is not triggered by
              // parsing.
              NickName = input.ReadString();
              break;
            }
            case 24: {
              PlayerLevel = input.ReadInt32();
              break;
            }
            case 34: {
              if (summoner_ == null) {
                summoner_ = new global::Dratavex.Network.Protocol.ArenaInfo.Types.Monster();
              }
              input.ReadMessage(summoner_);
              break;
            }
            case 42: {
              // Each occurrence of tag 42 parses one Monster and adds it to the end of the list.
              // Entries spread across the input accumulate in arrival order.
              monsters_.AddEntriesFrom(input, _repeated_monsters_codec);
              break;
            }
            case 50: {
              skills_.AddEntriesFrom(input, _repeated_skills_codec);
              break;
            }
            case 56: {
              ArenaPoint = input.ReadInt32();
              break;
            }
            case 64: {
              FaintTurn = input.ReadInt32();
              break;
            }
            case 74: {
              Country = input.ReadString();
              break;
            }
          }
        }
      }

      private void ForceAot() {
        new pbr::ReflectionUtil.ReflectionHelper<TeamContext, global::Dratavex.Network.Protocol.TeamType>();
        new pbr::ReflectionUtil.ReflectionHelper<TeamContext, string>();
        new pbr::ReflectionUtil.ReflectionHelper<TeamContext, int>();
        new pbr::ReflectionUtil.ReflectionHelper<TeamContext, global::Dratavex.Network.Protocol.ArenaInfo.Types.Monster>();
        new pbr::ReflectionUtil.ReflectionHelper<TeamContext, pbc::RepeatedField<global::Dratavex.Network.Protocol.ArenaInfo.Types.Monster>>();
        new pbr::ReflectionUtil.ReflectionHelper<TeamContext, pbc::RepeatedField<global::Dratavex.Network.Protocol.ArenaInfo.Types.Skill>>();
        new pbr::ReflectionUtil.ReflectionHelper<TeamContext, int>();
        new pbr::ReflectionUtil.ReflectionHelper<TeamContext, int>();
        new pbr::ReflectionUtil.ReflectionHelper<TeamContext, string>();
      }

    }

  }
  #endregion

}

#endregion

}
