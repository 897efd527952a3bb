/*
 * Shows a team-coloured revive capsule on a summoner and plays the revive sequence for fallen
 * actors. The constructor loads and hides the capsule and indexes its part renderers by name.
 * ReviveSummonerAnimation runs as a coroutine: it plays the summoner's cast, lights the capsule
 * parts that match each actor's position index, revives the actors one by one, then hides
 * everything again.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Common;
using Common.Types;
using Common.StaticData;
using Common.StaticInfo;
using Cameras;
using Effect;
using Common.Enums;

namespace Controllers
{
    public class ReviveController
    {
        private Actor _ownerSummoner;

        private GameObject _reviveCapsuleModel;
        private Dictionary<Types.ReviveCapsuleIndex, Renderer> _reviveCapsuleRenderers;

        public ReviveController(Actor ownerSummoner)
        {
            _ownerSummoner = ownerSummoner;

            string modelPath = null;
            // Own-team summoners load the "_Blue" variant of the capsule model; others load the
            // "_Red" one.
            if (Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.IsMyTeam(ownerSummoner))
            {
                modelPath = _ownerSummoner.Info.ActorInfo.ReviveCapsule_ModelPath + "_Blue";
            }
            else
            {
                modelPath = _ownerSummoner.Info.ActorInfo.ReviveCapsule_ModelPath + "_Red";
            }

            GameObject model = BundleManager.Load<GameObject>(modelPath);
            _reviveCapsuleModel = UnityEngine.Object.Instantiate(model);
            _reviveCapsuleModel.transform.parent = _ownerSummoner.transform;
            _reviveCapsuleModel.transform.localScale = _ownerSummoner.CurrentModel.transform.localScale;
            _reviveCapsuleModel.transform.position = _ownerSummoner.transform.position;

            // White-team capsules are turned half a turn about the vertical axis.
            if (_ownerSummoner.Team == Common.Types.TeamType.White)
            {
                _reviveCapsuleModel.transform.rotation = Quaternion.AngleAxis(180f, Vector3.up);
            }

            _reviveCapsuleRenderers = new Dictionary<Types.ReviveCapsuleIndex, Renderer>();
            foreach (Renderer renderer in _reviveCapsuleModel.GetComponentsInChildren<Renderer>())
            {
                // Each child renderer's name must match a ReviveCapsuleIndex member, or Enum.Parse
                // throws; duplicate names make Add throw.
                Types.ReviveCapsuleIndex index = (Types.ReviveCapsuleIndex)Enum.Parse(typeof(Types.ReviveCapsuleIndex), renderer.name);
                // Head is hidden with the rest but is never indexed, so the revive sequence never
                // lights it.
                if (index != Types.ReviveCapsuleIndex.Head)
                {
                    _reviveCapsuleRenderers.Add(index, renderer);
                }

                renderer.enabled = false;
            }

            _reviveCapsuleModel.SetActive(false);
        }

        public IEnumerator ReviveSummonerAnimation(List<Actor> reviveActors)
        {
            CameraManager.Instance.Director.Zoom(_ownerSummoner.transform, StaticInfoManager.Instance.DirectingInfo.CameraZoom.SummonerRevive);
            var directingInfo = StaticInfoManager.Instance.DirectingInfo.Revive;

            _ownerSummoner.AnimationController.Summon((int)DirectingKey.One);
            Utility.SingletonMonoBehaviour<EffectManager>.Instance.Attach(_ownerSummoner.gameObject, _ownerSummoner.Info.SummonerDirectingInfo?.Situation.ReviveMonster?.GetValue());

            // The capsule appears only after the summoner's cast animation ends.
            yield return _ownerSummoner.AnimationController.WaitUntilAnimationFinish();

            _reviveCapsuleModel.SetActive(true);
            for (int i = 0; i < reviveActors.Count; i++)
            {
                // PositionIndex is cast straight to ReviveCapsuleIndex, so each revived actor
                // needs a matching indexed renderer, or the lookup throws.
                var index = (Types.ReviveCapsuleIndex)reviveActors[i].PositionIndex;
                _reviveCapsuleRenderers[index].enabled = true;
            }

            yield return new WaitForSeconds(directingInfo.CapsuleAnimationTime);

            for (int i = 0; i < reviveActors.Count; i++)
            {
                reviveActors[i].Revive(false, 1.0f);
                // The interval is also waited after the last actor, before the capsule is hidden.
                yield return new WaitForSeconds(directingInfo.MonsterReviveInterval);
            }

            for (int i = 0; i < reviveActors.Count; i++)
            {
                _reviveCapsuleRenderers[(Types.ReviveCapsuleIndex)reviveActors[i].PositionIndex].enabled = false;
            }

            _reviveCapsuleModel.SetActive(false);
        }
    }
}
