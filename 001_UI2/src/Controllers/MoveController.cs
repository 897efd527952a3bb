/*
 * Replays a precomputed movement path for one actor frame by frame. Go splits a ShotResult's
 * positions, freeze windows and extend entries by owner serial. It keeps this actor's waypoints
 * and hands the rest to each other monster's controller through Reserve, SetFreezeInfo and
 * SetExtendInfo. UpdateMove snaps to each waypoint on its frame; between waypoints it advances
 * along the last direction, either on a height curve for a parabolic move in the active turn or
 * with damping that slows it. Freeze windows scale the step, extend entries switch the active type
 * and damping, and reaching the last waypoint calls Arrived and swaps the trail for the shot end
 * effect.
 */
using System.Collections.Generic;
using Cameras;
using Dratavex.Network.Protocol;
using Common.Simulation;
using Common.StaticData;
using Common.StaticInfo;
using Common.Types;
using TeamType = Common.Types.TeamType;
using DG.Tweening;
using Effect;
using UnityEngine;

namespace Controllers {

    public class MoveController {

        private Actor _actor;

        /// <summary>
        /// Set from each waypoint and lowered by damping between waypoints; while it is 0 the actor
        /// does not move.
        /// </summary>
        private float _speed;
        /// <summary>
        /// Fixed damping from the latest extend entry; 0 or less means damping is derived from the
        /// current speed.
        /// </summary>
        private float _dampingSpeed;

        /// <summary>
        /// _towardDir is the facing and _moveDir the travel direction; facing follows travel only
        /// while unlocked and the active type is Owner or Pushing.
        /// </summary>
        private Vector3 _towardDir;
        private Vector3 _moveDir;

        /// <summary>
        /// Waypoints and the index of the next one to reach; Reserve swaps in a list built by
        /// another controller's Go.
        /// </summary>
        private List<PositionInfo> _positionInfos;
        private int _positionIndex;
        
        /// <summary>
        /// Freeze and extend lists are walked forward through their indexes, so their entries are
        /// expected in ascending frame order.
        /// </summary>
        private List<MoveFreezeInfo> _freezeInfos;
        private int _freezeIndex;

        private List<MoveExtendInfo> _extendInfos;
        private int _extendIndex;

        /// <summary>
        /// Last ally reported by a sweep, so the ally hit effect plays once per ally in a row; only
        /// Go resets it.
        /// </summary>
        private Actor _lastHitOurTeam;
        /// <summary>
        /// 0 means no trail is tracked; AttachTrailEffect does nothing while this is nonzero.
        /// </summary>
        private int _trailEffectSerial;
        private float _minDampingSpeed;
        private float _maxDampingSpeed;

        /// <summary>
        /// Toggled on every UpdateMove call and reset to true at each waypoint, so speed-based
        /// damping applies only on every other frame between waypoints.
        /// </summary>
        private bool _nextTurnDamping;

        /// <summary>
        /// Owner for the actor that ran Go, and Undefined for actors given waypoints by Reserve
        /// until an extend entry changes it.
        /// </summary>
        private MoveActiveType _activeType = MoveActiveType.Undefined;
        
        /// <summary>
        /// Height curve object, present only while the move info is a ParabolicInfo.
        /// </summary>
        private Utility.AnimationCurve _heightGraph;

        private int _moveId;
        public int MoveId {
            get { return _moveId; }
            set { 
                // Setting the same id keeps the current graph. A new id always discards the old
                // graph and loads a new one only for a parabolic move.
                if(_moveId != value) {
                    _moveId = value;
                    if(_heightGraph != null) {
                        Object.Destroy(_heightGraph.gameObject);
                        _heightGraph = null;
                    }

                    if(StaticInfo is ParabolicInfo) {
                        var info = StaticInfo as ParabolicInfo;
                        var graphPrefab = BundleManager.Load<GameObject>(info.HeightGraphPrefabPath);
                        var graphObj = Object.Instantiate(graphPrefab);
                        // Parented at local zero so the graph object moves with the actor.
                        graphObj.transform.parent = _actor.transform;
                        graphObj.transform.localPosition = Vector3.zero;
                        _heightGraph = graphObj.GetComponent<Utility.AnimationCurve>();
                    }
                }
            }
        }

