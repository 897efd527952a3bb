/*
 * Singleton that loads the shared AnimationCurves asset once, in Init.
 */
using UnityEngine;
using Pool.Info;
using Utility;

namespace Pool
{
    public class ScriptableObjectSharer : SingletonMonoBehaviour<ScriptableObjectSharer>
    {
        private ScriptableObject<AnimationCurves> _animationCurves;
        /// <summary>
        /// Reading this before Init throws NullReferenceException, because the holder is only
        /// created there.
        /// </summary>
        public AnimationCurves AnimationCurves { get { return _animationCurves.Get(); } }

        public override void Init()
        {
            _animationCurves = new ScriptableObject<AnimationCurves>();
            _animationCurves.Init("static_data/common:ScriptableObject/AnimationCurves");
        }
    }
}
