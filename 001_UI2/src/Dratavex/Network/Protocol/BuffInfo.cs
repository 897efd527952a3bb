/*
 * Holds two protobuf messages that carry buff state: BuffInfo, a flat record of five scalar
 * fields, and AddBuffInfo, which wraps a repeated list of BuffInfo. Both follow proto3 rules, so a
 * field at its default (0, empty string or false) is never written and never copied by a merge.
 * The wire readers keep any tag they do not recognise in _unknownFields, and WriteTo emits those
 * bytes again. Both messages take their descriptors by index from AddBuffInfoReflection, so that
 * file's message order must stay BuffInfo first and AddBuffInfo second.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Dratavex.Network.Protocol {

  #region Messages
  /// <summary>
  /// 버프 정보
  /// </summary>
  public sealed class BuffInfo : pb::IMessage<BuffInfo> {
    /// <summary>
    /// Holds bytes for field tags this class does not know. It stays null until one is read or
    /// merged in.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BuffInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BuffInfo(BuffInfo other) : this() {
      // The five scalar fields can be copied by assignment. Unknown fields go through
      // UnknownFieldSet.Clone, so the copy keeps them for re-serialisation.
      targetSerial_ = other.targetSerial_;
      buffId_ = other.buffId_;
      buffLevel_ = other.buffLevel_;
      stackCount_ = other.stackCount_;
      isReset_ = other.isReset_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BuffInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 ties this class to the first message type in AddBuffInfoReflection's descriptor.
      // Reordering messages there would hand this class the wrong descriptor.
      get { return global::Dratavex.Network.Protocol.AddBuffInfoReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BuffInfo Clone() {
      return new BuffInfo(this);
    }

    /// <summary>Field number for the "targetSerial" field.</summary>
    public const int TargetSerialFieldNumber = 1;
    private int targetSerial_;
    /// <summary>
    /// 버프를 가진 entity의 serial
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TargetSerial {
      get { return targetSerial_; }
      set {
        targetSerial_ = value;
      }
    }

    /// <summary>Field number for the "buffId" field.</summary>
    public const int BuffIdFieldNumber = 2;
    /// <summary>
    /// Starts as an empty string rather than null, so the Length checks in WriteTo, CalculateSize,
    /// GetHashCode and MergeFrom never dereference null.
    /// </summary>
    private string buffId_ = "";
    /// <summary>
    /// 버프 id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string BuffId {
      get { return buffId_; }
      set {
        // Rejects null with an exception, which keeps the field's non-null invariant. Clear the
        // field by assigning "".
        buffId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "buffLevel" field.</summary>
    public const int BuffLevelFieldNumber = 3;
    private int buffLevel_;
    /// <summary>
    /// 버프 레벨
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int BuffLevel {
      get { return buffLevel_; }
      set {
        buffLevel_ = value;
      }
    }

    /// <summary>Field number for the "stackCount" field.</summary>
    public const int StackCountFieldNumber = 4;
    private int stackCount_;
    /// <summary>
    /// 버프 스택
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int StackCount {
      get { return stackCount_; }
      set {
        stackCount_ = value;
      }
    }

    /// <summary>Field number for the "isReset" field.</summary>
    public const int IsResetFieldNumber = 5;
    private bool isReset_;
    /// <summary>
    /// 리셋 여부
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsReset {
      get { return isReset_; }
      set {
        isReset_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as BuffInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(BuffInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared in field-number order using value equality. For BuffId this means
      // ordinal string comparison.
      if (TargetSerial != other.TargetSerial) return false;
      if (BuffId != other.BuffId) return false;
      if (BuffLevel != other.BuffLevel) return false;
      if (StackCount != other.StackCount) return false;
      if (IsReset != other.IsReset) return false;
      // Two messages with equal known fields still differ if they carried different unrecognised
      // data.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts from 1 and XORs in only the non-default fields. Default fields are also skipped on
      // the wire, so an equal message gives an equal hash whether a field was set explicitly or
      // left at its default.
      int hash = 1;
      if (TargetSerial != 0) hash ^= TargetSerial.GetHashCode();
      if (BuffId.Length != 0) hash ^= BuffId.GetHashCode();
      if (BuffLevel != 0) hash ^= BuffLevel.GetHashCode();
      if (StackCount != 0) hash ^= StackCount.GetHashCode();
      if (IsReset != false) hash ^= IsReset.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag byte is the field number shifted left by three, combined with the wire type. For
      // TargetSerial that is 1<<3|0 = 8 (varint). For BuffId it is 2<<3|2 = 18 (length-delimited),
      // and the others give 24, 32 and 40. Fields at their default are left out, so an all-default
      // message writes nothing.
      if (TargetSerial != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(TargetSerial);
      }
      if (BuffId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(BuffId);
      }
      if (BuffLevel != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(BuffLevel);
      }
      if (StackCount != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(StackCount);
      }
      if (IsReset != false) {
        output.WriteRawTag(40);
        output.WriteBool(IsReset);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must add up exactly what WriteTo emits. Each present field costs one tag byte plus its
      // encoded value. For example, TargetSerial = 300 takes a 2-byte varint, giving 3. BuffId
      // "abc" takes 1 length byte plus 3, plus the tag, giving 5. A negative int32 is encoded in
      // 10 bytes.
      int size = 0;
      if (TargetSerial != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetSerial);
      }
      if (BuffId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(BuffId);
      }
      if (BuffLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BuffLevel);
      }
      if (StackCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(StackCount);
      }
      if (IsReset != false) {
        // A bool is a single varint byte, so a set IsReset always costs exactly one tag byte plus
        // one.
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(BuffInfo other) {
      // A null source is ignored rather than rejected.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite this instance. Merging a source whose StackCount is 0
      // leaves this StackCount unchanged, so a merge cannot reset a field to 0, "" or false.
      if (other.TargetSerial != 0) {
        TargetSerial = other.TargetSerial;
      }
      if (other.BuffId.Length != 0) {
        BuffId = other.BuffId;
      }
      if (other.BuffLevel != 0) {
        BuffLevel = other.BuffLevel;
      }
      if (other.StackCount != 0) {
        StackCount = other.StackCount;
      }
      if (other.IsReset != false) {
        IsReset = other.IsReset;
      }
      // Adds the source's unknown fields to this message's set.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads tags until ReadTag returns 0, which marks the end of the input. When a scalar tag
      // appears more than once, the last value read wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags, including a known field number sent with an unexpected wire type,
            // are stored with their data instead of being dropped. That lets newer senders' fields
            // survive a read-write round trip.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // Case labels are the same raw tag values that WriteTo emits, so both methods must
          // change together if a field number or type changes.
          case 8: {
            TargetSerial = input.ReadInt32();
            break;
          }
          case 18: {
            BuffId = input.ReadString();
            break;
          }
          case 24: {
            BuffLevel = input.ReadInt32();
            break;
          }
          case 32: {
            StackCount = input.ReadInt32();
            break;
          }
          case 40: {
            IsReset = input.ReadBool();
            break;
          }
        }
      }
    }
    /// <summary>
    /// Builds a ReflectionHelper for the message and each field's CLR type in field order: int,
    /// string, int, int, bool.
    /// </summary>
    private void ForceAot() { new pb::Reflection.ReflectionUtil.ReflectionHelper<BuffInfo, int>(); new pb::Reflection.ReflectionUtil.ReflectionHelper<BuffInfo, string>(); new pb::Reflection.ReflectionUtil.ReflectionHelper<BuffInfo, int>(); new pb::Reflection.ReflectionUtil.ReflectionHelper<BuffInfo, int>(); new pb::Reflection.ReflectionUtil.ReflectionHelper<BuffInfo, bool>(); }
    /// <summary>
    /// The factory gives Parser an empty BuffInfo, which it then fills through MergeFrom from the
    /// input.
    /// </summary>
    private static readonly pb::MessageParser<BuffInfo> _parser = new pb::MessageParser<BuffInfo>(() => new BuffInfo());
  }

  /// <summary>
  /// 버프들
  /// </summary>
  public sealed class AddBuffInfo : pb::IMessage<AddBuffInfo> {
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AddBuffInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AddBuffInfo(AddBuffInfo other) : this() {
      // The list is cloned rather than shared, so adding to or removing from the copy's list does
      // not change the original's list.
      activeBuffInfos_ = other.activeBuffInfos_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AddBuffInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 assumes AddBuffInfo is the second message type in AddBuffInfoReflection's
      // descriptor.
      get { return global::Dratavex.Network.Protocol.AddBuffInfoReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AddBuffInfo Clone() {
      return new AddBuffInfo(this);
    }

    /// <summary>Field number for the "activeBuffInfos" field.</summary>
    public const int ActiveBuffInfosFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 with wire type 2. Each BuffInfo is written as its own length-delimited
    /// entry under that tag, and Parser rebuilds it on read.
    /// </summary>
    private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.BuffInfo> _repeated_activeBuffInfos_codec
        = pb::FieldCodec.ForMessage(10, global::Dratavex.Network.Protocol.BuffInfo.Parser);
    /// <summary>
    /// Readonly with no setter, so callers change the contents through the list itself, and the
    /// list is never null.
    /// </summary>
    private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.BuffInfo> activeBuffInfos_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.BuffInfo>();
    /// <summary>
    /// 버프 정보
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Dratavex.Network.Protocol.BuffInfo> ActiveBuffInfos {
      get { return activeBuffInfos_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as AddBuffInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AddBuffInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares count and elements in order, using BuffInfo.Equals for
      // each element.
      if(!activeBuffInfos_.Equals(other.activeBuffInfos_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      hash ^= activeBuffInfos_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty list writes nothing. Otherwise each element goes out as tag 10, its length, and
      // its bytes.
      activeBuffInfos_.WriteTo(output, _repeated_activeBuffInfos_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += activeBuffInfos_.CalculateSize(_repeated_activeBuffInfos_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AddBuffInfo other) {
      if (other == null) {
        return;
      }
      // Repeated fields are appended, not replaced. Merging a source with two buffs into a message
      // holding three leaves five.
      activeBuffInfos_.Add(other.activeBuffInfos_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // Each occurrence of tag 10 adds one parsed BuffInfo to the end of the list. Entries
          // that arrive spread through the stream are therefore collected in the order they
          // appear.
          case 10: {
            activeBuffInfos_.AddEntriesFrom(input, _repeated_activeBuffInfos_codec);
            break;
          }
        }
      }
    }
    private void ForceAot() { new pb::Reflection.ReflectionUtil.ReflectionHelper<AddBuffInfo, pbc::RepeatedField<global::Dratavex.Network.Protocol.BuffInfo>>(); }
    private static readonly pb::MessageParser<AddBuffInfo> _parser = new pb::MessageParser<AddBuffInfo>(() => new AddBuffInfo());
  }

  #endregion

}

#endregion Designer generated code
#pragma warning restore 1591, 0612, 3021