        /// <summary>
        /// this.moveIdから対応するStaticInfoを返す
        /// </summary>
        public MoveInfo StaticInfo {
            // Looked up on every access, so it always matches the current MoveId.
            get { return StaticInfoManager.Instance.MoveInfos[MoveId]; }
        }

        public Vector3 TowardDir {
            get { return _towardDir; }
            set {
                // Writes through this property are ignored while locked.
                if(!LockDirection) {
                    _towardDir = value;
                } 
            }
        }

        /// <summary>
        /// 方向変更をロックする
        /// </summary>
        public bool LockDirection { get; set; }
        
        public bool IsMoving {
            // True from the first pending waypoint until the last one is reached or TurnChanged
            // clears the list.
            get { return _positionInfos != null && _positionIndex < _positionInfos.Count; }
        }

        public float Speed {
            get { return _speed; }
        }
        
        public MoveController(Actor actor) {
            _actor = actor;
        }

        public void Init() {
            _towardDir = Vector3.forward;
            // Black faces +z and White −z; any other team keeps the +z default.
            if(_actor.Team == TeamType.Black) {
                _towardDir = Vector3.forward;
            }else if(_actor.Team == TeamType.White) {
                _towardDir = Vector3.back;
            }
            _moveDir = _towardDir;

            _positionInfos = new List<PositionInfo>();
            _positionIndex = 0;

            // Assigning MoveId here also creates the height graph when the move is parabolic.
            MoveId = System.Convert.ToInt32(_actor.Info.ActorInfo.MoveInfoId);
            _trailEffectSerial = 0;
        }

        public void Go(ShotResult shotResult) {
            // Read before the count check, so these update even when Go returns early.
            _minDampingSpeed = this.StaticInfo.MinDampingSpeed;
            _maxDampingSpeed = this.StaticInfo.MaxDampingSpeed;

            // 未確定だが、プレイヤーと自分以外の座標情報があるはず
            if(shotResult.Positions.Count < 2) {
                return;
            }

            // Reset before parsing, so a new shot starts from its first waypoint with no inherited
            // damping or ally hit.
            _lastHitOurTeam = null;
            _positionIndex = 0;
            _positionInfos.Clear();
            _dampingSpeed = 0;
            _nextTurnDamping = true;
            // Set before AttachTrailEffect, so the shooter gets the shot trail rather than the
            // pushed one.
            _activeType = MoveActiveType.Owner;
            _actor.AnimationController?.Shot();

            AttachTrailEffect();

            var otherMonsterInfos = new Dictionary<Actor, List<PositionInfo>>();

            // 今回ターンの座標情報から自分の座標情報とそれ以外を取得する
            for(int i=0; i<shotResult.Positions.Count; ++i) {
                var p = shotResult.Positions[i];
                // Input positions are 2D: X maps to world X, Y maps to world Z, and the height is
                // 0.
                var posInfo = new PositionInfo() {
                    FrameCount = p.FrameCount,
                    Position = new Vector3(p.Position.X, 0, p.Position.Y),
                    Direction = new Vector3(p.Direction.X, 0, p.Direction.Y),
                    Speed = p.Speed
                };

                // Positions for other monsters are grouped per actor; positions whose serial is
                // not found are skipped.
                if (p.OwnerSerial != _actor.Serial) {
                    var target = _actor.GetActorContainer().GetMonster(p.OwnerSerial);
                    if (target == null) {
                        continue;
                    }
                    if (!otherMonsterInfos.ContainsKey(target)) {
                        otherMonsterInfos.Add(target, new List<PositionInfo>());
                    }
                    otherMonsterInfos[target].Add(posInfo);
                }else {
                    _positionInfos.Add(posInfo);
                }
            }
            // プレイ中の全てのモンスターに対して、予約を行う
            foreach (var pair in otherMonsterInfos) {
                // Each other monster gets its own list through Reserve, which also zeroes its
                // speed and sets it to Undefined.
                pair.Key.MoveController.Reserve(pair.Value);
            }

            //先頭の座標情報がフレーム0のものなら、その情報で即座に開始させる
            {
                // Reads the first own waypoint, so Go expects the result to hold at least one
                // position for this actor.
                var first = _positionInfos[_positionIndex];
                // A frame 0 waypoint is applied at once, so the actor starts at that position with
                // its speed and direction before the first update.
                if(first.FrameCount == 0) {
                    _speed = first.Speed;
                    _moveDir = first.Direction;
                    if(LockDirection == false) {
                        _towardDir = _moveDir;
                    }
                    SetPosition(first.Position);
                    ++_positionIndex;
                    RotateByTowardDir();
                }
            }
          
            //全てのモンスターに対して、停止情報を設定する
            var otherMonsterFreezeInfos = new Dictionary<Actor, List<MoveFreezeInfo>>();

            // Freeze and extend entries are not filtered against this actor's serial, so the
            // shooter's own entries reach it through the same calls.
            for (int i = 0; i < shotResult.FreezeInfos.Count; ++i) {
                var p = shotResult.FreezeInfos[i];
                var target = _actor.GetActorContainer().GetMonster(p.OwnerSerial);
                if (target == null) {
                    continue;
                }
                if (!otherMonsterFreezeInfos.ContainsKey(target)) {
                    otherMonsterFreezeInfos.Add(target, new List<MoveFreezeInfo>());
                }
                otherMonsterFreezeInfos[target].Add(new MoveFreezeInfo() {
                    StartFrame = p.StartFrame,
                    EndFrame = p.EndFrame,
                    Speed = p.Speed
                });
            }
            foreach (var pair in otherMonsterFreezeInfos) {
                pair.Key.MoveController.SetFreezeInfo(pair.Value);
            }

            //全てのモンスターに対して、拡張情報を設定する
            var otherMonsterExtendInfos = new Dictionary<Actor, List<MoveExtendInfo>>();

            for (int i = 0; i < shotResult.MoveExtendInfos.Count; ++i)
            {
                var p = shotResult.MoveExtendInfos[i];
                var target = _actor.GetActorContainer().GetMonster(p.OwnerSerial);
                if (target == null)
                {
                    continue;
                }
                if (!otherMonsterExtendInfos.ContainsKey(target))
                {
                    otherMonsterExtendInfos.Add(target, new List<MoveExtendInfo>());
                }
                // The incoming active type value is cast straight to MoveActiveType.
                otherMonsterExtendInfos[target].Add(new MoveExtendInfo()
                {
                    Frame = p.FrameCount,
                    Type = ((MoveActiveType)p.ActiveType),
                    DampingSpeed = p.Damping
                });
            }
            foreach (var pair in otherMonsterExtendInfos)
            {
                pair.Key.MoveController.SetExtendInfo(pair.Value);
            }
        }

