/*
 * Holds a ShotOwner actor and a list of (int, Vector3) direction point pairs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AI
{

    public class ShotPointData
    {
        public Actor ShotOwner = null;
        public List<Tuple<int, Vector3>> DirectionPoints = new List<Tuple<int, Vector3>>();
    }
}
