/*
 * ProjectileBase is an empty component root; TargetProjectile adds the shared flight contract:
 * Init with movement data first, then Active with owner and target, ending with OnArrived.
 */
using Common.StaticData.Skill.Projectile;
using UnityEngine;

namespace Projectile
{
    public abstract class ProjectileBase : MonoBehaviour
    {
        
    }
    
    public abstract class TargetProjectile : ProjectileBase
    {
        public delegate void OnArrivedFunc(ActorBase target, Vector3 Position, float damage);

        public OnArrivedFunc OnArrived;
        
        public abstract void Init(IProjectileMove info);

        public abstract void Active(ActorBase owner, ActorBase target);
        public abstract void Active(ActorBase owner, ActorBase target, float damage, Vector3 dir);
    }
}