        private void Reserve(List<PositionInfo> positionInfos) {
            // Takes over the passed list. Speed starts at 0, so the actor holds still until its
            // first waypoint frame; direction and trail are left as they are.
            _positionInfos = positionInfos;
            _positionIndex = 0;
            _minDampingSpeed = this.StaticInfo.MinDampingSpeed;
            _maxDampingSpeed = this.StaticInfo.MaxDampingSpeed;
            _speed = 0;
            _dampingSpeed = 0;
            _nextTurnDamping = true;
            _activeType = MoveActiveType.Undefined;
        }

        private void SetFreezeInfo(List<MoveFreezeInfo> freezeList) {
            _freezeInfos = freezeList;
            _freezeIndex = 0;
        }

        private void SetExtendInfo(List<MoveExtendInfo> extendInfos)
        {
            _extendInfos = extendInfos;
            _extendIndex = 0;
        }

        public void TurnChanged() {
            // Emptying the list makes IsMoving false and turns UpdateMove into a no-op until the
            // next Go or Reserve.
            _positionInfos.Clear();
        }

        public void FixedUpdate(float dt, int frameCount) {
            UpdateMove(dt, frameCount);
        }

        private void SetPosition(Vector3 pos) {
            _actor.transform.position = pos;
        }

        public void UpdateMove(float dt, int frameCount) {
            if(_positionInfos == null) {
                return;
            }

            if(_positionIndex >= _positionInfos.Count) {
                return;
            }

            // Fixed 1/30-second step used only for damping, while movement distance uses dt; an
            // active freeze scales both together.
            var deltaTime = 0.033333f;

            // 停止後ターン終了の場合があるので、空じゃなかったところだけ
            if (_freezeInfos != null && _freezeInfos.Count  > _freezeIndex) {
                var info = _freezeInfos[_freezeIndex];
                // ターン終了後考慮
                if (info.EndFrame <= frameCount && _nextTurnDamping) {
                    ++_freezeIndex;
                }else if(info.StartFrame <= frameCount) {
                    // For example, a freeze Speed of 0.5 halves both the distance and the damping
                    // step.
                    dt *= info.Speed;
                    deltaTime *= info.Speed;
                }
            }

            // ターン終了後考慮
            if (_extendInfos != null && _extendInfos.Count > _extendIndex)
            {
                var info = _extendInfos[_extendIndex];
                // At most one extend entry is taken per call.
                if (info.Frame <= frameCount)
                {
                    // 減速からの移動開始っぽい
                    if (_activeType == MoveActiveType.Undefined && info.Type == MoveActiveType.Pushing)
                    {
                        _actor.AnimationController.Shot();
                        _towardDir = _moveDir;
                        RotateByTowardDir();

                        AttachTrailEffect();
                    }
                    _activeType = info.Type;
                    // A nonzero value overrides the speed-based damping below.
                    _dampingSpeed = info.DampingSpeed;
                    ++_extendIndex;
                }
            }

            _nextTurnDamping = !_nextTurnDamping;

            var posInfo = _positionInfos[_positionIndex];
            // At most one waypoint is taken per call, even if several are already due.
            if(posInfo.FrameCount <= frameCount) {
                SetPosition(posInfo.Position);
                // The direction before this waypoint is kept for the wall and summoner checks,
                // which look along the incoming travel.
                var befMoveDir = _moveDir;
                _moveDir = posInfo.Direction;
                _speed = posInfo.Speed;
                ++_positionIndex;
                // Restarts the damping alternation, so the first frame after a waypoint is not
                // damped.
                _nextTurnDamping = true;

                // ショット中か弾かれた時のみ方向を指定
                if(LockDirection == false) {
                    if(_activeType == MoveActiveType.Owner || _activeType == MoveActiveType.Pushing) {
                        _towardDir = _moveDir;
                        RotateByTowardDir();
                    }
                }

                // 索敵モンスターが移動する度にエフェクトを付ける
                AttachTrailEffect();

                // 座標が無くなったつまり移動終了
                if (_positionIndex >= _positionInfos.Count) {
                    // On the frame the last waypoint is reached, Arrived runs before the end
                    // effect and before the hit checks below.
                    _actor.Arrived();
                    EffectManager.Instance.Detach(_trailEffectSerial);
                    _trailEffectSerial = 0;
                    
                    EffectManager.Instance.Attach(_actor.gameObject, _actor.Info.ActorInfo.Effect.ShotEndEffectPath?.GetValue());
                }

                this.CheckWallHitEffect(this._actor.transform.position, befMoveDir);
                this.CheckOurSummonerHitEffect(this._actor.transform.position, befMoveDir);
            } else {
                // Speed 0 leaves the actor where it is, so reserved actors wait here for their
                // first waypoint.
                if(_speed == 0) {
                    return;
                }
                // Distance uses the speed from before this frame's damping.
                var moveDist = _speed * dt;
            
                var nextPos = _actor.transform.position + _moveDir * moveDist;

                if(_actor.IsActiveTurn && this.StaticInfo is ParabolicInfo) {
                    // Uses the waypoint just passed, so this branch relies on at least one
                    // waypoint having been taken; a gap of zero or less is treated as 1 frame.
                    var prev = _positionInfos[_positionIndex-1];
                    var interval = posInfo.FrameCount - prev.FrameCount;
                    if(interval <= 0) {
                        interval = 1;
                    }
                    // Normalized as frames since the previous waypoint over the waypoint interval,
                    // e.g. frame 15 of a 30-frame interval gives 0.5.
                    var normalizedTime = (float)(frameCount - prev.FrameCount) / (float)interval;
                    // Height comes from the curve, while horizontal motion keeps the linear step
                    // with no damping.
                    nextPos.y = this.GetHeightByGraph(normalizedTime);
                    _actor.SetMoveSpeedRate(1);

                    //背景オブジェクトのHit判定
                    var hitColliders = Physics.OverlapSphere(nextPos, _actor.Info.MoveInfo.AttackSize, LayerMask.GetMask("BreakableObject"));
                    foreach(var collider in hitColliders) {
                        var target = collider.GetComponentInParent<Obstacles.ObstacleBase>();
                        if(target == null) {
                            continue;
                        }
                        target.Hit();
                    }
                } else {
                    // ダンピング値を取得
                    var dampingSpeed = 0f;
                    if (_nextTurnDamping)
                    {
                        if (_dampingSpeed > 0)
                        {
                            dampingSpeed = _dampingSpeed;
                        }
                        else {
                            // Damping scales linearly with speed between min and max. For example,
                            // MaxMovingSpeed 20, min 2, max 10 and speed 10 give 10/20 × 8 + 2 =
                            // 6, so speed drops by 6 × 0.033333 ≈ 0.2 to about 9.8.
                            dampingSpeed = _speed / this.StaticInfo.MaxMovingSpeed * (_maxDampingSpeed - _minDampingSpeed) + _minDampingSpeed;
                        }
                        _speed -= dampingSpeed * deltaTime;
                    }
                    if (_speed < 0)
                    {
                         _speed = 0;
                    }

                    if (_activeType == MoveActiveType.Owner || _activeType == MoveActiveType.Pushing)
                    {
                        // Rate is speed over the maximum, e.g. 9.8 / 20 = 0.49.
                        float moveSpeedRate = _speed / this.StaticInfo.MaxMovingSpeed;
                        _actor.SetMoveSpeedRate(moveSpeedRate);
                    }

                    // ムーブ（イサミ）の移動先に障害物があるかを考慮する（障害物があったら障害物の座標に更新する）
                    var toNextPos = Vector3.zero;
                    toNextPos = nextPos - _actor.transform.position;
                    // Sweeps the attack sphere from the current position to the next one, over
                    // obstacles and actors.
                    var hitInfos = Physics.SphereCastAll(_actor.transform.position, _actor.Info.MoveInfo.AttackSize, toNextPos.normalized, toNextPos.magnitude, LayerMask.GetMask("BreakableObject","Actor"));

                    // Hits with a zero point are skipped; Unity reports that point for colliders
                    // already overlapping at the start of the sweep.
                    foreach (var collision in hitInfos)
                    {
                        // 背景オブジェクトのHit判定、当たったらEffectだしたり破壊したりする
                        var target = collision.collider.GetComponentInParent<Obstacles.ObstacleBase>();
                        // collider.ClosestPointと判定に差があるのは、レイとの当たり判定となり、衝突もとの座標に差が出るから（自分に近い座標になる）
                        if (target != null && collision.point != Vector3.zero)
                        {
                            target.Hit();
                            CameraShaker.Instance.StartShake(StaticInfoManager.Instance.DirectingInfo.CameraShakePreset.HitWallId);

                            EffectManager.Instance.Attach(_actor.transform, collision.point, StaticInfoManager.Instance.EffectInfo.HitWallEffectPath?.GetValue());
                        }else{
                            var hitActor = collision.collider.GetComponentInParent<Actor>();
                            // Only a same-team, non-summoner ally that is not this actor and not
                            // the last ally reported gets the effect.
                            if (hitActor != null
                                && hitActor.Team == _actor.Team
                                && hitActor != _actor
                                && hitActor.IsSummoner == false
                                && _lastHitOurTeam != hitActor
                                && collision.point != Vector3.zero)
                            {
                                _lastHitOurTeam = hitActor;
                                EffectManager.Instance.Attach(_actor.transform, collision.point, StaticInfoManager.Instance.EffectInfo.OurMonsterHitEffectPath?.GetValue());
                            }
                        }
                    }
                }

                // The sweep only triggers hits and effects; the actor always moves to nextPos.
                SetPosition(nextPos);
            }
        }

