/*
 * Abstract base for battle units such as Actor and Minion: subclasses supply identity, team,
 * defense size, death and position-sync state, the damage, HP and death events, and the hit,
 * freeze and sync handlers. Init stores the shared status controller and attaches a
 * ShakeController that shakes position but not rotation.
 */
using Common.StaticData;
using Common.Types;
using Rule;
using UnityEngine;

[SelectionBase]
public abstract class ActorBase : MonoBehaviour
{
    #region Interface
    public abstract int Serial { get; }
    public abstract int Id { get; }
    public abstract TeamType Team { get; }
    public abstract TeamType OtherTeam { get; }
    public abstract float DefenseSize { get; }
    public abstract bool IsDead { get; }
    /// <summary>
    /// ActorContainer.IsSyncPositionEnd polls this across all actors, minions included, to decide
    /// when position sync has finished.
    /// </summary>
    public abstract bool IsSyncPositionDone { get; protected set; }

    public delegate void OnDamagedFunc(Actor attacker, ActorBase defender, AttackType attackType);
    public delegate void OnHpChangeFunc(ActorBase changedActor, int originHp, int delta, ChangeHpReason reason);
    public delegate void OnDeadFunc(ActorBase deadActor);

    public abstract event OnDamagedFunc OnDamaged;
    public abstract event OnHpChangeFunc OnHpChanged;
    public abstract event OnDeadFunc OnDead;

    public abstract void Sync(Vector3 position, Vector3 towardDir, int hp, int shield);
    public abstract void Freeze(HitFreezeInfo freezeInfo, ActorBase attacker);
    public abstract void GotHit(Actor attacker, float damage, AttackType type);
    public abstract void SyncPosition(Vector3 position);
    #endregion

    protected Rule.IStatusController statusController;

    public Controllers.ShakeController ShakeCont { get; protected set; }

    public virtual void Init(ActorContainer actorContainer, IStatusController statusController,
                                int serial, int id, int level, TeamType team, int hp, int shield, int positionIndex)
    {
        this.statusController = statusController;

        // A fresh ShakeController is added each time Init runs, so subclasses that override Init
        // must call this base version for ShakeCont to be set.
        ShakeCont = gameObject.AddComponent<Controllers.ShakeController>();
        ShakeCont.ShakePosition = true;
        ShakeCont.ShakeRotation = false;
    }

    public virtual void SetMaterialType(Controllers.ActorMaterialType type)
    { }
}
