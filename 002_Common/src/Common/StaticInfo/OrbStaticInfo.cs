/*
 * Loads orb infos like any StaticInfo, then numbers them, for both text and binary files.
 */
using System.Collections.Generic;
using Common.StaticData;

namespace Common.StaticInfo
{
    public class OrbStaticInfo : StaticInfo<int, OrbInfo>
    {
        public OrbStaticInfo(string path) : base(path)
        {
        }

        protected override List<OrbInfo> Load(string filePath)
        {
            return Numbered(base.Load(filePath));
        }

        protected override List<OrbInfo> LoadBinary(string filePath)
        {
            return Numbered(base.LoadBinary(filePath));
        }

        private static List<OrbInfo> Numbered(List<OrbInfo> infos)
        {
            // Ids follow list order and replace any Id in the data, so the third orb gets 3. A
            // null list is returned unchanged.
            for (int i = 0; infos != null && i < infos.Count; i++)
            {
                infos[i].Id = i + 1;
            }

            return infos;
        }
    }
}
