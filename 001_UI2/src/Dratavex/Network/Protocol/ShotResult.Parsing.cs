/*
 * Decodes a ShotResult from the protobuf binary wire format, and defines two of its nested
 * messages, PositionInfo and MoveFreezeInfo, with copying, equality, hashing, sizing, writing and
 * merging. ShotResult.MergeFrom reads tags until the input runs out. It stores scalars directly in
 * properties and passes each repeated or map field to one of the static codecs declared below, so
 * every codec's tag must match the case label that feeds it. The nested messages leave out default
 * values when writing and sizing, and their CalculateSize must count exactly the bytes WriteTo
 * emits. Tags the code does not recognise go into an unknown-field set instead of being dropped.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace Dratavex.Network.Protocol {
  #region Messages

  public sealed partial class ShotResult : pb::IMessage<ShotResult> {
    /// <summary>
    /// Merges wire data into this instance without resetting it: scalar fields keep the last value
    /// read, while repeated and map fields append to what is already held. Each tag is the field
    /// number shifted left three bits, plus the wire type, so 8 is field 1 as a varint and 26 is
    /// field 3 as a length-delimited block.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag yields 0 once the input, or the enclosing length limit, is used up, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Any tag without a case is kept in _unknownFields rather than discarded. This includes
          // a known field sent with another wire type, such as tag 10 (field 1, length-delimited).
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // Pid is field 1 (1 << 3 | 0 = 8), read as int64; a second occurrence overwrites the
            // first.
            Pid = input.ReadInt64();
            break;
          }
          case 16: {
            // Field 2 as a varint (2 << 3 | 0 = 16).
            MonsterSerial = input.ReadInt32();
            break;
          }
          case 26: {
            // Tag 26 is field 3, length-delimited; each occurrence parses one PositionInfo through
            // its codec and appends it to the list.
            positions_.AddEntriesFrom(input, _repeated_positions_codec);
            break;
          }
          case 34: {
            freezeInfos_.AddEntriesFrom(input, _repeated_freezeInfos_codec);
            break;
          }
          case 42: {
            moveExtendInfos_.AddEntriesFrom(input, _repeated_moveExtendInfos_codec);
            break;
          }
          case 50: {
            hitInfos_.AddEntriesFrom(input, _repeated_hitInfos_codec);
            break;
          }
          case 58: {
            comboActionActivates_.AddEntriesFrom(input, _repeated_comboActionActivates_codec);
            break;
          }
          case 66: {
            comboActionExtends_.AddEntriesFrom(input, _repeated_comboActionExtends_codec);
            break;
          }
          case 74: {
            comboActionDamages_.AddEntriesFrom(input, _repeated_comboActionDamages_codec);
            break;
          }
          case 82: {
            monsterSyncInfos_.AddEntriesFrom(input, _repeated_monsterSyncInfos_codec);
            break;
          }
          case 90: {
            // Field 11 (11 << 3 | 2 = 90) holds ActiveSkillInfo elements, the same element type
            // that field 16 uses further down.
            activeSkillInfos_.AddEntriesFrom(input, _repeated_activeSkillInfos_codec);
            break;
          }
          case 96: {
            // Bools arrive as varints; tags 96 and 104 are fields 12 and 13.
            TeamWhiteRageMode = input.ReadBool();
            break;
          }
          case 104: {
            TeamBlackRageMode = input.ReadBool();
            break;
          }
          case 112: {
            // Fields 14 and 15 (tags 112 and 120) are plain int32 varints, and a later occurrence
            // replaces an earlier one.
            TeamWhiteFaintTurn = input.ReadInt32();
            break;
          }
          case 120: {
            TeamBlackFaintTurn = input.ReadInt32();
            break;
          }
          case 130: {
            // From field 16 on, a tag no longer fits in one byte: 16 << 3 | 2 = 130, which is
            // above 127, so it is encoded as a two-byte varint, and ReadTag returns the decoded
            // value 130.
            activeTrapSkillInfos_.AddEntriesFrom(input, _repeated_activeTrapSkillInfos_codec);
            break;
          }
          case 136: {
            // Fields 17 and 18 put black before white, the reverse of fields 12 to 15; only the
            // field numbers decide where a value lands.
            TeamBlackTrapFailed = input.ReadBool();
            break;
          }
          case 144: {
            TeamWhiteTrapFailed = input.ReadBool();
            break;
          }
          case 154: {
            // Fields 19 to 21 (tags 154, 162 and 170) each append one sling-action message per
            // occurrence.
            slingActionExtends_.AddEntriesFrom(input, _repeated_slingActionExtends_codec);
            break;
          }
          case 162: {
            slingActionDamages_.AddEntriesFrom(input, _repeated_slingActionDamages_codec);
            break;
          }
          case 170: {
            slingActionActivates_.AddEntriesFrom(input, _repeated_slingActionActivates_codec);
            break;
          }
          case 178: {
            // Field 22 (22 << 3 | 2 = 178).
            autoActionResults_.AddEntriesFrom(input, _repeated_autoActionResults_codec);
            break;
          }
          case 186: {
            // Tag 186 is field 23, a map from int64 keys to SkillResultInfoList values. Each
            // occurrence carries one key/value entry, and a key that appears again replaces the
            // earlier value.
            skillResults_.AddEntriesFrom(input, _map_skillResults_codec);
            break;
          }
          case 194: {
            // Field 24 (tag 194) appends one SummonInfo per occurrence.
            summons_.AddEntriesFrom(input, _repeated_summons_codec);
            break;
          }
          // Field 25 is a repeated int32, so it can arrive packed or unpacked. Packed uses tag 202
          // (wire type 2): one length-prefixed run of varints, for example 3 and 5 sent as tag
          // 202, length 2, bytes 3 and 5. Unpacked uses tag 200 (wire type 0), with one value per
          // tag. Both labels share one codec, which reads whichever form the tag announces.
          case 202:
          case 200: {
            destroySummons_.AddEntriesFrom(input, _repeated_destroySummons_codec);
            break;
          }
          case 210: {
            // Field 26 (tag 210).
            summonerActionResults_.AddEntriesFrom(input, _repeated_summonerActionResults_codec);
            break;
          }
          // Field 27 works like field 25: tag 218 is the packed form and tag 216 the unpacked
          // form, and both append to the same list.
          case 218:
          case 216: {
            intervalActions_.AddEntriesFrom(input, _repeated_intervalActions_codec);
            break;
          }
          case 226: {
            // Field 28 (tag 226) is the highest field number this switch handles.
            situations_.AddEntriesFrom(input, _repeated_situations_codec);
            break;
          }
        }
      }
    }
    /// <summary>
    /// Constructs a ReflectionHelper for each pairing of ShotResult with a field's value type, in
    /// field-number order, so that these closed generic types appear in compiled code where
    /// ahead-of-time compilation needs them. A line repeats when two fields share a value type, as
    /// the bool, int and ActiveSkillInfo entries do.
    /// </summary>
    private void ForceAot() {
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, long>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, int>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.RepeatedField<ShotResult.Types.PositionInfo>>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.RepeatedField<ShotResult.Types.MoveFreezeInfo>>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.RepeatedField<ShotResult.Types.MoveExtendInfo>>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.RepeatedField<ShotResult.Types.NormalHitDamageInfo>>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.RepeatedField<ShotResult.Types.ComboActionActivateInfo>>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.RepeatedField<ShotResult.Types.ComboActionExtendInfo>>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.RepeatedField<ShotResult.Types.ComboActionDamageInfo>>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.RepeatedField<ShotResult.Types.MonsterSyncInfo>>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.RepeatedField<ShotResult.Types.ActiveSkillInfo>>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, bool>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, bool>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, int>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, int>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.RepeatedField<ShotResult.Types.ActiveSkillInfo>>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, bool>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, bool>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.RepeatedField<ShotResult.Types.SlingActionExtendInfo>>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.RepeatedField<ShotResult.Types.SlingActionDamageInfo>>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.RepeatedField<ShotResult.Types.SlingActionActivateInfo>>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.RepeatedField<ShotResult.Types.AutoActionResultInfo>>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.MapField<long, SkillResultInfoList>>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.RepeatedField<ShotResult.Types.SummonInfo>>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.RepeatedField<int>>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.RepeatedField<ShotResult.Types.SummonerActionResultInfo>>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.RepeatedField<int>>();
      new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult, pb::Collections.RepeatedField<ShotResult.Types.SituationInfo>>();
    }

    /// <summary>
    /// Shared parser whose factory builds a fresh, empty ShotResult for every parse, so separately
    /// parsed instances share no field state.
    /// </summary>
    private static readonly pb::MessageParser<ShotResult> _parser = new pb::MessageParser<ShotResult>(() => new ShotResult());

    /// <summary>
    /// ForMessage pairs the field's tag with the element type's parser, which builds each list
    /// element. Tag 26 must stay equal to the case label in MergeFrom that calls this codec.
    /// </summary>
    private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.PositionInfo> _repeated_positions_codec
        = pb::FieldCodec.ForMessage(26, global::Dratavex.Network.Protocol.ShotResult.Types.PositionInfo.Parser);

    private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.MoveFreezeInfo> _repeated_freezeInfos_codec
        = pb::FieldCodec.ForMessage(34, global::Dratavex.Network.Protocol.ShotResult.Types.MoveFreezeInfo.Parser);

    private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.MoveExtendInfo> _repeated_moveExtendInfos_codec
        = pb::FieldCodec.ForMessage(42, global::Dratavex.Network.Protocol.ShotResult.Types.MoveExtendInfo.Parser);

    private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.NormalHitDamageInfo> _repeated_hitInfos_codec
        = pb::FieldCodec.ForMessage(50, global::Dratavex.Network.Protocol.ShotResult.Types.NormalHitDamageInfo.Parser);

    private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionActivateInfo> _repeated_comboActionActivates_codec
        = pb::FieldCodec.ForMessage(58, global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionActivateInfo.Parser);

    private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionExtendInfo> _repeated_comboActionExtends_codec
        = pb::FieldCodec.ForMessage(66, global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionExtendInfo.Parser);

    private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionDamageInfo> _repeated_comboActionDamages_codec
        = pb::FieldCodec.ForMessage(74, global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionDamageInfo.Parser);

    private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.MonsterSyncInfo> _repeated_monsterSyncInfos_codec
        = pb::FieldCodec.ForMessage(82, global::Dratavex.Network.Protocol.ShotResult.Types.MonsterSyncInfo.Parser);

    private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.ActiveSkillInfo> _repeated_activeSkillInfos_codec
        = pb::FieldCodec.ForMessage(90, global::Dratavex.Network.Protocol.ShotResult.Types.ActiveSkillInfo.Parser);

    /// <summary>
    /// Same element type and parser as the field 11 codec above; only the tag, 130 (field 16),
    /// tells the two apart.
    /// </summary>
    private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.ActiveSkillInfo> _repeated_activeTrapSkillInfos_codec
        = pb::FieldCodec.ForMessage(130, global::Dratavex.Network.Protocol.ShotResult.Types.ActiveSkillInfo.Parser);

    private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionExtendInfo> _repeated_slingActionExtends_codec
        = pb::FieldCodec.ForMessage(154, global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionExtendInfo.Parser);

    private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionDamageInfo> _repeated_slingActionDamages_codec
        = pb::FieldCodec.ForMessage(162, global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionDamageInfo.Parser);

    private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionActivateInfo> _repeated_slingActionActivates_codec
        = pb::FieldCodec.ForMessage(170, global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionActivateInfo.Parser);

    private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.AutoActionResultInfo> _repeated_autoActionResults_codec
        = pb::FieldCodec.ForMessage(178, global::Dratavex.Network.Protocol.ShotResult.Types.AutoActionResultInfo.Parser);

    /// <summary>
    /// Map entries are encoded as small messages: the key is field 1 (tag 8, int64), the value is
    /// field 2 (tag 18, message), and the whole entry is wrapped under tag 186.
    /// </summary>
    private static readonly pbc::MapField<long, global::Dratavex.Network.Protocol.SkillResultInfoList>.Codec _map_skillResults_codec
        = new pbc::MapField<long, global::Dratavex.Network.Protocol.SkillResultInfoList>.Codec(pb::FieldCodec.ForInt64(8), pb::FieldCodec.ForMessage(18, global::Dratavex.Network.Protocol.SkillResultInfoList.Parser), 186);

    private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.SummonInfo> _repeated_summons_codec
        = pb::FieldCodec.ForMessage(194, global::Dratavex.Network.Protocol.ShotResult.Types.SummonInfo.Parser);

    /// <summary>
    /// Built with the packed tag 202, so writing through this codec produces the packed form.
    /// Reading still accepts tag 200 because MergeFrom sends both labels here.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_destroySummons_codec
        = pb::FieldCodec.ForInt32(202);

    private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.SummonerActionResultInfo> _repeated_summonerActionResults_codec
        = pb::FieldCodec.ForMessage(210, global::Dratavex.Network.Protocol.ShotResult.Types.SummonerActionResultInfo.Parser);

    /// <summary>
    /// Also built with the packed tag 218; MergeFrom sends both 216 and 218 here.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_intervalActions_codec
        = pb::FieldCodec.ForInt32(218);

    /// <summary>
    /// Field 28 (28 &lt;&lt; 3 | 2 = 226).
    /// </summary>
    private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ShotResult.Types.SituationInfo> _repeated_situations_codec
        = pb::FieldCodec.ForMessage(226, global::Dratavex.Network.Protocol.ShotResult.Types.SituationInfo.Parser);

    /// <summary>Container for nested types declared in the ShotResult message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static partial class Types {
      /// <summary>
      /// A five-field message, elements of ShotResult's field 3 list: two int32 values, two Vector2
      /// sub-messages and a float, numbered 1 to 5 in that order.
      /// </summary>
      public sealed class PositionInfo : pb::IMessage<PositionInfo> {
        /// <summary>
        /// Holds data read under tags this class does not handle. It stays null until such a tag is
        /// seen, and WriteTo writes it after the known fields.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public PositionInfo() {
        }

        /// <summary>
        /// Deep copy: scalars are copied by value, each Vector2 is cloned (or left null), and the
        /// unknown-field set is cloned. Editing the copy's vectors therefore never changes the
        /// source's.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public PositionInfo(PositionInfo other) : this() {
          frameCount_ = other.frameCount_;
          ownerSerial_ = other.ownerSerial_;
          position_ = other.position_ != null ? other.position_.Clone() : null;
          direction_ = other.direction_ != null ? other.direction_.Clone() : null;
          speed_ = other.speed_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<PositionInfo> Parser { get { return _parser; } }

        /// <summary>
        /// NestedTypes[0] relies on PositionInfo being the first nested message in ShotResult's
        /// descriptor; MoveFreezeInfo uses index 1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::Dratavex.Network.Protocol.ShotResult.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public PositionInfo Clone() {
          return new PositionInfo(this);
        }

        /// <summary>Field number for the "FrameCount" field.</summary>
        public const int FrameCountFieldNumber = 1;
        private int frameCount_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int FrameCount {
          get { return frameCount_; }
          set {
            frameCount_ = value;
          }
        }

        /// <summary>Field number for the "OwnerSerial" field.</summary>
        public const int OwnerSerialFieldNumber = 2;
        private int ownerSerial_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int OwnerSerial {
          get { return ownerSerial_; }
          set {
            ownerSerial_ = value;
          }
        }

        /// <summary>Field number for the "Position" field.</summary>
        public const int PositionFieldNumber = 3;
        /// <summary>
        /// Null means the field is absent. Equals, GetHashCode, WriteTo and CalculateSize skip it
        /// while null, and both MergeFrom overloads create it on first use.
        /// </summary>
        private global::Dratavex.Network.Protocol.Vector2 position_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Dratavex.Network.Protocol.Vector2 Position {
          get { return position_; }
          set {
            position_ = value;
          }
        }

        /// <summary>Field number for the "Direction" field.</summary>
        public const int DirectionFieldNumber = 4;
        private global::Dratavex.Network.Protocol.Vector2 direction_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Dratavex.Network.Protocol.Vector2 Direction {
          get { return direction_; }
          set {
            direction_ = value;
          }
        }

        /// <summary>Field number for the "Speed" field.</summary>
        public const int SpeedFieldNumber = 5;
        /// <summary>
        /// Travels as a fixed four-byte float (wire type 5), never as a varint.
        /// </summary>
        private float speed_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public float Speed {
          get { return speed_; }
          set {
            speed_ = value;
          }
        }

        /// <summary>
        /// The as cast gives null for any other type, and the typed overload reports null as
        /// unequal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as PositionInfo);
        }

        /// <summary>
        /// Compares field by field: the vectors use their own Equals, and unknown fields count too,
        /// so two messages that differ only in unrecognised data are unequal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(PositionInfo other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (FrameCount != other.FrameCount) return false;
          if (OwnerSerial != other.OwnerSerial) return false;
          if (!object.Equals(Position, other.Position)) return false;
          if (!object.Equals(Direction, other.Direction)) return false;
          // Speed is compared by bit pattern, so NaN values with identical bits count as equal
          // while 0.0 and -0.0 do not.
          if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Speed, other.Speed)) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// Starts at 1 and XORs in the hash of each non-default field. A message with every field
        /// at its default and no unknown fields therefore hashes to 1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          if (FrameCount != 0) hash ^= FrameCount.GetHashCode();
          if (OwnerSerial != 0) hash ^= OwnerSerial.GetHashCode();
          if (position_ != null) hash ^= Position.GetHashCode();
          if (direction_ != null) hash ^= Direction.GetHashCode();
          if (Speed != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Speed);
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        /// <summary>
        /// Renders the message as JSON-style diagnostic text through JsonFormatter.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Writes fields in number order and skips any that hold their default (0, 0F or null), the
        /// proto3 rule; a reader that finds no value uses the same default. Every field number here
        /// is below 16, so each raw tag fits in one byte.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          if (FrameCount != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(FrameCount);
          }
          if (OwnerSerial != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(OwnerSerial);
          }
          if (position_ != null) {
            output.WriteRawTag(26);
            output.WriteMessage(Position);
          }
          if (direction_ != null) {
            output.WriteRawTag(34);
            output.WriteMessage(Direction);
          }
          if (Speed != 0F) {
            // 45 = 5 << 3 | 5: field 5, fixed32, followed by exactly four bytes.
            output.WriteRawTag(45);
            output.WriteFloat(Speed);
          }
          // Unknown fields are written back unchanged after the known ones, so data under
          // unrecognised tags survives a read-then-write cycle.
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        /// <summary>
        /// Applies the same conditions as WriteTo, counting one tag byte plus the payload for each
        /// present field. For example, FrameCount 300 takes 1 + 2 = 3 bytes, and Speed always takes
        /// 1 + 4. A negative int32 takes 1 + 10, because it is sign-extended to a 64-bit varint.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (FrameCount != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(FrameCount);
          }
          if (OwnerSerial != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(OwnerSerial);
          }
          if (position_ != null) {
            // ComputeMessageSize includes the length prefix that WriteMessage puts in front of the
            // nested bytes.
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Position);
          }
          if (direction_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Direction);
          }
          if (Speed != 0F) {
            size += 1 + 4;
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        /// <summary>
        /// A null argument is ignored. Only non-default scalars overwrite, so merging a message
        /// with FrameCount 0 into one with FrameCount 5 leaves 5; merging can never set a field
        /// back to zero.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(PositionInfo other) {
          if (other == null) {
            return;
          }
          if (other.FrameCount != 0) {
            FrameCount = other.FrameCount;
          }
          if (other.OwnerSerial != 0) {
            OwnerSerial = other.OwnerSerial;
          }
          // The existing Vector2 is merged into rather than replaced, and it is created first when
          // this side has none.
          if (other.position_ != null) {
            if (position_ == null) {
              position_ = new global::Dratavex.Network.Protocol.Vector2();
            }
            Position.MergeFrom(other.Position);
          }
          if (other.direction_ != null) {
            if (direction_ == null) {
              direction_ = new global::Dratavex.Network.Protocol.Vector2();
            }
            Direction.MergeFrom(other.Direction);
          }
          if (other.Speed != 0F) {
            Speed = other.Speed;
          }
          // Combines both unknown-field sets, so unrecognised data from the other message is
          // carried over.
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// Same loop as ShotResult.MergeFrom, with a case for each of the five fields. Any other
        /// tag, including field 5 sent without the fixed32 wire type, goes to _unknownFields.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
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
              case 26: {
                // A second field 3 in the stream merges into the existing Position instead of
                // replacing it, as protobuf requires for singular sub-messages.
                if (position_ == null) {
                  position_ = new global::Dratavex.Network.Protocol.Vector2();
                }
                input.ReadMessage(position_);
                break;
              }
              case 34: {
                if (direction_ == null) {
                  direction_ = new global::Dratavex.Network.Protocol.Vector2();
                }
                input.ReadMessage(direction_);
                break;
              }
              // 45 is field 5 as fixed32; ReadFloat consumes exactly four bytes.
              case 45: {
                Speed = input.ReadFloat();
                break;
              }
            }
          }
        }
        /// <summary>
        /// Same approach as ShotResult.ForceAot: one line per field in number order, each pairing
        /// PositionInfo with that field's value type, with int and Vector2 each appearing twice.
        /// </summary>
        private void ForceAot() {
          new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult.Types.PositionInfo, int>();
          new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult.Types.PositionInfo, int>();
          new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult.Types.PositionInfo, Vector2>();
          new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult.Types.PositionInfo, Vector2>();
          new pb::Reflection.ReflectionUtil.ReflectionHelper<ShotResult.Types.PositionInfo, float>();
        }

        /// <summary>
        /// Shared parser; each parse starts from a new, empty PositionInfo.
        /// </summary>
        private static readonly pb::MessageParser<PositionInfo> _parser = new pb::MessageParser<PositionInfo>(() => new PositionInfo());
      }
      
      public sealed partial class MoveFreezeInfo : pb::IMessage<MoveFreezeInfo> {
        /// <summary>
        /// Holds data from unrecognised tags and is null until one appears; WriteTo emits it after
        /// the four known fields.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public MoveFreezeInfo() {
        }

        /// <summary>
        /// All four fields are value types, so plain assignment copies them; only the unknown-field
        /// set needs cloning.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public MoveFreezeInfo(MoveFreezeInfo other) : this() {
          ownerSerial_ = other.ownerSerial_;
          startFrame_ = other.startFrame_;
          endFrame_ = other.endFrame_;
          speed_ = other.speed_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<MoveFreezeInfo> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // Index 1: MoveFreezeInfo must be the second nested message in ShotResult's descriptor,
          // after PositionInfo.
          get { return global::Dratavex.Network.Protocol.ShotResult.Descriptor.NestedTypes[1]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public MoveFreezeInfo Clone() {
          return new MoveFreezeInfo(this);
        }

        /// <summary>Field number for the "OwnerSerial" field.</summary>
        public const int OwnerSerialFieldNumber = 1;
        private int ownerSerial_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int OwnerSerial {
          get { return ownerSerial_; }
          set {
            ownerSerial_ = value;
          }
        }

        /// <summary>Field number for the "StartFrame" field.</summary>
        public const int StartFrameFieldNumber = 2;
        /// <summary>
        /// No check relates StartFrame to EndFrame; both are stored, written and merged exactly as
        /// given, in any order.
        /// </summary>
        private int startFrame_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int StartFrame {
          get { return startFrame_; }
          set {
            startFrame_ = value;
          }
        }

        /// <summary>Field number for the "EndFrame" field.</summary>
        public const int EndFrameFieldNumber = 3;
        private int endFrame_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int EndFrame {
          get { return endFrame_; }
          set {
            endFrame_ = value;
          }
        }

        /// <summary>Field number for the "Speed" field.</summary>
        public const int SpeedFieldNumber = 4;
        private float speed_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public float Speed {
          get { return speed_; }
          set {
            speed_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as MoveFreezeInfo);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(MoveFreezeInfo other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (OwnerSerial != other.OwnerSerial) return false;
          if (StartFrame != other.StartFrame) return false;
          if (EndFrame != other.EndFrame) return false;
          // Speed uses the same bit-pattern comparison as PositionInfo, so 0.0 and -0.0 are
          // unequal.
          if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Speed, other.Speed)) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// XOR of the non-default fields starting from 1, mirroring the fields Equals compares.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          if (OwnerSerial != 0) hash ^= OwnerSerial.GetHashCode();
          if (StartFrame != 0) hash ^= StartFrame.GetHashCode();
          if (EndFrame != 0) hash ^= EndFrame.GetHashCode();
          if (Speed != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Speed);
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Tags 8, 16 and 24 are fields 1 to 3 as varints; tag 37 is 4 &lt;&lt; 3 | 5, field 4 as a
        /// fixed32 float.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          if (OwnerSerial != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(OwnerSerial);
          }
          if (StartFrame != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(StartFrame);
          }
          if (EndFrame != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(EndFrame);
          }
          if (Speed != 0F) {
            output.WriteRawTag(37);
            output.WriteFloat(Speed);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        /// <summary>
        /// Must match WriteTo byte for byte. For example, OwnerSerial 7, StartFrame 0, EndFrame 120
        /// and Speed 2.5 give 2 + 0 + 2 + 5 = 9 bytes, since 7 and 120 each fit in a one-byte
        /// varint.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (OwnerSerial != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(OwnerSerial);
          }
          if (StartFrame != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(StartFrame);
          }
          if (EndFrame != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(EndFrame);
          }
          if (Speed != 0F) {
            size += 1 + 4;
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        /// <summary>
        /// Zero-valued fields in other leave this side's values in place. For example, merging
        /// {StartFrame 0, EndFrame 40} into {StartFrame 10, EndFrame 20} yields StartFrame 10 and
        /// EndFrame 40.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(MoveFreezeInfo other) {
          if (other == null) {
            return;
          }
          if (other.OwnerSerial != 0) {
            OwnerSerial = other.OwnerSerial;
          }
          if (other.StartFrame != 0) {
            StartFrame = other.StartFrame;
          }
          if (other.EndFrame != 0) {
            EndFrame = other.EndFrame;
          }
          if (other.Speed != 0F) {
            Speed = other.Speed;
          }
          // Unknown fields from both sides are combined rather than replaced.
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }
      }
    }
    #endregion

  }

  #endregion Designer generated code
}
