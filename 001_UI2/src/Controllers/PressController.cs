/*
 * Decides whether a press lands on an actor and shows a press effect while it is held. OnPressed
 * tests the point against the collider bounds scaled by the actor's size type. OnReleased clears
 * the state and removes any effect.
 */
using Common.StaticInfo;
using Common.Types;
using DG.Tweening;
using UnityEngine;

namespace Controllers {
    public class PressController {
        private Actor _actor;
        private Collider _collider;
        private int _pressEffectSerial;

        public PressController(Actor actor) {
            _actor = actor;
            // The collider is fetched once, so it must be on the actor's own GameObject.
            _collider = _actor.GetComponent<Collider>();
        }

        public bool IsPressed { get; private set; }
        
        public void OnPressed(Vector3 worldPosition) {
            var directingInfo = Common.StaticInfo.StaticInfoManager.Instance.DirectingInfo;
            float boundsMultiflier = 1f;
            switch(_actor.Info.ActorInfo.PusingInfo.SizeType) {
                case Common.Types.SizeType.Small:
                    boundsMultiflier = directingInfo.SmallSizePressBoundMultiflier;
                    break;
                case Common.Types.SizeType.Medium:
                    boundsMultiflier = directingInfo.MediumSizePressBoundMultiflier;
                    break;
                case Common.Types.SizeType.Large:
                    boundsMultiflier = directingInfo.LargeSizePressBoundMultiflier;
                    break;
                default:
                    break;
            }
            // Scaled around the collider's center, e.g. bounds size (2, 2, 2) with a multiplier of
            // 1.5 gives (3, 3, 3); unknown size types keep 1.
            var pressBound = new Bounds(_collider.bounds.center, _collider.bounds.size * boundsMultiflier);
            if(!pressBound.Contains(worldPosition)) {
                // A press outside the bounds leaves IsPressed as it was.
                return;
            }
            IsPressed = true;

            // The effect is attached only when ForceMaxShotRate is set; its serial is kept so
            // OnReleased can detach it.
            if (StaticInfoManager.Instance.ArrowInfo.ForceMaxShotRate) {
                this._pressEffectSerial = Effect.EffectManager.Instance.Attach(_actor.gameObject, _actor.Info.ActorInfo.Effect.PressActiveMonsterEffectPath?.GetValue());
            }
        }

        public void OnReleased(Vector3 worldPosition) {
            // Release always clears the pressed state, wherever it happens.
            IsPressed = false;
            if(_pressEffectSerial != 0) {
                Effect.EffectManager.Instance.Detach(this._pressEffectSerial);
                _pressEffectSerial = 0;
            }
        }
    }
}
