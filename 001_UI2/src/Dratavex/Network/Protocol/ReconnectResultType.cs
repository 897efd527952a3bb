/*
 * Protobuf enum for the outcome of a reconnect. Success is 0, the value an absent enum field
 * decodes to.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pbr = global::Google.Protobuf.Reflection;

namespace Dratavex.Network.Protocol {
  #region Enums
  /// <summary>
  /// 재접속 과정시 필요권 상태
  /// </summary>
  public enum ReconnectResultType {
    /// <summary>
    /// OriginalName keeps the schema name, which protobuf reflection and JSON formatting use.
    /// </summary>
    [pbr::OriginalName("Success")] Success = 0,
    [pbr::OriginalName("NeedAuth")] NeedAuth = 1,
  }

  #endregion
}
