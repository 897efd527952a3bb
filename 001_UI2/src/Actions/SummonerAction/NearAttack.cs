/*
 * Coroutine that plays a summoner's close-range attack from a server result, using only the first
 * result entry. It looks up the target by serial, raises the activation event, turns and animates
 * the owner, and attaches the activation and range effects. After StartTime it deals the result
 * damage and shakes the camera; after WaitTime it removes the range effect and turns the owner
 * forward. Init must be called first to set the owner.
 */
using System.Collections;
using System.Collections.Generic;
using Dratavex.Network.Protocol;
using Events;
using UnityEngine;

namespace Actions.SummonerAction
{
    public class NearAttack : ISummonerAction
    {
        private Actor _owner;
        private Common.StaticData.SummonerAction.NearAttack _info;

        private int _rangeEffectSerial;

        public NearAttack(Common.StaticData.SummonerAction.NearAttack info)
        {
            _info = info;
        }

        public void Init(Actor owner)
        {
            _owner = owner;
        }

        public IEnumerator DoSummonerAction(List<ShotResult.Types.SummonerActionResultInfo> result)
        {
            // An empty result or a missing target ends the coroutine before anything is shown or
            // any event is sent.
            if (result.Count == 0)
            {
                yield break;
            }

            var target = _owner.GetActorContainer().GetActor(result[0].TargetSerial);
            if (target == null)
            {
                yield break;
            }

            Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnSummonerActionActivate,
                new OnSummonerActionActivateParam(_owner.Serial));

            _owner.RotateByInfo(_info.ClientInfo.RotateInfo, target.transform);
            _owner.PlaySummonerActionAnimation();

            Utility.SingletonMonoBehaviour<global::Effect.EffectManager>.Instance.Attach(_owner.gameObject,
                _owner.Info.SummonerDirectingInfo?.Situation.SummonerActionActivate?.GetValue());

            // The serial is kept so this range effect can be detached at the end.
            _rangeEffectSerial = Utility.SingletonMonoBehaviour<global::Effect.EffectManager>.Instance.Attach(_owner.gameObject,
                _info.ClientInfo.RangeEffectPath?.GetValue());
            
            // WaitForSeconds uses scaled game time, so the hit waits StartTime seconds after the
            // effects appear.
            yield return new WaitForSeconds(_info.StartTime);

            // The damage comes straight from the server result, not from local data.
            _owner.Hit(target, result[0].Damage, Common.Types.AttackType.SummonerAction,
                _info.ClientInfo.HitEffectPath?.GetValue());

            Cameras.CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShakeId);

            yield return new WaitForSeconds(_info.WaitTime);

            Utility.SingletonMonoBehaviour<global::Effect.EffectManager>.Instance.Detach(_rangeEffectSerial);
            _owner.RotateForward(0.5f);
        }
    }
}
