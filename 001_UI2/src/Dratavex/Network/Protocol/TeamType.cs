/*
 * Protobuf team enum. Black is 0, so a message with no team set decodes as Black.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pbr = global::Google.Protobuf.Reflection;

namespace Dratavex.Network.Protocol {
  #region Enums
  public enum TeamType {
    [pbr::OriginalName("Black")] Black = 0,
    [pbr::OriginalName("White")] White = 1,
  }

  #endregion
}
