/*
 * Manages the 3D model instances shown for one actor. It loads and caches one instance per asset
 * path under the actor's transform and shows one at a time. The shown model's Animator goes to the
 * AnimationController, and its materials go to a ModelMaterialController. ChangeModel picks a path
 * from the actor's static model info by turn and team state, and ActiveModel does the caching, the
 * swap and the OnModelChanged notification. The owner's OnDamaged and OnDead events drive a
 * hit-colour flash and hiding on death. Colour, material and visibility calls act on whichever
 * model is current, and most do nothing while there is none.
 */
using Common.Types;
using Common.Utility;
using System.Collections.Generic;
using UnityEngine;
using Common.StaticData;
using Utility;

namespace Controllers
{
    /// <summary>
    /// 자유롭게 변형가능한 모델(3d) 컨트롤러 입니다.
    /// 이 안의 모든 데이터는 actor에 종속되기 때문에 이 안에서 actor에 대해 불필요한 업데이트를 하면 안됩니다.
    /// </summary>
    public class ModelController
    {
        private Actor _owner;
        private AnimationController _animController;
        /// <summary>
        /// Cache of instantiated models keyed by asset path; each entry is created once in
        /// ActiveModel and lives until Clear destroys it.
        /// </summary>
        private Dictionary<string, GameObject> _modelList;
        /// <summary>
        /// The single model currently shown; null before the first ActiveModel and after Clear.
        /// </summary>
        private GameObject _currentModel;
        public System.Action<GameObject> OnModelChanged;
        /// <summary>
        /// Hit colours parsed once by the first constructor from static colour info and shared by
        /// every instance.
        /// </summary>
        private static SharedData _sharedData;
        private Common.StaticData.Actor.ModelInfo _modelInfo;
        /// <summary>
        /// One material controller per cached instance, so colour and material state stays with
        /// each model across swaps.
        /// </summary>
        private Dictionary<GameObject, ModelMaterialController> _materialControllers;
        /// <summary>
        /// The running hit flash; OnDamaged starts no new flash until this reports IsEnd.
        /// </summary>
        private WaitForTask _colorAnimationTask;
        private int _boneChildIndex;
        /// <summary>
        /// First active Transform tagged Shadow in the current model, found in ActiveModel.
        /// </summary>
        private Transform _boneTransform;

        private class SharedData
        {
            public Color MyTeamHitColor;
            public Color EnemyTeamHitColor;
        }

        public ModelController(Actor myActor)
        {
            if(_sharedData == null)
            {
                _sharedData = new SharedData();
                ColorUtility.TryParseHtmlString(Common.StaticInfo.StaticInfoManager.Instance.ColorInfo.MyTeamHitColor, out _sharedData.MyTeamHitColor);
                ColorUtility.TryParseHtmlString(Common.StaticInfo.StaticInfoManager.Instance.ColorInfo.EnemyTeamHitColor, out _sharedData.EnemyTeamHitColor);
            }

            _modelList = new Dictionary<string, GameObject>();
            _owner = myActor;
            _owner.OnDamaged += OnDamaged;
            _owner.OnDead += OnDead;
            _animController = new AnimationController();
            _modelInfo = Common.StaticInfo.StaticInfoManager.Instance.ActorInfos[_owner.Id].Model;
            _materialControllers = new Dictionary<GameObject, ModelMaterialController>();

            // Copies the configured model offset; when the local player is on the White team every
            // axis is negated, e.g. (0.5, 0, 1) becomes (-0.5, 0, -1). ActiveModel applies it only
            // when a model is first instantiated, so later changes leave cached models where they
            // are.
            Offset = new Vector3(this._owner.Info.ActorInfo.Model.Offset.X, this._owner.Info.ActorInfo.Model.Offset.Y, this._owner.Info.ActorInfo.Model.Offset.Z);
            if (Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.IsOurTeam(TeamType.White))
            {
                this.Offset *= -1;
            }
        }

        public AnimationController Animation
        {
            get { return _animController; }
        }

        public GameObject CurrentModel
        {
            get {  return this._currentModel; }
        }

        public Vector3 Offset { get; set; }

        public Vector3 ShadowPosition
        {
            get
            {
                // Falls back to the model root when no Shadow-tagged child was found.
                if (null == this._boneTransform)
                    return this._currentModel.transform.position;                    
                return this._boneTransform.position;
            }

        }

        public void Init()
        {
            // Starts with the attack-pose model.
            this.ActiveModel(this._modelInfo.AttackModelPath);
        }

        public void ChangeModel(bool isActiveTeam, bool isActiveTurn, bool isForcePlayAnimation = true)
        {
            // The active-turn check takes priority over the team check; if the chosen path is
            // empty, ActiveModel keeps the old model but the animation switch still runs on the
            // current animator.
            if(isActiveTurn)
            {
                this.ActiveModel(this._modelInfo.ActiveTurnModelPath);
                this._animController.ActiveChange(isForcePlayAnimation);
            }
            else if(isActiveTeam)
            {
                this.ActiveModel(this._modelInfo.AttackModelPath);
                this._animController.ChangeComboAction(isForcePlayAnimation);
            }
            else
            {
                this.ActiveModel(this._modelInfo.DefenceModelPath);
                this._animController.ChangeDefence(isForcePlayAnimation);
            }
        }

