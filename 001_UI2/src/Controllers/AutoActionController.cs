/*
 * Queues the results of an actor's auto action and replays them frame by frame. Init builds the
 * action object by reflection from the owner's AutoActionInfo and hands it a shared damage list.
 * Reserve queues result sets, and FixedUpdate activates the front one once its earliest frame is
 * reached, rebuilding the damage list from matching Numbers and Actors entries just before calling
 * Activate. TurnStart drops anything still queued.
 */
using System.Collections.Generic;

namespace Controllers
{

    /// <summary>
    /// 自動発動の判定データ
    /// </summary>
    public struct ActionExtendInfo
    {
        /// <summary>
        /// Frame and Index together identify an entry; ToString prints only these two fields.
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
        /// Copied from a Numbers entry and its matching Actors entry when the controller builds the
        /// damage list.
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
        /// Actors entries are paired with Numbers entries by equal Index and Frame; in this
        /// controller, Vectors only count toward the activation frame.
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

    /// <summary>
    /// Plays the owner's auto action, the class in Actions.AutoAction named like the class of the
    /// owner's AutoActionInfo. Each result reserved by a shot is activated at its earliest frame;
    /// its numbers are the damages, dealt to the actor of the same index and frame.
    /// </summary>
    public class AutoActionController
    {
        private readonly Actor _owner;
        private Actions.AutoAction.IAutoAction _action;
        /// <summary>
        /// Passed to the action at Init, then cleared and refilled in place before each Activate
        /// rather than replaced, so a reference taken at Init sees each new set.
        /// </summary>
        private readonly List<ActionDamageInfo> _damageInfos = new List<ActionDamageInfo>();
        /// <summary>
        /// First-in, first-out queue. Only the front entry is checked, so a later reserve with an
        /// earlier frame still waits behind it.
        /// </summary>
        private readonly List<AutoActionResultInfo> _reserves = new List<AutoActionResultInfo>();

        public AutoActionController(Actor owner)
        {
            _owner = owner;
        }

        public bool IsDoing
        {
            // Stays true while anything is queued, even before the action itself has started.
            get { return _reserves.Count > 0 || (_action != null && _action.IsDoing); }
        }

        public void Init()
        {
            var info = _owner.Info.AutoActionInfo;
            if (info == null)
                return;

            // Type.GetType with a namespace-qualified name and no assembly name looks only in the
            // calling assembly and the core library, so the action class must live there.
            var type = System.Type.GetType("Actions.AutoAction." + info.GetType().Name);
            if (type == null)
            {
                UnityEngine.Debug.LogError($"AutoAction not found, Id : {info.Id}, Type : {info.GetType().Name}");
                return;
            }

            // CreateInstance passes info as the only constructor argument, so the action class
            // needs a constructor that accepts its info type.
            _action = System.Activator.CreateInstance(type, info) as Actions.AutoAction.IAutoAction;
            _action.Init(_owner, _damageInfos);
        }

        public void Reserve(AutoActionResultInfo resultInfo)
        {
            // Without an action (no AutoActionInfo, or the type lookup failed), results are
            // dropped, so IsDoing stays false.
            if (_action == null)
                return;

            _reserves.Add(resultInfo);
        }

        public void FixedUpdate(int frameCount)
        {
            if (_action == null)
                return;

            // At most one reserve is activated per call.
            if (_reserves.Count > 0 && ActivateFrame(_reserves[0]) <= frameCount)
            {
                var resultInfo = _reserves[0];
                _reserves.RemoveAt(0);

                _damageInfos.Clear();
                foreach (var number in resultInfo.Numbers)
                {
                    // Find takes the first actor entry with the same Index and Frame as this
                    // number.
                    var target = resultInfo.Actors.Find(a => a.Index == number.Index && a.Frame == number.Frame);
                    // The cast truncates the float damage toward zero, e.g. 12.7 becomes 12.
                    _damageInfos.Add(new ActionDamageInfo
                    {
                        Frame = number.Frame,
                        Index = number.Index,
                        Target = target.Param,
                        Damage = (int)number.Param,
                    });
                }

                _action.Activate();
            }

            // Also runs on the activation frame, right after Activate.
            if (_action.IsDoing)
                _action.UpdateAction(frameCount);
        }

        public void TurnStart(bool isActiveTeam, bool isActiveTurn)
        {
            // Unplayed results from the previous turn are discarded, even when no action exists.
            _reserves.Clear();
            _action?.TurnStart(isActiveTeam, isActiveTurn);
        }

        /// <summary>
        /// Earliest frame among all entries, e.g. Numbers at 12 and 8 and one Actors entry at 10
        /// give 8. An entirely empty result gives 0, so it activates on any call with a frame count
        /// of 0 or more.
        /// </summary>
        private static int ActivateFrame(AutoActionResultInfo resultInfo)
        {
            int frame = int.MaxValue;
            resultInfo.Numbers.ForEach(p => frame = System.Math.Min(frame, p.Frame));
            resultInfo.Actors.ForEach(p => frame = System.Math.Min(frame, p.Frame));
            resultInfo.Vectors.ForEach(p => frame = System.Math.Min(frame, p.Frame));
            return frame == int.MaxValue ? 0 : frame;
        }
    }
}
