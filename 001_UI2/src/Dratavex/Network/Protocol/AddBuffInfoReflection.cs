/*
 * Builds, on first use, the file descriptor for two messages, BuffInfo and AddBuffInfo, from
 * embedded descriptor bytes, and exposes it through Descriptor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

  /// <summary>Holder for reflection information generated from AddBuffInfo.proto</summary>
  public static class AddBuffInfoReflection {

    /// <summary>
    /// Assigned once by the static constructor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    static AddBuffInfoReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChFBZGRCdWZmSW5mby5wcm90byJoCghCdWZmSW5mbxIUCgx0YXJnZXRTZXJp",
            "YWwYASABKAUSDgoGYnVmZklkGAIgASgJEhEKCWJ1ZmZMZXZlbBgDIAEoBRIS",
            "CgpzdGFja0NvdW50GAQgASgFEg8KB2lzUmVzZXQYBSABKAgiMQoLQWRkQnVm",
            "ZkluZm8SIgoPYWN0aXZlQnVmZkluZm9zGAEgAygLMgkuQnVmZkluZm9CG6oC",
            "GENhc3BpYW4uTmV0d29yay5Qcm90b2NvbGIGcHJvdG8z"));
      // The empty dependency array means this descriptor links to no other file. BuffInfo is
      // registered first and AddBuffInfo second, so MessageTypes[0] and MessageTypes[1] resolve to
      // them in that order. Each property name list follows field-number order.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.BuffInfo), global::Dratavex.Network.Protocol.BuffInfo.Parser, new[]{ "TargetSerial", "BuffId", "BuffLevel", "StackCount", "IsReset" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.AddBuffInfo), global::Dratavex.Network.Protocol.AddBuffInfo.Parser, new[]{ "ActiveBuffInfos" }, null, null, null)
          }));
    }
    #region Descriptor
    /// <summary>
    /// The first read runs the static constructor, so the value returned is already built.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    #endregion
  }
}

#endregion Designer generated code
