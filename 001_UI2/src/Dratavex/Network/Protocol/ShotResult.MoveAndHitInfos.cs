/*
 * Encodes, decodes, copies, compares and merges small protobuf messages nested under
 * ShotResult.Types, which carry frame counts, serial numbers and per-hit values. The classes share
 * one flow: Parser creates an empty instance and MergeFrom(CodedInputStream) fills it tag by tag,
 * while CalculateSize and WriteTo have to agree field for field so that a computed length matches
 * the bytes written. Fields at their default (0, 0F, false, null) are left out of writing, sizing,
 * hashing and message merging, so a default field and an absent field look the same. Tags the
 * class does not recognise are kept in _unknownFields and written back after the known fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

  #region Messages
  public sealed partial class ShotResult : pb::IMessage<ShotResult> {
    public static partial class Types {
      public sealed partial class MoveFreezeInfo : pb::IMessage<MoveFreezeInfo> {
        /// <summary>
        /// Reads fields until ReadTag returns 0, which marks the end of the input or of the current
        /// length-limited message. A tag packs the field number and wire type as (number &lt;&lt;
        /// 3) | type: 8, 16 and 24 are fields 1 to 3 as varints, and 37 is field 4 (4 &lt;&lt; 3 =
        /// 32) with wire type 5, a fixed four-byte value read as a float.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              // A tag not matched below lands here and is stored in _unknownFields rather than
              // dropped, so it survives a later write. This includes a known field number sent
              // with a different wire type.
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 8: {
                // If a field appears twice, the last value read wins, because each case assigns
                // and does not accumulate.
                OwnerSerial = input.ReadInt32();
                break;
              }
              case 16: {
                StartFrame = input.ReadInt32();
                break;
              }
              case 24: {
                EndFrame = input.ReadInt32();
                break;
              }
              case 37: {
                Speed = input.ReadFloat();
                break;
              }
            }
          }
        }

        #region Static variables
        /// <summary>
        /// One parser is shared by all callers of Parser, and its factory gives each parse its own
        /// new MoveFreezeInfo to fill.
        /// </summary>
        private static readonly pb::MessageParser<MoveFreezeInfo> _parser = new pb::MessageParser<MoveFreezeInfo>(() => new MoveFreezeInfo());

        #endregion
        /// <summary>
        /// Each statement names ReflectionHelper closed over this message and one field's CLR type,
        /// in field order (three ints, then a float). This puts those generic instantiations into
        /// compiled code for ahead-of-time builds.
        /// </summary>
        private void ForceAot()
        {
        new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ShotResult.Types.MoveFreezeInfo, int>();
        new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ShotResult.Types.MoveFreezeInfo, int>();
        new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ShotResult.Types.MoveFreezeInfo, int>();
        new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ShotResult.Types.MoveFreezeInfo, float>();
        }
      }

      public sealed partial class MoveExtendInfo : pb::IMessage<MoveExtendInfo> {
        /// <summary>
        /// Holds wire fields whose tags this class does not know. It stays null until such a field
        /// arrives, and the methods below handle that null case.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public MoveExtendInfo() {
        }

        /// <summary>
        /// Copies the scalar fields by value and clones the unknown field set, so later edits to
        /// either message do not reach the other.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public MoveExtendInfo(MoveExtendInfo other) : this() {
          ownerSerial_ = other.ownerSerial_;
          activeType_ = other.activeType_;
          frameCount_ = other.frameCount_;
          damping_ = other.damping_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<MoveExtendInfo> Parser {
          get { return _parser; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // NestedTypes lists ShotResult's nested messages in the descriptor's declaration order.
          // Index 2 has to stay in step with that order, or reflection and JSON formatting will
          // describe the wrong message.
          get { return global::Dratavex.Network.Protocol.ShotResult.Descriptor.NestedTypes[2]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public MoveExtendInfo Clone() {
          return new MoveExtendInfo(this);
        }

        /// <summary>Field number for the "ownerSerial" field.</summary>
        public const int OwnerSerialFieldNumber = 1;
        private int ownerSerial_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int OwnerSerial {
          get { return ownerSerial_; }
          set {
            ownerSerial_ = value;
          }
        }

        /// <summary>Field number for the "activeType" field.</summary>
        public const int ActiveTypeFieldNumber = 2;
        private int activeType_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int ActiveType {
          get { return activeType_; }
          set {
            activeType_ = value;
          }
        }

        /// <summary>Field number for the "frameCount" field.</summary>
        public const int FrameCountFieldNumber = 3;
        private int frameCount_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int FrameCount {
          get { return frameCount_; }
          set {
            frameCount_ = value;
          }
        }

        /// <summary>Field number for the "damping" field.</summary>
        public const int DampingFieldNumber = 4;
        /// <summary>
        /// Compared against 0F with ==, so both 0F and -0F count as unset and are neither written,
        /// sized, hashed nor merged.
        /// </summary>
        private float damping_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public float Damping {
          get { return damping_; }
          set {
            damping_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          // Any argument that is null or not a MoveExtendInfo becomes null through the as cast,
          // and the typed overload returns false for it.
          return Equals(other as MoveExtendInfo);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(MoveExtendInfo other) {
          // The null check and the same-reference check run before any field comparison, so
          // comparing a message with itself costs nothing.
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (OwnerSerial != other.OwnerSerial) return false;
          if (ActiveType != other.ActiveType) return false;
          if (FrameCount != other.FrameCount) return false;
          // Compares the float bit patterns instead of using ==. Two NaNs with the same bits
          // therefore count as equal, while 0F and -0F count as different even though neither is
          // written.
          if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Damping, other.Damping)) return false;
          // Unknown fields take part in equality, so two messages with identical known fields
          // differ if only one of them kept an unrecognised tag. The static object.Equals treats
          // two null sets as equal.
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          // Starts from 1 and XORs in only non-default fields, matching the fields Equals
          // compares. For example, OwnerSerial 5 with every other field at its default gives 1 ^ 5
          // = 4.
          int hash = 1;
          if (OwnerSerial != 0) hash ^= OwnerSerial.GetHashCode();
          if (ActiveType != 0) hash ^= ActiveType.GetHashCode();
          if (FrameCount != 0) hash ^= FrameCount.GetHashCode();
          // Hashes the float with the same bitwise comparer Equals uses, so equal messages always
          // get equal hashes.
          if (Damping != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Damping);
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          // Produces the diagnostic JSON form, built from the descriptor looked up above.
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          // Writes fields in field-number order, each as its tag byte followed by the value.
          // Default values are left out, so a message with every field at its default and no
          // unknown fields writes zero bytes.
          if (OwnerSerial != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(OwnerSerial);
          }
          if (ActiveType != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(ActiveType);
          }
          if (FrameCount != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(FrameCount);
          }
          if (Damping != 0F) {
            // Tag 37 is field 4 with wire type 5, so the float goes out as four little-endian
            // bytes and not as a varint.
            output.WriteRawTag(37);
            output.WriteFloat(Damping);
          }
          if (_unknownFields != null) {
            // Unknown fields are appended after all known ones, so bytes rewritten after a parse
            // can be in a different order from the input while still decoding to the same message.
            _unknownFields.WriteTo(output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          // Has to count exactly what WriteTo emits, field for field. Every tag used here fits in
          // one byte, which is where each 1 + comes from.
          int size = 0;
          if (OwnerSerial != 0) {
            // ComputeInt32Size gives the varint length: 1 byte for 0 to 127, 2 bytes for 128 to
            // 16383, and 10 bytes for any negative value, which is sign-extended to 64 bits. For
            // example, OwnerSerial 300 takes 1 + 2 = 3 bytes.
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(OwnerSerial);
          }
          if (ActiveType != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(ActiveType);
          }
          if (FrameCount != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(FrameCount);
          }
          if (Damping != 0F) {
            // A float always takes four bytes on the wire, so Damping 1.5F costs 1 + 4 = 5 bytes,
            // as does any other non-zero value.
            size += 1 + 4;
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(MoveExtendInfo other) {
          // A null argument is ignored. Each non-default field of other overwrites the one here,
          // and default fields leave this message untouched, so a merge can never reset a field
          // back to 0.
          if (other == null) {
            return;
          }
          if (other.OwnerSerial != 0) {
            OwnerSerial = other.OwnerSerial;
          }
          if (other.ActiveType != 0) {
            ActiveType = other.ActiveType;
          }
          if (other.FrameCount != 0) {
            FrameCount = other.FrameCount;
          }
          if (other.Damping != 0F) {
            Damping = other.Damping;
          }
          // Combines both unknown field sets instead of replacing this one, so tags kept by either
          // message survive the merge.
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // Uses the same tags WriteTo emits. Unlike MergeFrom(MoveExtendInfo), a 0 read from the
          // wire is still assigned here.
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
                ActiveType = input.ReadInt32();
                break;
              }
              case 24: {
                FrameCount = input.ReadInt32();
                break;
              }
              case 37: {
                Damping = input.ReadFloat();
                break;
              }
            }
          }
        }

        #region Static variables
        /// <summary>
        /// The factory gives each parse a fresh MoveExtendInfo, so parsed messages share no state
        /// through the parser.
        /// </summary>
        private static readonly pb::MessageParser<MoveExtendInfo> _parser = new pb::MessageParser<MoveExtendInfo>(() => new MoveExtendInfo());

        #endregion
        /// <summary>
        /// Same pattern as in MoveFreezeInfo: one helper per field, in field order, three ints and
        /// then a float.
        /// </summary>
        private void ForceAot()
        {
        new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ShotResult.Types.MoveExtendInfo, int>();
        new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ShotResult.Types.MoveExtendInfo, int>();
        new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ShotResult.Types.MoveExtendInfo, int>();
        new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ShotResult.Types.MoveExtendInfo, float>();
        }
      }

      public sealed partial class NormalHitDamageInfo : pb::IMessage<NormalHitDamageInfo> {
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public NormalHitDamageInfo() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public NormalHitDamageInfo(NormalHitDamageInfo other) : this() {
          frameCount_ = other.frameCount_;
          targetSerial_ = other.targetSerial_;
          damage_ = other.damage_;
          backAttack_ = other.backAttack_;
          // HitPoint is cloned rather than shared, so editing the copy's Vector2 leaves the source
          // intact. A null HitPoint stays null.
          hitPoint_ = other.hitPoint_ != null ? other.hitPoint_.Clone() : null;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<NormalHitDamageInfo> Parser {
          get { return _parser; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Index 3 in ShotResult's nested message list. It depends on declaration order, just
          // like the other Descriptor lookups in this file.
          get { return global::Dratavex.Network.Protocol.ShotResult.Descriptor.NestedTypes[3]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public NormalHitDamageInfo Clone() {
          return new NormalHitDamageInfo(this);
        }

        /// <summary>Field number for the "frameCount" field.</summary>
        public const int FrameCountFieldNumber = 1;
        private int frameCount_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int FrameCount {
          get { return frameCount_; }
          set {
            frameCount_ = value;
          }
        }

        /// <summary>Field number for the "targetSerial" field.</summary>
        public const int TargetSerialFieldNumber = 2;
        private int targetSerial_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int TargetSerial {
          get { return targetSerial_; }
          set {
            targetSerial_ = value;
          }
        }

        /// <summary>Field number for the "damage" field.</summary>
        public const int DamageFieldNumber = 3;
        private int damage_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Damage {
          get { return damage_; }
          set {
            damage_ = value;
          }
        }

        /// <summary>Field number for the "backAttack" field.</summary>
        public const int BackAttackFieldNumber = 4;
        /// <summary>
        /// Only true is written, sized, hashed or merged. False is the default and is treated as
        /// absent.
        /// </summary>
        private bool backAttack_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool BackAttack {
          get { return backAttack_; }
          set {
            backAttack_ = value;
          }
        }

        /// <summary>Field number for the "hitPoint" field.</summary>
        public const int HitPointFieldNumber = 5;
        /// <summary>
        /// Null means field 5 is absent. Unlike the scalar fields, a Vector2 that is present but
        /// all zero is still written with tag 42, because only null counts as unset.
        /// </summary>
        private global::Dratavex.Network.Protocol.Vector2 hitPoint_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Dratavex.Network.Protocol.Vector2 HitPoint {
          get { return hitPoint_; }
          set {
            // Stores the given reference without copying, so the caller and this message share
            // that Vector2, and null clears the field.
            hitPoint_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as NormalHitDamageInfo);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(NormalHitDamageInfo other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (FrameCount != other.FrameCount) return false;
          if (TargetSerial != other.TargetSerial) return false;
          if (Damage != other.Damage) return false;
          if (BackAttack != other.BackAttack) return false;
          // Null on both sides counts as equal and null on one side as different. Otherwise
          // Vector2's own Equals decides.
          if (!object.Equals(HitPoint, other.HitPoint)) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          if (FrameCount != 0) hash ^= FrameCount.GetHashCode();
          if (TargetSerial != 0) hash ^= TargetSerial.GetHashCode();
          if (Damage != 0) hash ^= Damage.GetHashCode();
          if (BackAttack != false) hash ^= BackAttack.GetHashCode();
          // Tests the backing field for null before hashing, because a null HitPoint contributes
          // nothing to the hash.
          if (hitPoint_ != null) hash ^= HitPoint.GetHashCode();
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
          if (FrameCount != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(FrameCount);
          }
          if (TargetSerial != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(TargetSerial);
          }
          if (Damage != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(Damage);
          }
          if (BackAttack != false) {
            // Tag 32 is field 4 as a varint, and true is written as the single byte 1.
            output.WriteRawTag(32);
            output.WriteBool(BackAttack);
          }
          if (hitPoint_ != null) {
            // Tag 42 is field 5 with wire type 2: WriteMessage emits the Vector2's length as a
            // varint, followed by its bytes.
            output.WriteRawTag(42);
            output.WriteMessage(HitPoint);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (FrameCount != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(FrameCount);
          }
          if (TargetSerial != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetSerial);
          }
          if (Damage != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Damage);
          }
          if (BackAttack != false) {
            // A true bool always costs one tag byte plus one value byte.
            size += 1 + 1;
          }
          if (hitPoint_ != null) {
            // ComputeMessageSize counts the length prefix plus the Vector2's own size. A Vector2
            // whose CalculateSize is 0 therefore costs 1 + 1 = 2 bytes including the tag.
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(HitPoint);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(NormalHitDamageInfo other) {
          if (other == null) {
            return;
          }
          if (other.FrameCount != 0) {
            FrameCount = other.FrameCount;
          }
          if (other.TargetSerial != 0) {
            TargetSerial = other.TargetSerial;
          }
          if (other.Damage != 0) {
            Damage = other.Damage;
          }
          if (other.BackAttack != false) {
            BackAttack = other.BackAttack;
          }
          // Merges HitPoint field by field into the existing Vector2 instead of replacing it, and
          // creates an empty one first if this message has none.
          if (other.hitPoint_ != null) {
            if (hitPoint_ == null) {
              hitPoint_ = new global::Dratavex.Network.Protocol.Vector2();
            }
            HitPoint.MergeFrom(other.HitPoint);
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
                FrameCount = input.ReadInt32();
                break;
              }
              case 16: {
                TargetSerial = input.ReadInt32();
                break;
              }
              case 24: {
                Damage = input.ReadInt32();
                break;
              }
              case 32: {
                BackAttack = input.ReadBool();
                break;
              }
              case 42: {
                // A repeated tag 42 merges into the Vector2 already read instead of replacing it,
                // so values spread over several occurrences combine into one point.
                if (hitPoint_ == null) {
                  hitPoint_ = new global::Dratavex.Network.Protocol.Vector2();
                }
                input.ReadMessage(hitPoint_);
                break;
              }
            }
          }
        }

        #region Static variables
        /// <summary>
        /// The factory gives each parse a fresh NormalHitDamageInfo to fill.
        /// </summary>
        private static readonly pb::MessageParser<NormalHitDamageInfo> _parser = new pb::MessageParser<NormalHitDamageInfo>(() => new NormalHitDamageInfo());

        #endregion
        /// <summary>
        /// One helper per field, in field order: three ints, a bool and the Vector2 message type.
        /// </summary>
        private void ForceAot()
        {
        new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ShotResult.Types.NormalHitDamageInfo, int>();
        new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ShotResult.Types.NormalHitDamageInfo, int>();
        new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ShotResult.Types.NormalHitDamageInfo, int>();
        new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ShotResult.Types.NormalHitDamageInfo, bool>();
        new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ShotResult.Types.NormalHitDamageInfo, global::Dratavex.Network.Protocol.Vector2>();
        }
      }

      public sealed partial class ComboActionActivateInfo : pb::IMessage<ComboActionActivateInfo> {
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ComboActionActivateInfo() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ComboActionActivateInfo(ComboActionActivateInfo other) : this() {
          // Both fields are plain ints, so this copy shares nothing with the source except through
          // the cloned unknown field set.
          frameCount_ = other.frameCount_;
          targetSerial_ = other.targetSerial_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<ComboActionActivateInfo> Parser {
          get { return _parser; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Index 4 in ShotResult's nested message list, which must follow the descriptor's
          // declaration order.
          get { return global::Dratavex.Network.Protocol.ShotResult.Descriptor.NestedTypes[4]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ComboActionActivateInfo Clone() {
          return new ComboActionActivateInfo(this);
        }

        /// <summary>Field number for the "frameCount" field.</summary>
        public const int FrameCountFieldNumber = 1;
        private int frameCount_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int FrameCount {
          get { return frameCount_; }
          set {
            frameCount_ = value;
          }
        }

        /// <summary>Field number for the "targetSerial" field.</summary>
        public const int TargetSerialFieldNumber = 2;
        private int targetSerial_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int TargetSerial {
          get { return targetSerial_; }
          set {
            targetSerial_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as ComboActionActivateInfo);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(ComboActionActivateInfo other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // Compares frame and target first, then unknown fields, so any difference found early
          // skips the rest.
          if (FrameCount != other.FrameCount) return false;
          if (TargetSerial != other.TargetSerial) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          // Because XOR lets equal non-zero values cancel, FrameCount 3 with TargetSerial 3 gives
          // 1 ^ 3 ^ 3 = 1, the same hash as an empty message. Equals still tells the two apart.
          int hash = 1;
          if (FrameCount != 0) hash ^= FrameCount.GetHashCode();
          if (TargetSerial != 0) hash ^= TargetSerial.GetHashCode();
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
          // Two varint fields with tags 8 and 16, each left out when 0.
          if (FrameCount != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(FrameCount);
          }
          if (TargetSerial != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(TargetSerial);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          // For example, FrameCount 60 and TargetSerial 200 give (1 + 1) + (1 + 2) = 5 bytes.
          if (FrameCount != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(FrameCount);
          }
          if (TargetSerial != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetSerial);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(ComboActionActivateInfo other) {
          // A null argument is ignored, and only non-zero fields of other overwrite this message's
          // values.
          if (other == null) {
            return;
          }
          if (other.FrameCount != 0) {
            FrameCount = other.FrameCount;
          }
          if (other.TargetSerial != 0) {
            TargetSerial = other.TargetSerial;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // Reads until tag 0. Tags 8 and 16 fill the two ints, and everything else goes to
          // _unknownFields.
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
                TargetSerial = input.ReadInt32();
                break;
              }
            }
          }
        }

        #region Static variables
        /// <summary>
        /// The factory gives each parse a fresh ComboActionActivateInfo.
        /// </summary>
        private static readonly pb::MessageParser<ComboActionActivateInfo> _parser = new pb::MessageParser<ComboActionActivateInfo>(() => new ComboActionActivateInfo());

        #endregion
        /// <summary>
        /// One helper per int field, matching the two fields above.
        /// </summary>
        private void ForceAot()
        {
        new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionActivateInfo, int>();
        new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionActivateInfo, int>();
        }
      }

      public sealed partial class SlingActionActivateInfo : pb::IMessage<SlingActionActivateInfo> {
        /// <summary>
        /// Null until an unrecognised tag arrives. It carries such tags through copy, compare and
        /// write.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public SlingActionActivateInfo() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public SlingActionActivateInfo(SlingActionActivateInfo other) : this() {
          // Copies both ints and clones the unknown field set, so the copy is independent of the
          // source.
          frameCount_ = other.frameCount_;
          targetSerial_ = other.targetSerial_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<SlingActionActivateInfo> Parser {
          get { return _parser; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Index 5 in ShotResult's nested message list, tied to the descriptor's declaration
          // order like the indexes above.
          get { return global::Dratavex.Network.Protocol.ShotResult.Descriptor.NestedTypes[5]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public SlingActionActivateInfo Clone() {
          return new SlingActionActivateInfo(this);
        }

        /// <summary>Field number for the "frameCount" field.</summary>
        public const int FrameCountFieldNumber = 1;
        private int frameCount_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int FrameCount {
          get { return frameCount_; }
          set {
            frameCount_ = value;
          }
        }

        /// <summary>Field number for the "targetSerial" field.</summary>
        public const int TargetSerialFieldNumber = 2;
        private int targetSerial_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int TargetSerial {
          get { return targetSerial_; }
          set {
            targetSerial_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as SlingActionActivateInfo);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(SlingActionActivateInfo other) {
          // A null argument gives false, and the same reference gives true without comparing
          // fields.
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (FrameCount != other.FrameCount) return false;
          if (TargetSerial != other.TargetSerial) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          // Only non-zero fields change the hash, so all-default messages hash to 1, or to 1 XOR
          // the unknown-field hash if any were kept.
          int hash = 1;
          if (FrameCount != 0) hash ^= FrameCount.GetHashCode();
          if (TargetSerial != 0) hash ^= TargetSerial.GetHashCode();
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
          // For example, FrameCount 1 with TargetSerial 0 writes just the two bytes 0x08 0x01, and
          // TargetSerial is left out because 0 is its default.
          if (FrameCount != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(FrameCount);
          }
          if (TargetSerial != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(TargetSerial);
          }
          // Unknown fields follow the known ones, so an unrecognised tag read earlier is sent on
          // unchanged.
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }
      }

    }
    #endregion

  }

  #endregion Designer generated code
}
