/*
 * Represents a minion actor in the arena. It holds the minion's identity, team and hit points,
 * loads its visual model and shadow, and applies positions and hit points pushed from outside.
 * Init must run first, because it sets the static info, the table row, the collider radius and the
 * rotation controller that later calls rely on. LoadModel must run before Sync, because Sync
 * rotates the model instance. Sync moves the minion and replaces its hp. At zero or less hp it
 * plays the dead effect, removes the minion from the container's alive list and raises OnDead.
 * GotHit only lowers hp locally and raises the change and damage events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Common.StaticData;
using Common.StaticData.Actor;
using Common.Types;
using Common.StaticInfo;
using DynamicInfo;
using Effect;
using Mission.Conditions;
using Utility;
using Controllers;


[SelectionBase]
public class Minion : ActorBase
{
    public override int Serial { get { return _serial; } }
    public override int Id { get { return _id; } }
    public override TeamType Team { get { return _team; } }
    /// <summary>
    /// Any team other than Black gets Black as its opposite, so only Black and White pair up both
    /// ways.
    /// </summary>
    public override TeamType OtherTeam { get { return Team == TeamType.Black ? TeamType.White : TeamType.Black; } }
    public override float DefenseSize { get { return Info.Size; } }
    /// <summary>
    /// GotHit can push hp below zero, and any value at or below zero counts as dead.
    /// </summary>
    public override bool IsDead { get { return _hp <= 0; } }

    public override bool IsSyncPositionDone { get; protected set; }

    public override event OnDamagedFunc OnDamaged;
    public override event OnHpChangeFunc OnHpChanged;
    public override event OnDeadFunc OnDead;


    public MinionInfo Info { get; private set; }
    public MinionTable TableInfo { get; private set; }

    private ActorContainer _actorContainer = null;
    private int _serial;
    private int _id;
    private int _level;
    private int _hp;
    private TeamType _team;
    /// <summary>
    /// Every SyncPos run increments this, so an older interpolation that is still running can see a
    /// newer target and stop.
    /// </summary>
    private int _syncPosVersion = 0;

    private GameObject _modelInstance = null;

    private ModelMaterialController _materialController = null;
    private RotationController _rotationCont = null;

    public override void Init(ActorContainer actorContainer, Rule.IStatusController statusController, int serial, int id, int level, TeamType team, int hp, int shield, int positionIndex)
    {
        this.statusController = statusController;

        ShakeCont = gameObject.AddComponent<ShakeController>();
        ShakeCont.ShakePosition = true;
        ShakeCont.ShakeRotation = false;

        _actorContainer = actorContainer;

        _serial = serial;
        _id = id;
        _level = level;
        _team = team;
        _hp = hp;
        // The static info is indexed by id alone, while the table row below is keyed by id and
        // level together.
        Info = StaticInfoManager.Instance.MinionInfos[_id];

        // Mono stages read the table row from the separate MonoStaticInfoManager.
        if (!SingletonMonoBehaviour<MyInfo>.Instance.IsMonoStage)
            TableInfo = StaticInfoManager.Instance.MinionTable.Get(new IntegerKeyType(id, level));
        else
            TableInfo = MonoStaticInfoManager.Instance.MinionTable.Get(new IntegerKeyType(id, level));

        var collider = GetComponent<SphereCollider>();
        // Requires a SphereCollider on the same object, and its radius is set to Info.Size through
        // DefenseSize.
        collider.radius = DefenseSize;

        _rotationCont = new RotationController(this);
        // Needs a scene object named Walls with Top and Bottom children. Their z positions,
        // together with the info's rotate range, bound the rotation controller.
        GameObject wall = GameObject.Find("Walls");
        Transform topTransform = wall.transform.Find("Top");
        Transform bottomTransform = wall.transform.Find("Bottom");
        // 몬스터들에게는 좌우 벽이 필요가 없다.
        _rotationCont.InitPrecontroller(topTransform.transform.position.z, bottomTransform.transform.position.z, Info.RotateMinValue, Info.RotateMaxValue);
}
    public override void Sync(Vector3 position, Vector3 towardDir, int hp, int shield)
    {
        // The move runs as a coroutine and finishes over later frames, while rotation and hp apply
        // immediately.
        SyncPosition(position);
        _rotationCont.Rotate(Quaternion.LookRotation(towardDir), _modelInstance.transform);
        _hp = hp;

        if (IsDead)
        {
            ShowDeadEffect();

            _actorContainer.RemoveAlive(Team, Serial);

            if (OnDead != null)
                OnDead(this);
        }
    }

    public override void SyncPosition(Vector3 position)
    {
        CoroutineManager.StartCoroutine(SyncPos(position));
    }

    IEnumerator SyncPos(Vector3 position)
    {
        float speed = StaticInfoManager.Instance.DirectingInfo.SanpingMoveSpeed;
        // Taking a new version here makes any earlier SyncPos that is still moving stop at its
        // next check.
        int version = ++_syncPosVersion;
        IsSyncPositionDone = false;

        float distance = Vector3.Distance(transform.position, position);
        while (distance >= 0.1f)
        {
            // Lerp with a fixed factor covers that fraction of the remaining gap each frame, so
            // the approach slows near the target. With speed 0.5 and 4 units to go, the gaps are
            // 2, 1, 0.5, 0.25, 0.125 and then 0.0625, which ends the loop.
            transform.position = Vector3.Lerp(transform.position, position, speed);
            distance = Vector3.Distance(transform.position, position);
            yield return null;
            // The check comes after the yield. A superseded run exits without setting
            // IsSyncPositionDone and leaves that to the newer run.
            if (version != _syncPosVersion)
                yield break;
        }

        // Snaps to the exact target once it is within 0.1 units.
        transform.position = position;
        IsSyncPositionDone = true;
    }

    public override void Freeze(HitFreezeInfo freezeInfo, ActorBase attacker)
    {
    }

    /// <summary>
    /// Damage is truncated to an int before it is subtracted, and listeners receive the negative of
    /// that value. For example, 12.7 damage lowers hp by 12 and reports -12. No death handling
    /// happens here; death is handled in Sync.
    /// </summary>
    public override void GotHit(Actor attacker, float damage, AttackType type)
    {
        /// Damage
        _hp -= (int)damage;

        /// Hp Changed
        if (OnHpChanged != null)
            OnHpChanged(this, _hp, -(int)damage, ChangeHpReason.NormalHit);

        /// Damaged Callback
        if (OnDamaged != null)
            OnDamaged(attacker, this, type);
    }

    public void LoadModel(Vector3 direction)
    {
    	var prefabInstance = BundleManager.Load<GameObject>(Info.ModelPrefabPath);
    	_modelInstance = Instantiate(prefabInstance);
		_modelInstance.transform.parent = this.transform;
		// The model is placed at zero local offset and identity rotation, so the rotation
		// controller turns it relative to the minion.
		_modelInstance.transform.localPosition = Vector3.zero;
		_modelInstance.transform.localRotation = Quaternion.identity;
        var projectorPrefab = BundleManager.Load<GameObject>("prefab:BlobShadowProjector");
        var projectorInstance = Instantiate(projectorPrefab);
        Projector projector = projectorInstance.GetComponent<Projector>();
        // The blob shadow is sized by Info.Size and parented only when the loaded prefab has a
        // Projector.
        if (projector != null)
        {
            projector.orthographicSize = Info.Size;
            projectorInstance.transform.parent = this.transform;
            projector.gameObject.transform.position = this.transform.position;
        }
        _materialController = new ModelMaterialController(_modelInstance, this, Team);
        _rotationCont.Rotate(Quaternion.LookRotation(direction), _modelInstance.transform);
    }

    public override void SetMaterialType(ActorMaterialType type)
    {
        // Does nothing until LoadModel has created the material controller.
        if (_materialController == null)
            return;

        switch (type)
        {
            case ActorMaterialType.Main:
                _materialController.ResetMaterial();
                _materialController.ResetColor();
                break;
            // Xray and RedXray differ only in the flag passed to SetXray.
            case ActorMaterialType.Xray:
                _materialController.SetXray(false);
                break;
            case ActorMaterialType.RedXray:
                _materialController.SetXray(true);
                break;
        }
    }

    public void ShowDeadEffect()
    {
        // When there is no dead effect path, null is passed as the effect to attach.
        SingletonMonoBehaviour<EffectManager>.Instance.Attach(transform, gameObject.transform.position, Info.Effect.DeadEffectPath == null ? null : Info.Effect.DeadEffectPath.GetValue());
    }
}
