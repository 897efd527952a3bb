/*
 * Gives each monster a capsule model. The constructor loads the prefab named in the actor's model
 * info, instantiates it at the origin of a shared CapsuleParent object and leaves it inactive. The
 * owner's OnRevive sets it inactive again.
 */
using Effect;
using System.Collections;
using UnityEngine;
using Utility;

namespace Controllers
{
    public class MonsterCapsuleController
    {
        Actor _owner;

        GameObject _capsuleInstance;

        /// <summary>
        /// Created by the first instance and shared by all capsules.
        /// </summary>
        static GameObject _capsuleParent;

        public MonsterCapsuleController(Actor owner)
        {
            if (_capsuleParent == null)
                _capsuleParent = new GameObject("CapsuleParent");

            this._owner = owner;
            this._owner.OnDead += OnDead;
            this._owner.OnRevive += OnRevive;

            var capsulePrefab = BundleManager.Load<GameObject>(owner.Info.ActorInfo.Model.CapsuleModelPath);
            _capsuleInstance = Object.Instantiate(capsulePrefab);
            _capsuleInstance.transform.SetParent(_capsuleParent.transform);
            _capsuleInstance.transform.localPosition = Vector3.zero;
            _capsuleInstance.SetActive(false);
        }

        private void OnDead(ActorBase deadActor)
        {
            
        }

        private void OnRevive(Actor revivedMonster, float hpRate)
        {
            this._capsuleInstance.SetActive(false);
        }

        public IEnumerator MoveToSummonerRoutine(Actor summoner)
        {
            yield break;
        }
    }
}