        /// <summary>
        /// 移動方向へ回転
        /// </summary>
        private void RotateByTowardDir() {
            if (_activeType == MoveActiveType.Owner || _activeType == MoveActiveType.Pushing) {
                // A zero vector has no facing, so rotation is skipped.
                if (_towardDir != Vector3.zero) {
                    _actor.Rotate(Quaternion.LookRotation(_towardDir));
                }
            }
        }

        /// <summary>
        /// 高さグラフから現在の高さを取得します
        /// </summary>
        /// <returns>高さ.</returns>
        /// <param name="time">グラフの時間を表す0から1までの値.(0で最初,1で最後)</param>
        private float GetHeightByGraph(float time)
        {
            // Requires the height graph, which exists only for a parabolic move.
            return _heightGraph.Curve.Evaluate(time);
        }

        /// <summary>
        /// 跡エフェクト
        /// </summary>
        private void AttachTrailEffect()
        {
            if (_trailEffectSerial != 0)
            {
                return;
            }
            
            // Owner and Pushing use the actor's own trail. An Undefined actor gets the pushed
            // trail only when its team is not active, and otherwise gets none.
            if (_activeType == MoveActiveType.Owner || _activeType == MoveActiveType.Pushing)
            {
                _trailEffectSerial = EffectManager.Instance.Attach(_actor.gameObject, _actor.Info.ActorInfo.Effect.ShotTrailEffectPath?.GetValue());
            }
            else if(_actor.IsActiveTeam == false) {
                _trailEffectSerial = EffectManager.Instance.Attach(_actor.gameObject, StaticInfoManager.Instance.EffectInfo.PushedTrailEffectPath?.GetValue());
            }
        }

