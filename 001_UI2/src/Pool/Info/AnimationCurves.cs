/*
 * Asset type, created from the ScriptableObject/AnimationCurves menu, that holds tuning curves:
 * five named curves for fixed uses plus lists of curves tagged by a string Id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pool.Info
{
    [CreateAssetMenu(fileName = "AnimationCurves", menuName = "ScriptableObject/AnimationCurves")]
    public class AnimationCurves : ScriptableObject
    {
        public AnimationCurve SummonerSkillLookRotationCurve;
        public AnimationCurve ChangeSizeCurve;
        public AnimationCurve CapsuleFlyToSummonerSpeedCurve;
        public AnimationCurve GameStartZoomInCurve;
        public AnimationCurve GameEndZoomOutCurve;
        public List<MotionAnimation> MotionAnimations = new List<MotionAnimation>();
        public List<CameraZoom> CameraZooms = new List<CameraZoom>();
        public List<ParabolicHeight> ParabolicHeights = new List<ParabolicHeight>();
    }

    /// <summary>
    /// Serializable so that Unity shows and saves the list entries in the asset; each entry pairs a
    /// string Id with a curve.
    /// </summary>
    [Serializable]
    public class MotionAnimation
    {
        public string Id;
        public AnimationCurve Curve;
    }

    [Serializable]
    public class CameraZoom
    {
        public string Id;
        public AnimationCurve Curve;
    }

    [Serializable]
    public class ParabolicHeight
    {
        public string Id;
        public AnimationCurve Curve;
    }
}
