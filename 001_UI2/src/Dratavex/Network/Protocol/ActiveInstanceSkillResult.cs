/*
 * Holds one wire message made of an owner serial, a skill id, a target serial, a skill serial and
 * a list of SkillResultInfo entries, and serializes it with the Google.Protobuf runtime. Parsing
 * goes through Parser, which creates an empty instance and fills it by
 * MergeFrom(CodedInputStream). Writing goes through CalculateSize and WriteTo, which both skip any
 * scalar left at zero and emit each result entry as its own length-delimited record. Tags the
 * reader does not recognise are kept in _unknownFields and written back out, so a read-then-write
 * round trip carries them along. Clone, Equals and GetHashCode each cover the same five fields
 * plus the unknown set.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

  #region Messages
  public sealed class ActiveInstanceSkillResult : pb::IMessage<ActiveInstanceSkillResult> {
    /// <summary>
    /// The factory hands back a fresh instance, so each parse starts from zero scalars and an empty
    /// results list.
    /// </summary>
    private static readonly pb::MessageParser<ActiveInstanceSkillResult> _parser = new pb::MessageParser<ActiveInstanceSkillResult>(() => new ActiveInstanceSkillResult());
    /// <summary>
    /// Stays null until an unrecognised tag is read or merged in; WriteTo, CalculateSize and
    /// GetHashCode each check for null before touching it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ActiveInstanceSkillResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 selects the second message type declared in ActiveInstantSkillReflection's file
      // descriptor, so reordering the messages there would point this property at a different
      // type.
      get { return global::Dratavex.Network.Protocol.ActiveInstantSkillReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ActiveInstanceSkillResult() {
    }

    /// <summary>
    /// The scalars are copied by value, while the results list and the unknown fields go through
    /// their own Clone calls, so the copy gets its own RepeatedField instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ActiveInstanceSkillResult(ActiveInstanceSkillResult other) : this() {
      ownerSerial_ = other.ownerSerial_;
      skillId_ = other.skillId_;
      targetSerial_ = other.targetSerial_;
      skillSerial_ = other.skillSerial_;
      results_ = other.results_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ActiveInstanceSkillResult Clone() {
      return new ActiveInstanceSkillResult(this);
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

    /// <summary>Field number for the "skillId" field.</summary>
    public const int SkillIdFieldNumber = 2;
    private int skillId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int SkillId {
      get { return skillId_; }
      set {
        skillId_ = value;
      }
    }

    /// <summary>Field number for the "targetSerial" field.</summary>
    public const int TargetSerialFieldNumber = 3;
    private int targetSerial_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int TargetSerial {
      get { return targetSerial_; }
      set {
        targetSerial_ = value;
      }
    }

    /// <summary>Field number for the "skillSerial" field.</summary>
    public const int SkillSerialFieldNumber = 4;
    private int skillSerial_;
    /// <summary>
    /// 인스턴스 스킬 서버 시리얼.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int SkillSerial {
      get { return skillSerial_; }
      set {
        skillSerial_ = value;
      }
    }

    /// <summary>Field number for the "results" field.</summary>
    public const int ResultsFieldNumber = 5;
    /// <summary>
    /// Tag 42 is field 5 with wire type 2 (5 &lt;&lt; 3 | 2), so each SkillResultInfo is written as
    /// its own tag plus length prefix plus message bytes.
    /// </summary>
    private static readonly pb::FieldCodec<SkillResultInfo> _repeated_results_codec
        = pb::FieldCodec.ForMessage(42, SkillResultInfo.Parser);
    /// <summary>
    /// The list is readonly and has no setter, so callers add to or clear the returned list instead
    /// of replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<SkillResultInfo> results_ = new pbc::RepeatedField<SkillResultInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<SkillResultInfo> Results {
      get { return results_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as ActiveInstanceSkillResult);
    }

    /// <summary>
    /// Returns false for null and true for the same reference, then compares field by field; the
    /// results lists are compared entry by entry in order, and the unknown sets must match too.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ActiveInstanceSkillResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (OwnerSerial != other.OwnerSerial) return false;
      if (SkillId != other.SkillId) return false;
      if (TargetSerial != other.TargetSerial) return false;
      if (SkillSerial != other.SkillSerial) return false;
      if(!results_.Equals(other.results_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only the non-zero scalars, so a field at its default of zero
      // leaves the hash unchanged, just as WriteTo leaves it out of the output.
      int hash = 1;
      if (OwnerSerial != 0) hash ^= OwnerSerial.GetHashCode();
      if (SkillId != 0) hash ^= SkillId.GetHashCode();
      if (TargetSerial != 0) hash ^= TargetSerial.GetHashCode();
      if (SkillSerial != 0) hash ^= SkillSerial.GetHashCode();
      hash ^= results_.GetHashCode();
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
      // A scalar at zero is not written at all. Tag 8 is field 1 as a varint (1 << 3 | 0), and 16,
      // 24 and 32 follow the same rule for fields 2 to 4.
      if (OwnerSerial != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(OwnerSerial);
      }
      if (SkillId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(SkillId);
      }
      if (TargetSerial != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(TargetSerial);
      }
      if (SkillSerial != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(SkillSerial);
      }
      // An empty results list writes nothing, not even a tag.
      results_.WriteTo(output, _repeated_results_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Each non-zero scalar costs one tag byte plus its varint length; for example, OwnerSerial =
      // 300 adds 1 + 2 = 3 bytes, and any negative int32 takes 10 varint bytes.
      int size = 0;
      if (OwnerSerial != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(OwnerSerial);
      }
      if (SkillId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SkillId);
      }
      if (TargetSerial != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetSerial);
      }
      if (SkillSerial != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SkillSerial);
      }
      size += results_.CalculateSize(_repeated_results_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// A null argument is a no-op. Non-zero scalars from other overwrite this one's values, but a
    /// zero in other never resets a field here. Results from other are appended after the existing
    /// entries.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ActiveInstanceSkillResult other) {
      if (other == null) {
        return;
      }
      if (other.OwnerSerial != 0) {
        OwnerSerial = other.OwnerSerial;
      }
      if (other.SkillId != 0) {
        SkillId = other.SkillId;
      }
      if (other.TargetSerial != 0) {
        TargetSerial = other.TargetSerial;
      }
      if (other.SkillSerial != 0) {
        SkillSerial = other.SkillSerial;
      }
      results_.Add(other.results_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Loops until ReadTag returns 0 at end of input; a scalar tag that appears twice leaves the
      // later value in place.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // An unrecognised field is parsed into _unknownFields, so WriteTo can emit it again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            OwnerSerial = input.ReadInt32();
            break;
          }
          case 16: {
            SkillId = input.ReadInt32();
            break;
          }
          case 24: {
            TargetSerial = input.ReadInt32();
            break;
          }
          case 32: {
            SkillSerial = input.ReadInt32();
            break;
          }
          // Each tag-42 record appends one SkillResultInfo, so repeated records accumulate in
          // arrival order.
          case 42: {
            results_.AddEntriesFrom(input, _repeated_results_codec);
            break;
          }
        }
      }
    }

    private void ForceAot() {
      new Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ActiveInstanceSkillResult, int>();
      new Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ActiveInstanceSkillResult, int>();
      new Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ActiveInstanceSkillResult, int>();
      new Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ActiveInstanceSkillResult, int>();
      new Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ActiveInstanceSkillResult, pbc::RepeatedField<SkillResultInfo>>();
    }

  }

  #endregion

}

#endregion Designer generated code
