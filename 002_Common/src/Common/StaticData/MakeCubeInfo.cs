/*
 * Elixir consumption entries for making cubes. The list starts empty, not null.
 */
using System;
using System.Collections.Generic;

namespace Common.StaticData
{
    [Serializable]
    public class MakeCubeInfo
    {
        public List<ConsumeElixirInfo> ConsumeElixirInfos = new List<ConsumeElixirInfo>();
    }
}