        public void ActiveModel(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            // First request for a path: load, instantiate under the owner at Offset with no local
            // rotation, and register a material controller for the new instance.
            if (!this._modelList.ContainsKey(path))
            {
                GameObject modelPrefab = BundleManager.Load<GameObject>(path);
                GameObject go = Object.Instantiate(modelPrefab);
                go.transform.parent = this._owner.transform;
                go.transform.localPosition = this.Offset;
                go.transform.localRotation = Quaternion.identity;
                var controller = new ModelMaterialController(go, this._owner, this._owner.Team);
                _materialControllers.Add(go, controller);
                this._modelList.Add(path, go);
            }

            if (this._currentModel != null)
            {
                // 현재 활성화 되어있으면 활성화하지 않는다.
                if (this._modelList[path] == this._currentModel)
                    return;

                // Hide the outgoing model and detach its effects before switching.
                this._currentModel.SetActive(false);
                SingletonMonoBehaviour<Effect.EffectManager>.Instance.DetachAll(CurrentModel);
            }

            GameObject activeModel = this._modelList[path];
            activeModel.SetActive(true);
            this._currentModel = activeModel;

            // Passing false skips inactive children; the search includes the model root and stops
            // at the first Shadow tag.
            var list = this._currentModel.GetComponentsInChildren<Transform>(false);
            for(int i = 0; i < list.Length; ++i)
            {
                if(list[i].tag == "Shadow")
                {
                    this._boneTransform = list[i];
                    break;
                }
            }
            
            // The animation controller drives the animator of the model just shown.
            this._animController.SetCurrentAnimator(this._currentModel.GetComponent<Animator>());

            if (this.OnModelChanged != null)
                this.OnModelChanged(this._currentModel);            
        }

        public void Clear()
        {
            // Destroys every cached instance and forgets their material controllers, so the next
            // ActiveModel loads from scratch; OnModelChanged is not raised here.
            foreach (KeyValuePair<string, GameObject> item in this._modelList)
            {
                GameObject.Destroy(item.Value);
            }

            this._modelList.Clear();
            this._materialControllers.Clear();            
            this._currentModel = null;
        }

        private void OnDead(ActorBase deadActor)
        {
            // Summoners keep their model on death. For other actors the model is hidden, its
            // effects are detached, listeners are told there is no model (null), and the dead
            // effect plays at the owner's position under its transform.
            if (this._currentModel != null && !this._owner.IsSummoner)
            {
                this._currentModel.SetActive(false);

                Utility.SingletonMonoBehaviour<Effect.EffectManager>.Instance.DetachAll(CurrentModel);
                if (this.OnModelChanged != null)
                    this.OnModelChanged(null);

                Utility.SingletonMonoBehaviour<Effect.EffectManager>.Instance.Attach(
                    this._owner.transform,
                    this._owner.gameObject.transform.position,
                    this._owner.Info.ActorInfo.Effect.DeadEffectPath?.GetValue());
            }
        }

        /// <summary>
        /// Shows the current model again and notifies listeners, without reloading it or
        /// reattaching effects.
        /// </summary>
        public void ActiveCurrentModel()
        {
            if(this._currentModel != null)
            {
                this._currentModel.SetActive(true);

                if (this.OnModelChanged != null)
                    this.OnModelChanged(this._currentModel);
            }
        }

        public void ResetColor()
        {
            if (this._currentModel == null)
                return;

            _materialControllers[_currentModel].ResetColor();
        }

        public void SetColor(Color color)
        {
            if (this._currentModel == null)
                return;

            _materialControllers[_currentModel].SetColor(color);
        }

        public void SetVisible(bool isVisible)
        {
            if (null == this._currentModel)
                return;

            // Toggles both the GameObject and every Renderer beneath it, inactive ones included,
            // so the renderers match the requested state.
            this._currentModel.SetActive(isVisible);

            var renderers = this._currentModel.GetComponentsInChildren<Renderer>(true);
            for(int i = 0; i < renderers.Length; ++i)
            {
                renderers[i].enabled = isVisible;
            }            
        }

        public void SetMaterialType(ActorMaterialType type)
        {
            if (this._currentModel == null)
                return;

            var controller = this._materialControllers[this._currentModel];
            // Skips the work when the controller already reports this type.
            if(controller.CurrentType == type)
                return;

            switch(type)
            {
                case ActorMaterialType.Main:
                    controller.ResetMaterial();
                    controller.ResetColor();
                    break;
                // Both X-ray types go through SetXray; the flag is true only for RedXray.
                case ActorMaterialType.Xray:
                    controller.SetXray(false);
                    break;
                case ActorMaterialType.RedXray:
                    controller.SetXray(true);
                    break;
            }
        }

        public void SetSaturation(float value)
        {
            if (this._currentModel == null)
                return;

            _materialControllers[_currentModel].SetSaturation(value);
        }

        public void SetOutlineColor(Color color, float width)
        {
            if (this._currentModel == null)
                return;

            _materialControllers[_currentModel].SetOutlineColor(color, width);
        }

        private void OnDamaged(Actor attacker, ActorBase defender, AttackType attackType)
        {
            // A flash still running blocks a new one. With no task yet, the null-conditional gives
            // null, which does not equal false, so the flash starts.
            if(this._colorAnimationTask?.IsEnd == false)
            {
                return;
            }

            if (this._currentModel == null)
                return;

            // Own-team actors flash in MyTeamHitColor and others in EnemyTeamHitColor, timed by
            // HitColorChangeTime, HitColorTime and HitColorReturnTime from directing info.
            var isMyTeam = SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.IsOurTeam(this._owner);
            var info = Common.StaticInfo.StaticInfoManager.Instance.DirectingInfo;
            _colorAnimationTask = _materialControllers[_currentModel].ColorAnimation(
                isMyTeam ? _sharedData.MyTeamHitColor : _sharedData.EnemyTeamHitColor,
                info.HitColorChangeTime, info.HitColorTime, info.HitColorReturnTime);
        }

        public void SetRenderQueue(int order)
        {
            // Precondition: a model must be current, because a null key makes the dictionary
            // lookup throw.
            this._materialControllers[this._currentModel].SetRenderQueue(order);
        }
    }
}
