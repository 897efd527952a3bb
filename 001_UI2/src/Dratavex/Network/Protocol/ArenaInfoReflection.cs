/*
 * Declares the protobuf reflection metadata for ArenaInfo.proto by building one file descriptor
 * the first time the class is touched. The static constructor decodes the embedded serialized
 * descriptor. It links that descriptor to the already-built Vector2 and TeamType descriptors it
 * depends on. It then binds the descriptor's messages to the ArenaInfo CLR type and its nested
 * Monster, Skill and TeamContext types, so the library can read fields by name.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace Dratavex.Network.Protocol {

  /// <summary>Holder for reflection information generated from ArenaInfo.proto</summary>
  public static class ArenaInfoReflection {

    #region Descriptor
    /// <summary>File descriptor for ArenaInfo.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before the first access to Descriptor, so readers of the property never see the
    /// field unset.
    /// </summary>
    static ArenaInfoReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg9BcmVuYUluZm8ucHJvdG8aDVZlY3RvcjIucHJvdG8aDlRlYW1UeXBlLnBy",
            "b3RvIqAFCglBcmVuYUluZm8SDgoGcm9vbUlkGAEgASgFEhAKCG93bmVyUGlk",
            "GAIgASgEEikKCXRlYW1CbGFjaxgDIAEoCzIWLkFyZW5hSW5mby5UZWFtQ29u",
            "dGV4dBIpCgl0ZWFtV2hpdGUYBCABKAsyFi5BcmVuYUluZm8uVGVhbUNvbnRl",
            "eHQSGAoGQ2VudGVyGAUgASgLMgguVmVjdG9yMhIYCgZFeHRlbnMYBiABKAsy",
            "CC5WZWN0b3IyEhEKCU1hdGNoVHlwZRgHIAEoBRIRCgl0dXJuQ291bnQYCCAB",
            "KAUapgEKB01vbnN0ZXISCgoCaWQYASABKAUSDQoFbGV2ZWwYAiABKAUSEgoK",
            "bW9uc3RlclVpZBgDIAEoBRIXCgR0ZWFtGAQgASgOMgkuVGVhbVR5cGUSGwoJ",
            "ZGlyZWN0aW9uGAUgASgLMgguVmVjdG9yMhIaCghwb3NpdGlvbhgGIAEoCzII",
            "LlZlY3RvcjISCgoCaHAYByABKAISDgoGc2hpZWxkGAggASgCGiIKBVNraWxs",
            "EgoKAmlkGAEgASgFEg0KBWxldmVsGAIgASgFGvMBCgtUZWFtQ29udGV4dBIX",
            "CgR0ZWFtGAEgASgOMgkuVGVhbVR5cGUSEAoIbmlja05hbWUYAiABKAkSEwoL",
            "UGxheWVyTGV2ZWwYAyABKAUSJAoIc3VtbW9uZXIYBCABKAsyEi5BcmVuYUlu",
            "Zm8uTW9uc3RlchIkCghtb25zdGVycxgFIAMoCzISLkFyZW5hSW5mby5Nb25z",
            "dGVyEiAKBnNraWxscxgGIAMoCzIQLkFyZW5hSW5mby5Ta2lsbBISCgpBcmVu",
            "YVBvaW50GAcgASgFEhEKCWZhaW50VHVybhgIIAEoBRIPCgdjb3VudHJ5GAkg",
            "ASgJQhuqAhhDYXNwaWFuLk5ldHdvcmsuUHJvdG9jb2xiBnByb3RvMw=="));
      // The dependency array must list the Vector2 and TeamType descriptors, because ArenaInfo and
      // its nested types use those types for fields. Each name array gives the C# property names
      // for a message's fields in declaration order, and the nested GeneratedClrTypeInfo entries
      // must follow the order of the nested message types in the descriptor. A mismatch in either
      // order would attach names to the wrong fields or fail when the descriptor is built.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Dratavex.Network.Protocol.Vector2Reflection.Descriptor, global::Dratavex.Network.Protocol.TeamTypeReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ArenaInfo), global::Dratavex.Network.Protocol.ArenaInfo.Parser, new[]{ "RoomId", "OwnerPid", "TeamBlack", "TeamWhite", "Center", "Extens", "MatchType", "TurnCount" }, null, null, new pbr::GeneratedClrTypeInfo[] {
              new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ArenaInfo.Types.Monster), global::Dratavex.Network.Protocol.ArenaInfo.Types.Monster.Parser, new[]{ "Id", "Level", "MonsterUid", "Team", "Direction", "Position", "Hp", "Shield" }, null, null, null),
              new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ArenaInfo.Types.Skill), global::Dratavex.Network.Protocol.ArenaInfo.Types.Skill.Parser, new[]{ "Id", "Level" }, null, null, null),
              new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ArenaInfo.Types.TeamContext), global::Dratavex.Network.Protocol.ArenaInfo.Types.TeamContext.Parser, new[]{ "Team", "NickName", "PlayerLevel", "Summoner", "Monsters", "Skills", "ArenaPoint", "FaintTurn", "Country" }, null, null, null)})
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
#pragma warning restore 1591, 0612, 3021
