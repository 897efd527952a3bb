/*
 * Defines ActiveNextTurnSkill, a message with a skill id, the team whose turn is current, a list
 * of black turn serials, a list of white turn serials and a skill serial, along with the static
 * holder that builds its file descriptor. The holder's static constructor decodes the embedded
 * descriptor bytes once, links them with TeamTypeReflection's descriptor, and registers the
 * message class together with its parser and property names. The message's Descriptor property
 * reads entry 0 from that result. Writing follows field-number order: scalars are skipped at zero,
 * and both lists go out packed. The reader accepts each list in either packed or unpacked form,
 * and keeps unrecognised tags in _unknownFields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

  /// <summary>Holder for reflection information generated from ActiveNextTurnSkill.proto</summary>
  public static class ActiveNextTurnSkillReflection {

    /// <summary>
    /// Assigned once by the static constructor and only read through Descriptor afterwards.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs before the first access to any static member, so Descriptor never returns this field
    /// unset. TeamTypeReflection.Descriptor is passed as a dependency because CurrentTurnTeam is of
    /// type TeamType.
    /// </summary>
    static ActiveNextTurnSkillReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChlBY3RpdmVOZXh0VHVyblNraWxsLnByb3RvGg5UZWFtVHlwZS5wcm90byKT",
            "AQoTQWN0aXZlTmV4dFR1cm5Ta2lsbBIPCgdza2lsbElkGAEgASgFEiIKD2N1",
            "cnJlbnRUdXJuVGVhbRgCIAEoDjIJLlRlYW1UeXBlEhgKEGJsYWNrVHVyblNl",
            "cmlhbHMYAyADKAUSGAoQd2hpdGVUdXJuU2VyaWFscxgEIAMoBRITCgtza2ls",
            "bFNlcmlhbBgFIAEoBUIbqgIYQ2FzcGlhbi5OZXR3b3JrLlByb3RvY29sYgZw",
            "cm90bzM="));
      // The property name array follows field numbers 1 to 5. It lets reflection-based tools such
      // as JsonFormatter, which ToString uses, find the accessor for each field.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { TeamTypeReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ActiveNextTurnSkill), global::Dratavex.Network.Protocol.ActiveNextTurnSkill.Parser, new[]{ "SkillId", "CurrentTurnTeam", "BlackTurnSerials", "WhiteTurnSerials", "SkillSerial" }, null, null, null)
          }));
    }
    #region Descriptor
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    #endregion
  }
  #region Messages
  public sealed class ActiveNextTurnSkill : pb::IMessage<ActiveNextTurnSkill> {
    private static readonly pb::MessageParser<ActiveNextTurnSkill> _parser = new pb::MessageParser<ActiveNextTurnSkill>(() => new ActiveNextTurnSkill());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ActiveNextTurnSkill> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 is the only message registered by ActiveNextTurnSkillReflection.
      get { return global::Dratavex.Network.Protocol.ActiveNextTurnSkillReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ActiveNextTurnSkill() {
    }

    /// <summary>
    /// Scalars and the enum are copied by value, and both serial lists are cloned into new
    /// RepeatedField instances.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ActiveNextTurnSkill(ActiveNextTurnSkill other) : this() {
      skillId_ = other.skillId_;
      currentTurnTeam_ = other.currentTurnTeam_;
      blackTurnSerials_ = other.blackTurnSerials_.Clone();
      whiteTurnSerials_ = other.whiteTurnSerials_.Clone();
      skillSerial_ = other.skillSerial_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ActiveNextTurnSkill Clone() {
      return new ActiveNextTurnSkill(this);
    }

    /// <summary>Field number for the "skillId" field.</summary>
    public const int SkillIdFieldNumber = 1;
    private int skillId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int SkillId {
      get { return skillId_; }
      set {
        skillId_ = value;
      }
    }

    /// <summary>Field number for the "currentTurnTeam" field.</summary>
    public const int CurrentTurnTeamFieldNumber = 2;
    /// <summary>
    /// The enum defaults to 0. Zero is treated as unset, so it is neither written nor merged over
    /// an existing value.
    /// </summary>
    private TeamType currentTurnTeam_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TeamType CurrentTurnTeam {
      get { return currentTurnTeam_; }
      set {
        currentTurnTeam_ = value;
      }
    }

    /// <summary>Field number for the "blackTurnSerials" field.</summary>
    public const int BlackTurnSerialsFieldNumber = 3;
    /// <summary>
    /// Tag 26 is field 3 with wire type 2 (3 &lt;&lt; 3 | 2), so the list is written packed as one
    /// tag, one length and then each value as a varint. For example, [1, 2, 300] becomes tag 26,
    /// length 4, then 1 + 1 + 2 value bytes.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_blackTurnSerials_codec
        = pb::FieldCodec.ForInt32(26);
    private readonly pbc::RepeatedField<int> blackTurnSerials_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<int> BlackTurnSerials {
      get { return blackTurnSerials_; }
    }

    /// <summary>Field number for the "whiteTurnSerials" field.</summary>
    public const int WhiteTurnSerialsFieldNumber = 4;
    /// <summary>
    /// Tag 34 is field 4 packed (4 &lt;&lt; 3 | 2), encoded the same way as the black list.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_whiteTurnSerials_codec
        = pb::FieldCodec.ForInt32(34);
    private readonly pbc::RepeatedField<int> whiteTurnSerials_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<int> WhiteTurnSerials {
      get { return whiteTurnSerials_; }
    }

    /// <summary>Field number for the "skillSerial" field.</summary>
    public const int SkillSerialFieldNumber = 5;
    private int skillSerial_;
    /// <summary>
    /// 스킬 시리얼.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int SkillSerial {
      get { return skillSerial_; }
      set {
        skillSerial_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as ActiveNextTurnSkill);
    }

    /// <summary>
    /// Returns false for null and true for the same reference. The two serial lists must match
    /// entry by entry in the same order, so [1, 2] and [2, 1] are unequal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ActiveNextTurnSkill other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (SkillId != other.SkillId) return false;
      if (CurrentTurnTeam != other.CurrentTurnTeam) return false;
      if(!blackTurnSerials_.Equals(other.blackTurnSerials_)) return false;
      if(!whiteTurnSerials_.Equals(other.whiteTurnSerials_)) return false;
      if (SkillSerial != other.SkillSerial) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      if (SkillId != 0) hash ^= SkillId.GetHashCode();
      // The enum is hashed only when it is non-zero, which keeps the hash consistent with the
      // fields that actually get serialized.
      if (CurrentTurnTeam != 0) hash ^= CurrentTurnTeam.GetHashCode();
      hash ^= blackTurnSerials_.GetHashCode();
      hash ^= whiteTurnSerials_.GetHashCode();
      if (SkillSerial != 0) hash ^= SkillSerial.GetHashCode();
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
      if (SkillId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(SkillId);
      }
      if (CurrentTurnTeam != 0) {
        output.WriteRawTag(16);
        // Tag 16 is field 2 as a varint, and the enum is written as its underlying int value.
        output.WriteEnum((int) CurrentTurnTeam);
      }
      // An empty list writes nothing; otherwise each list is emitted as a single packed record.
      blackTurnSerials_.WriteTo(output, _repeated_blackTurnSerials_codec);
      whiteTurnSerials_.WriteTo(output, _repeated_whiteTurnSerials_codec);
      if (SkillSerial != 0) {
        // Tag 40 is field 5 as a varint (5 << 3 | 0). It is written after the lists so the output
        // stays in field-number order.
        output.WriteRawTag(40);
        output.WriteInt32(SkillSerial);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (SkillId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SkillId);
      }
      if (CurrentTurnTeam != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) CurrentTurnTeam);
      }
      // A packed list's size covers its tag, its length prefix and its value bytes, and an empty
      // list adds 0.
      size += blackTurnSerials_.CalculateSize(_repeated_blackTurnSerials_codec);
      size += whiteTurnSerials_.CalculateSize(_repeated_whiteTurnSerials_codec);
      if (SkillSerial != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SkillSerial);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Merging the same message twice duplicates every serial, because both lists are appended
    /// rather than replaced. Non-zero scalars and the enum overwrite, while zeros in other are
    /// ignored.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ActiveNextTurnSkill other) {
      if (other == null) {
        return;
      }
      if (other.SkillId != 0) {
        SkillId = other.SkillId;
      }
      if (other.CurrentTurnTeam != 0) {
        CurrentTurnTeam = other.CurrentTurnTeam;
      }
      blackTurnSerials_.Add(other.blackTurnSerials_);
      whiteTurnSerials_.Add(other.whiteTurnSerials_);
      if (other.SkillSerial != 0) {
        SkillSerial = other.SkillSerial;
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
            SkillId = input.ReadInt32();
            break;
          }
          case 16: {
            // The cast has no range check, so an enum number that TeamType does not define is
            // stored as is.
            currentTurnTeam_ = (TeamType) input.ReadEnum();
            break;
          }
          // Tag 26 is the packed form and 24 (3 << 3 | 0) is a single unpacked value.
          // AddEntriesFrom handles both, so either encoding from the sender fills the same list.
          case 26:
          case 24: {
            blackTurnSerials_.AddEntriesFrom(input, _repeated_blackTurnSerials_codec);
            break;
          }
          // Tags 34 and 32 are the packed and unpacked forms of field 4, handled the same way as
          // the black list.
          case 34:
          case 32: {
            whiteTurnSerials_.AddEntriesFrom(input, _repeated_whiteTurnSerials_codec);
            break;
          }
          case 40: {
            SkillSerial = input.ReadInt32();
            break;
          }
        }
      }
    }

    private void ForceAot() {
      new Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ActiveNextTurnSkill, int>();
      new Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ActiveNextTurnSkill, TeamType>();
      new Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ActiveNextTurnSkill, pbc::RepeatedField<int>>();
      new Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ActiveNextTurnSkill, pbc::RepeatedField<int>>();
      new Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ActiveNextTurnSkill, int>();
    }

  }

  #endregion

}

#endregion Designer generated code