        /// <summary>
        /// 引数で渡された位置から壁との当たり判定で衝突地点の算出を行い、壁衝突エフェクトを再生する
        /// </summary>
        /// <param name="position"></param>
        private void CheckWallHitEffect(Vector3 position, Vector3 direction) {
            // Radius is the attack size plus 0.5 on the Stage layer; each wall in front within it
            // gets its own shake and effect.
            var hitColliders = Physics.OverlapSphere(position, _actor.Info.MoveInfo.AttackSize + 0.5f, LayerMask.GetMask("Stage"));
            foreach (var c in hitColliders) {
                // 球衝突からの最近点を求める
                var closePoint = c.ClosestPoint(position);
                // Flattened to the ground. A wall whose nearest point lies behind the travel
                // direction is skipped, e.g. direction +z with the point toward −z gives a dot of
                // −1.
                closePoint.y = 0;
                
                // 最近点から進行方向の場合はエフェクトを出す。（壁の後ろ側に回り込む積みは一フレームだけエフェクトが出てしまい違和感あるので。）
                if (Vector3.Dot((closePoint - position).normalized, direction) < 0) {
                    continue;;
                }
                CameraShaker.Instance.StartShake(StaticInfoManager.Instance.DirectingInfo.CameraShakePreset.HitWallId);
                EffectManager.Instance.Attach(_actor.transform, closePoint, StaticInfoManager.Instance.EffectInfo.HitWallEffectPath?.GetValue());
            }
        }

