/*
 * Serializable pair of a cube's ConsumeGrade and level, as listed in the login data.
 */
using System;
using Common.Types;

namespace Net.WWW.Model {
    [Serializable]
    public class CubeModel {
        public ConsumeGrade Grade;
        public int Level;
    }     
}
