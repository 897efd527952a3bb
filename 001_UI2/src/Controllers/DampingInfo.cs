/*
 * Holds a speed, its elapsed time and the pair of damping speeds that bound how fast it slows.
 */
using UnityEngine;

namespace Controllers {

    public class DampingInfo {
        
        // スピード
        public float Speed;
        // 経過時間
        public float PassedTime;
        // 現在のダンピング値で減速される値
        public float MinDampingSpeed;
        // 現在のダンピング値で減速される値
        public float MaxDampingSpeed;
    }
}