        /// <summary>
        /// 現在の位置と引数のdirectionからアタックサイズ先に
        /// 自分のチームの召還キャラが存在する場合ダメージエフェクトを再生する。
        /// </summary>
        /// <param name="position"></param>
        /// <param name="direction"></param>
        private void CheckOurSummonerHitEffect(Vector3 position, Vector3 direction) {
            var hitColliders = Physics.OverlapSphere(position, _actor.Info.MoveInfo.AttackSize + 0.5f, LayerMask.GetMask("Actor"));
            foreach (var c in hitColliders) {
                var actor = c.GetComponentInParent<Actor>();
                // Only summoners of this actor's own team count.
                if (actor == null || actor.Team != this._actor.Team || actor.IsSummoner == false) {
                    continue;
                }

                // 自分自身から召還キャラへの方向を算出。
                var toSummoner = actor.transform.position - _actor.transform.position;
                toSummoner.y = 0;
                toSummoner.Normalize();

                // A dot of 0 or more means the summoner is ahead or to the side; a summoner
                // directly beside gives 0 and still triggers the effect.
                if (Vector3.Dot(toSummoner, direction) < 0) {
                    //進行方向の守る対象が存在する場合のみにします。（円の後ろ側に面している場合も含む。）
                    continue;
                }
                CameraShaker.Instance.StartShake(StaticInfoManager.Instance.DirectingInfo.CameraShakePreset.HitWallId);
                // The effect sits one attack size from the actor, toward the summoner.
                EffectManager.Instance.Attach(_actor.transform, _actor.transform.position + (toSummoner * _actor.Info.MoveInfo.AttackSize), StaticInfoManager.Instance.EffectInfo.OurSummonerHitEffectPath?.GetValue());
            }
        }
    }

    /// <summary>
    /// One waypoint: the actor snaps to Position at FrameCount, then moves with Direction and Speed
    /// until the next waypoint.
    /// </summary>
    public class PositionInfo {
        public Vector3 Position;
        public Vector3 Direction;
        public float Speed;
        public int FrameCount;
    }
}
