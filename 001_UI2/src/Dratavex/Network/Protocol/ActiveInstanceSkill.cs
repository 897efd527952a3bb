// DO NOT EDIT! 
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

  /// <summary>Holder for reflection information generated from ActiveInstantSkill.proto</summary>
  public static class ActiveInstantSkillReflection {
    #region Descriptor
    private static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }

    static ActiveInstantSkillReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChhBY3RpdmVJbnN0YW50U2tpbGwucHJvdG8aFVNraWxsUmVzdWx0SW5mby5w",
            "cm90byJdChNBY3RpdmVJbnN0YW5jZVNraWxsEgsKA3BpZBgBIAEoAxITCgtv",
            "d25lclNlcmlhbBgCIAEoBRIPCgdza2lsbElkGAMgASgFEhMKC2VuZW15U2Vy",
            "aWFsGAQgASgFIo8BChlBY3RpdmVJbnN0YW5jZVNraWxsUmVzdWx0EhMKC293",
            "bmVyU2VyaWFsGAEgASgFEg8KB3NraWxsSWQYAiABKAUSFAoMdGFyZ2V0U2Vy",
            "aWFsGAMgASgFEhMKC3NraWxsU2VyaWFsGAQgASgFEiEKB1Jlc3VsdHMYBSAD",
            "KAsyEC5Ta2lsbFJlc3VsdEluZm9CG6oCGENhc3BpYW4uTmV0d29yay5Qcm90",
            "b2NvbGIGcHJvdG8z"));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Dratavex.Network.Protocol.SkillResultInfoReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ActiveInstanceSkill), global::Dratavex.Network.Protocol.ActiveInstanceSkill.Parser, new[]{ "Pid", "OwnerSerial", "SkillId", "EnemySerial" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ActiveInstanceSkillResult), global::Dratavex.Network.Protocol.ActiveInstanceSkillResult.Parser, new[]{ "OwnerSerial", "SkillId", "TargetSerial", "SkillSerial", "Results" }, null, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class ActiveInstanceSkill : pb::IMessage<ActiveInstanceSkill> {
    private static readonly pb::MessageParser<ActiveInstanceSkill> _parser = new pb::MessageParser<ActiveInstanceSkill>(() => new ActiveInstanceSkill());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActiveInstanceSkill() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActiveInstanceSkill(ActiveInstanceSkill other) : this() {
      pid_ = other.pid_;
      ownerSerial_ = other.ownerSerial_;
      skillId_ = other.skillId_;
      enemySerial_ = other.enemySerial_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ActiveInstanceSkill> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Dratavex.Network.Protocol.ActiveInstantSkillReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActiveInstanceSkill Clone() {
      return new ActiveInstanceSkill(this);
    }

    public const int PidFieldNumber = 1;
    private long pid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Pid {
      get { return pid_; }
      set {
        pid_ = value;
      }
    }

    public const int OwnerSerialFieldNumber = 2;
    private int ownerSerial_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int OwnerSerial {
      get { return ownerSerial_; }
      set {
        ownerSerial_ = value;
      }
    }

    public const int SkillIdFieldNumber = 3;
    private int skillId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SkillId {
      get { return skillId_; }
      set {
        skillId_ = value;
      }
    }

    public const int EnemySerialFieldNumber = 4;
    private int enemySerial_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EnemySerial {
      get { return enemySerial_; }
      set {
        enemySerial_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ActiveInstanceSkill);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ActiveInstanceSkill other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Pid != other.Pid) return false;
      if (OwnerSerial != other.OwnerSerial) return false;
      if (SkillId != other.SkillId) return false;
      if (EnemySerial != other.EnemySerial) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Pid != 0L) hash ^= Pid.GetHashCode();
      if (OwnerSerial != 0) hash ^= OwnerSerial.GetHashCode();
      if (SkillId != 0) hash ^= SkillId.GetHashCode();
      if (EnemySerial != 0) hash ^= EnemySerial.GetHashCode();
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
      if (Pid != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Pid);
      }
      if (OwnerSerial != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(OwnerSerial);
      }
      if (SkillId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(SkillId);
      }
      if (EnemySerial != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(EnemySerial);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Pid != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Pid);
      }
      if (OwnerSerial != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(OwnerSerial);
      }
      if (SkillId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SkillId);
      }
      if (EnemySerial != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(EnemySerial);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ActiveInstanceSkill other) {
      if (other == null) {
        return;
      }
      if (other.Pid != 0L) {
        Pid = other.Pid;
      }
      if (other.OwnerSerial != 0) {
        OwnerSerial = other.OwnerSerial;
      }
      if (other.SkillId != 0) {
        SkillId = other.SkillId;
      }
      if (other.EnemySerial != 0) {
        EnemySerial = other.EnemySerial;
      }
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
          case 8: {
            Pid = input.ReadInt64();
            break;
          }
          case 16: {
            OwnerSerial = input.ReadInt32();
            break;
          }
          case 24: {
            SkillId = input.ReadInt32();
            break;
          }
          case 32: {
            EnemySerial = input.ReadInt32();
            break;
          }
        }
      }
    }

    #region Extensions

    private void ForceAot() {
      new pbr::ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ActiveInstanceSkill, long>();
      new pbr::ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ActiveInstanceSkill, int>();
      new pbr::ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ActiveInstanceSkill, int>();
      new pbr::ReflectionUtil.ReflectionHelper<global::Dratavex.Network.Protocol.ActiveInstanceSkill, int>();
    }
    #endregion
  }
  #endregion
}
