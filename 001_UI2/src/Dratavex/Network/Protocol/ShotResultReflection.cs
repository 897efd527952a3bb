#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

  /// <summary>Holder for reflection information generated from ShotResult.proto</summary>
  public static class ShotResultReflection {
    #region Descriptor
    /// <summary>File descriptor for ShotResult.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // C# runs the static constructor before the first access to any static member of this class.
      // This getter therefore never returns the field before it has been assigned. If construction
      // threw, every read here instead throws a TypeInitializationException that wraps the
      // original error, and it keeps throwing for the life of the app domain.
      get { return descriptor; }
    }
    /// <summary>
    /// In the shown code, only the static constructor writes this field, and it does so once. All
    /// reads go through the Descriptor property, so callers cannot observe a half-built value.
    /// </summary>
    private static pbr::FileDescriptor descriptor;
    /// <summary>
    /// The CLR runs this constructor at most once and blocks other threads that touch the class
    /// until it finishes, so no explicit locking is needed. It reads Vector2Reflection.Descriptor
    /// and SkillResultInfoReflection.Descriptor, which forces those classes to build their own
    /// descriptors first. That order matters because imported descriptors must already exist when
    /// this file's descriptor resolves its references to them. Any exception here leaves the class
    /// permanently unusable.
    /// </summary>
    static ShotResultReflection() {
      // string.Concat joins the quoted chunks into one base64 string before decoding, so the split
      // into chunks carries no meaning. Only the joined text has to be valid base64. Editing a
      // single chunk by hand can break the padding or the length, and Convert.FromBase64String
      // then throws a FormatException, which fails the whole static constructor. Even valid base64
      // that does not decode to a well-formed descriptor fails later, in FromGeneratedCode.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChBTaG90UmVzdWx0LnByb3RvGg1WZWN0b3IyLnByb3RvGhVTa2lsbFJlc3Vs",
            "dEluZm8ucHJvdG8ipxoKClNob3RSZXN1bHQSCwoDcGlkGAEgASgDEhUKDW1v",
            "bnN0ZXJTZXJpYWwYAiABKAUSKwoJcG9zaXRpb25zGAMgAygLMhguU2hvdFJl",
            "c3VsdC5Qb3NpdGlvbkluZm8SLwoLZnJlZXplSW5mb3MYBCADKAsyGi5TaG90",
            "UmVzdWx0Lk1vdmVGcmVlemVJbmZvEjMKD21vdmVFeHRlbmRJbmZvcxgFIAMo",
            "CzIaLlNob3RSZXN1bHQuTW92ZUV4dGVuZEluZm8SMQoIaGl0SW5mb3MYBiAD",
            "KAsyHy5TaG90UmVzdWx0Lk5vcm1hbEhpdERhbWFnZUluZm8SQQoUY29tYm9B",
            "Y3Rpb25BY3RpdmF0ZXMYByADKAsyIy5TaG90UmVzdWx0LkNvbWJvQWN0aW9u",
            "QWN0aXZhdGVJbmZvEj0KEmNvbWJvQWN0aW9uRXh0ZW5kcxgIIAMoCzIhLlNo",
            "b3RSZXN1bHQuQ29tYm9BY3Rpb25FeHRlbmRJbmZvEj0KEmNvbWJvQWN0aW9u",
            "RGFtYWdlcxgJIAMoCzIhLlNob3RSZXN1bHQuQ29tYm9BY3Rpb25EYW1hZ2VJ",
            "bmZvEjUKEG1vbnN0ZXJTeW5jSW5mb3MYCiADKAsyGy5TaG90UmVzdWx0Lk1v",
            "bnN0ZXJTeW5jSW5mbxI1ChBhY3RpdmVTa2lsbEluZm9zGAsgAygLMhsuU2hv",
            "dFJlc3VsdC5BY3RpdmVTa2lsbEluZm8SGQoRVGVhbVdoaXRlUmFnZU1vZGUY",
            "DCABKAgSGQoRVGVhbUJsYWNrUmFnZU1vZGUYDSABKAgSGgoSVGVhbVdoaXRl",
            "RmFpbnRUdXJuGA4gASgFEhoKElRlYW1CbGFja0ZhaW50VHVybhgPIAEoBRI5",
            "ChRhY3RpdmVUcmFwU2tpbGxJbmZvcxgQIAMoCzIbLlNob3RSZXN1bHQuQWN0",
            "aXZlU2tpbGxJbmZvEhsKE1RlYW1CbGFja1RyYXBGYWlsZWQYESABKAgSGwoT",
            "VGVhbVdoaXRlVHJhcEZhaWxlZBgSIAEoCBI9ChJzbGluZ0FjdGlvbkV4dGVu",
            "ZHMYEyADKAsyIS5TaG90UmVzdWx0LlNsaW5nQWN0aW9uRXh0ZW5kSW5mbxI9",
            "ChJzbGluZ0FjdGlvbkRhbWFnZXMYFCADKAsyIS5TaG90UmVzdWx0LlNsaW5n",
            "QWN0aW9uRGFtYWdlSW5mbxJBChRzbGluZ0FjdGlvbkFjdGl2YXRlcxgVIAMo",
            "CzIjLlNob3RSZXN1bHQuU2xpbmdBY3Rpb25BY3RpdmF0ZUluZm8SOwoRYXV0",
            "b0FjdGlvblJlc3VsdHMYFiADKAsyIC5TaG90UmVzdWx0LkF1dG9BY3Rpb25S",
            "ZXN1bHRJbmZvEjMKDHNraWxsUmVzdWx0cxgXIAMoCzIdLlNob3RSZXN1bHQu",
            "U2tpbGxSZXN1bHRzRW50cnkSJwoHc3VtbW9ucxgYIAMoCzIWLlNob3RSZXN1",
            "bHQuU3VtbW9uSW5mbxIWCg5kZXN0cm95U3VtbW9ucxgZIAMoBRJDChVzdW1t",
            "b25lckFjdGlvblJlc3VsdHMYGiADKAsyJC5TaG90UmVzdWx0LlN1bW1vbmVy",
            "QWN0aW9uUmVzdWx0SW5mbxIXCg9JbnRlcnZhbEFjdGlvbnMYGyADKAUSLQoK",
            "U2l0dWF0aW9ucxgcIAMoCzIZLlNob3RSZXN1bHQuU2l0dWF0aW9uSW5mbxp/",
            "CgxQb3NpdGlvbkluZm8SEgoKZnJhbWVDb3VudBgBIAEoBRITCgtvd25lclNl",
            "cmlhbBgCIAEoBRIaCghwb3NpdGlvbhgDIAEoCzIILlZlY3RvcjISGwoJZGly",
            "ZWN0aW9uGAQgASgLMgguVmVjdG9yMhINCgVzcGVlZBgFIAEoAhpaCg5Nb3Zl",
            "RnJlZXplSW5mbxITCgtvd25lclNlcmlhbBgBIAEoBRISCgpzdGFydEZyYW1l",
            "GAIgASgFEhAKCGVuZEZyYW1lGAMgASgFEg0KBXNwZWVkGAQgASgCGl4KDk1v",
            "dmVFeHRlbmRJbmZvEhMKC293bmVyU2VyaWFsGAEgASgFEhIKCmFjdGl2ZVR5",
            "cGUYAiABKAUSEgoKZnJhbWVDb3VudBgDIAEoBRIPCgdkYW1waW5nGAQgASgC",
            "Gn8KE05vcm1hbEhpdERhbWFnZUluZm8SEgoKZnJhbWVDb3VudBgBIAEoBRIU",
            "Cgx0YXJnZXRTZXJpYWwYAiABKAUSDgoGZGFtYWdlGAMgASgFEhIKCmJhY2tB",
            "dHRhY2sYBCABKAgSGgoIaGl0UG9pbnQYBSABKAsyCC5WZWN0b3IyGkMKF0Nv",
            "bWJvQWN0aW9uQWN0aXZhdGVJbmZvEhIKCmZyYW1lQ291bnQYASABKAUSFAoM",
            "dGFyZ2V0U2VyaWFsGAIgASgFGkMKF1NsaW5nQWN0aW9uQWN0aXZhdGVJbmZv",
            "EhIKCmZyYW1lQ291bnQYASABKAUSFAoMdGFyZ2V0U2VyaWFsGAIgASgFGoEB",
            "ChVDb21ib0FjdGlvbkV4dGVuZEluZm8SEgoKZnJhbWVDb3VudBgBIAEoBRIT",
            "Cgtvd25lclNlcmlhbBgCIAEoBRINCgVpbmRleBgDIAEoBRIUCgx0YXJnZXRT",
            "ZXJpYWwYBCABKAUSGgoIcG9zaXRpb24YBSABKAsyCC5WZWN0b3IyGnUKFUNv",
            "bWJvQWN0aW9uRGFtYWdlSW5mbxISCgpmcmFtZUNvdW50GAEgASgFEhMKC293",
            "bmVyU2VyaWFsGAIgASgFEg0KBWluZGV4GAMgASgFEhQKDHRhcmdldFNlcmlh",
            "bBgEIAEoBRIOCgZkYW1hZ2UYBSABKAUagQEKFVNsaW5nQWN0aW9uRXh0ZW5k",
            "SW5mbxISCgpmcmFtZUNvdW50GAEgASgFEhMKC293bmVyU2VyaWFsGAIgASgF",
            "Eg0KBWluZGV4GAMgASgFEhQKDHRhcmdldFNlcmlhbBgEIAEoBRIaCghwb3Np",
            "dGlvbhgFIAEoCzIILlZlY3RvcjIadQoVU2xpbmdBY3Rpb25EYW1hZ2VJbmZv",
            "EhIKCmZyYW1lQ291bnQYASABKAUSEwoLb3duZXJTZXJpYWwYAiABKAUSDQoF",
            "aW5kZXgYAyABKAUSFAoMdGFyZ2V0U2VyaWFsGAQgASgFEg4KBmRhbWFnZRgF",
            "IAEoBRpUChdOdW1iZXJBY3Rpb25SZXN1bHRQYXJhbRIMCgRUeXBlGAEgASgF",
            "Eg0KBUZyYW1lGAIgASgFEg0KBUluZGV4GAMgASgFEg0KBVBhcmFtGAQgASgC",
            "GlUKF0VudGl0eUFjdGlvblJlc3VsdFBhcmFtEgwKBFR5cGUYASABKAUSDQoF",
            "RnJhbWUYAiABKAUSDQoFSW5kZXgYAyABKAUSDgoGU2VyaWFsGAQgASgFGl8K",
            "GFZlY3RvcjJBY3Rpb25SZXN1bHRQYXJhbRIMCgRUeXBlGAEgASgFEg0KBUZy",
            "YW1lGAIgASgFEg0KBUluZGV4GAMgASgFEhcKBVBhcmFtGAQgASgLMgguVmVj",
            "dG9yMhrJAQoUQXV0b0FjdGlvblJlc3VsdEluZm8SOQoMTnVtYmVyUGFyYW1z",
            "GAEgAygLMiMuU2hvdFJlc3VsdC5OdW1iZXJBY3Rpb25SZXN1bHRQYXJhbRI5",
            "CgxFbnRpdHlQYXJhbXMYAiADKAsyIy5TaG90UmVzdWx0LkVudGl0eUFjdGlv",
            "blJlc3VsdFBhcmFtEjsKDVZlY3RvcjJQYXJhbXMYAyADKAsyJC5TaG90UmVz",
            "dWx0LlZlY3RvcjJBY3Rpb25SZXN1bHRQYXJhbRqFAQoPTW9uc3RlclN5bmNJ",
            "bmZvEg4KBnNlcmlhbBgBIAEoBRINCgVsZXZlbBgCIAEoBRIKCgJocBgDIAEo",
            "AhIOCgZzaGllbGQYBCABKAISGgoIcG9zaXRpb24YBSABKAsyCC5WZWN0b3Iy",
            "EhsKCWRpcmVjdGlvbhgGIAEoCzIILlZlY3RvcjIaPAoPQWN0aXZlU2tpbGxJ",
            "bmZvEg4KBnNlcmlhbBgBIAEoBRIKCgJpZBgCIAEoBRINCgVsZXZlbBgDIAEo",
            "BRqCAQoKU3VtbW9uSW5mbxITCgtvd25lclNlcmlhbBgBIAEoBRIOCgZzZXJp",
            "YWwYAiABKAUSCgoCaWQYAyABKAUSCgoCaHAYBCABKAUSGgoIcG9zaXRpb24Y",
            "BSABKAsyCC5WZWN0b3IyEhsKCWRpcmVjdGlvbhgGIAEoCzIILlZlY3RvcjIa",
            "QAoYU3VtbW9uZXJBY3Rpb25SZXN1bHRJbmZvEhQKDHRhcmdldFNlcmlhbBgB",
            "IAEoBRIOCgZkYW1hZ2UYAiABKAUaLAoNU2l0dWF0aW9uSW5mbxIMCgR0eXBl",
            "GAEgASgFEg0KBWZyYW1lGAIgASgFGkkKEVNraWxsUmVzdWx0c0VudHJ5EgsK",
            "A2tleRgBIAEoAxIjCgV2YWx1ZRgCIAEoCzIULlNraWxsUmVzdWx0SW5mb0xp",
            "c3Q6AjgBQhuqAhhDYXNwaWFuLk5ldHdvcmsuUHJvdG9jb2xiBnByb3RvMw=="));
      // FromGeneratedCode parses the bytes, resolves imports against the two-element dependency
      // array, and walks the GeneratedClrTypeInfo tree by position. The outer entry has no enums
      // (null) and one top-level message, ShotResult. Its 28 property names pair in order with its
      // 28 declared fields, so "Pid" binds to the first field and "Situations" to the last. The
      // null arguments mean no oneofs, no enums and, for the leaf entries, no nested messages. The
      // nested array holds 20 slots: 19 classes plus a trailing null for a nested message with no
      // CLR class, which keeps the positions aligned with the descriptor.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Dratavex.Network.Protocol.Vector2Reflection.Descriptor, global::Dratavex.Network.Protocol.SkillResultInfoReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult), global::Dratavex.Network.Protocol.ShotResult.Parser, new[]{ "Pid", "MonsterSerial", "Positions", "FreezeInfos", "MoveExtendInfos", "HitInfos", "ComboActionActivates", "ComboActionExtends", "ComboActionDamages", "MonsterSyncInfos", "ActiveSkillInfos", "TeamWhiteRageMode", "TeamBlackRageMode", "TeamWhiteFaintTurn", "TeamBlackFaintTurn", "ActiveTrapSkillInfos", "TeamBlackTrapFailed", "TeamWhiteTrapFailed", "SlingActionExtends", "SlingActionDamages", "SlingActionActivates", "AutoActionResults", "SkillResults", "Summons", "DestroySummons", "SummonerActionResults", "IntervalActions", "Situations" }, null, null, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.PositionInfo), global::Dratavex.Network.Protocol.ShotResult.Types.PositionInfo.Parser, new[]{ "FrameCount", "OwnerSerial", "Position", "Direction", "Speed" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.MoveFreezeInfo), global::Dratavex.Network.Protocol.ShotResult.Types.MoveFreezeInfo.Parser, new[]{ "OwnerSerial", "StartFrame", "EndFrame", "Speed" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.MoveExtendInfo), global::Dratavex.Network.Protocol.ShotResult.Types.MoveExtendInfo.Parser, new[]{ "OwnerSerial", "ActiveType", "FrameCount", "Damping" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.NormalHitDamageInfo), global::Dratavex.Network.Protocol.ShotResult.Types.NormalHitDamageInfo.Parser, new[]{ "FrameCount", "TargetSerial", "Damage", "BackAttack", "HitPoint" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionActivateInfo), global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionActivateInfo.Parser, new[]{ "FrameCount", "TargetSerial" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionActivateInfo), global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionActivateInfo.Parser, new[]{ "FrameCount", "TargetSerial" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionExtendInfo), global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionExtendInfo.Parser, new[]{ "FrameCount", "OwnerSerial", "Index", "TargetSerial", "Position" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionDamageInfo), global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionDamageInfo.Parser, new[]{ "FrameCount", "OwnerSerial", "Index", "TargetSerial", "Damage" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionExtendInfo), global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionExtendInfo.Parser, new[]{ "FrameCount", "OwnerSerial", "Index", "TargetSerial", "Position" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionDamageInfo), global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionDamageInfo.Parser, new[]{ "FrameCount", "OwnerSerial", "Index", "TargetSerial", "Damage" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.NumberActionResultParam), global::Dratavex.Network.Protocol.ShotResult.Types.NumberActionResultParam.Parser, new[]{ "Type", "Frame", "Index", "Param" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.EntityActionResultParam), global::Dratavex.Network.Protocol.ShotResult.Types.EntityActionResultParam.Parser, new[]{ "Type", "Frame", "Index", "Serial" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.Vector2ActionResultParam), global::Dratavex.Network.Protocol.ShotResult.Types.Vector2ActionResultParam.Parser, new[]{ "Type", "Frame", "Index", "Param" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.AutoActionResultInfo), global::Dratavex.Network.Protocol.ShotResult.Types.AutoActionResultInfo.Parser, new[]{ "NumberParams", "EntityParams", "Vector2Params" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.MonsterSyncInfo), global::Dratavex.Network.Protocol.ShotResult.Types.MonsterSyncInfo.Parser, new[]{ "Serial", "Level", "Hp", "Shield", "Position", "Direction" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.ActiveSkillInfo), global::Dratavex.Network.Protocol.ShotResult.Types.ActiveSkillInfo.Parser, new[]{ "Serial", "Id", "Level" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.SummonInfo), global::Dratavex.Network.Protocol.ShotResult.Types.SummonInfo.Parser, new[]{ "OwnerSerial", "Serial", "Id", "Hp", "Position", "Direction" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.SummonerActionResultInfo), global::Dratavex.Network.Protocol.ShotResult.Types.SummonerActionResultInfo.Parser, new[]{ "TargetSerial", "Damage" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.SituationInfo), global::Dratavex.Network.Protocol.ShotResult.Types.SituationInfo.Parser, new[]{ "Type", "Frame" }, null, null, null),
            null,
          })
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
