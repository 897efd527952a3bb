using System.Collections.Generic;

namespace Controllers
{

    /// <summary>
    /// 自動発動の判定データ
    /// </summary>
    public struct ActionExtendInfo
    {
        /// <summary>
        /// Frame at which the auto action fires; Index identifies which action it is.
        /// </summary>
        public int Frame;
        public int Index;

        public ActorBase Target;
        public UnityEngine.Vector3 Position;

        public override string ToString()
        {
            return string.Format(
                "Index : {0} " +
                "Frame : {1}",
                Index,
                Frame
            );
        }
    }

    /// <summary>
    /// 自動発動のダメージ等の適用に必要なデータ
    /// </summary>
    public struct ActionDamageInfo
    {
        /// <summary>
        /// Frame at which Damage is applied to Target.
        /// </summary>
        public int Frame;
        public int Index;

        /// <summary>
        /// ダメージ適用対象
        /// </summary>
        public ActorBase Target;
        public int Damage;

        public override string ToString()
        {
            return string.Format(
                "Index : {0} " +
                "Frame : {1}",
                Index,
                Frame
            );
        }
    }

    /// <summary>
    /// 自動発動の実行結果データ
    /// </summary>
    public class AutoActionResultInfo
    {
        /// <summary>
        /// 数値を持った変数
        /// </summary>
        public List<ActionParam<float>> Numbers = new List<ActionParam<float>>();
        /// <summary>
        /// Parameters of each value type are kept in separate lists.
        /// </summary>
        public List<ActionParam<ActorBase>> Actors = new List<ActionParam<ActorBase>>();
        public List<ActionParam<UnityEngine.Vector3>> Vectors = new List<ActionParam<UnityEngine.Vector3>>();
    }

    /// <summary>
    /// 奥義のダメージ等の適用に必要なデータ
    /// </summary>
    public class SkillDamageInfo
    {
        //ヒットアクター
        public ActorBase HitActor;
        //ダメージを与えるフレーム
        public int FrameCount;
        //ダメージ
        public float Damage;
    }
}
