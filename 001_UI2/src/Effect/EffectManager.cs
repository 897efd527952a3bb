/*
 * Tracks each spawned visual and audio effect under an integer serial, starting at 1, and returns
 * 0 when nothing was registered. The Attach overloads load prefabs through VaPool, subscribe this
 * manager to each controller's finish event, and record the pair as a VaContext in _effects.
 * Effects tied to a caller's GameObject are also listed in _managedEffects. Effects placed at a
 * position get a holder object under a persistent root, listed in _unmanagedObjects. Detach only
 * asks controllers to finish, and entries leave the tables when OnFinishEffect and OnFinishAudio
 * run. Init must run before any other call, and UpdateControllers must be driven from outside.
 */
namespace Effect
{
    using System.Collections;
    using System.Collections.Generic;
    using Common.StaticData;
    using UnityEngine;
    using Utility;
    public class EffectManager : SingletonMonoBehaviour<EffectManager>
    {
        /// <summary>
        /// Pairs the visual and audio halves registered under one serial. Parent is set only for
        /// entries that also appear in _managedEffects, and each half is set to null as it
        /// finishes.
        /// </summary>
        private class VaContext
        {
            public GameObject Parent;
            public EffectController Effect;
            public AudioController Audio;
        }

        /// <summary>
        /// Last serial handed out. It is pre-incremented, so the first registration gets 1 and 0
        /// stays free to mean failure.
        /// </summary>
        private int _currentSerial;
        /// <summary>
        /// Maps each live serial to its context. Exist, GetController and Detach look entries up
        /// here.
        /// </summary>
        private Dictionary<int, VaContext> _effects;
        /// <summary>
        /// Maps caller-supplied or holder GameObjects to the contexts attached to them. DetachAll
        /// and SetSpeed read it, and Remove drops a key once its list is empty.
        /// </summary>
        private Dictionary<GameObject, List<VaContext>> _managedEffects;   
        /// <summary>
        /// Root for holder objects created at a position. Init keeps it across scene loads.
        /// </summary>
        private GameObject _unmanagedParent;
        /// <summary>
        /// Maps a serial to the holder object created for it, which Remove destroys.
        /// </summary>
        private Dictionary<int, GameObject> _unmanagedObjects;   
        /// <summary>
        /// Controllers ticked by UpdateControllers. Each finish handler takes its controller out
        /// again.
        /// </summary>
        private List<IController> _controllers;
        /// <summary>
        /// Loads prefabs by path and instantiates a new copy on each Take.
        /// </summary>
        private VaPool _pool;
        /// <summary>
        /// Handed to each EffectController through InitEffect.
        /// </summary>
        private EffectPool _effectPool;
        
        /// <summary>
        /// Decides per audio path whether another copy may start. Only the two path-based Attach
        /// overloads consult it.
        /// </summary>
        AudioDuplicationManager _audioDuplicationManmager;
  
        /// <summary>
        /// Builds every container and the persistent root. Attach, Detach and Clear all dereference
        /// these fields, so this must run first.
        /// </summary>
        public override void Init()
        {
            _currentSerial = 0;
            _effects = new Dictionary<int, VaContext>();
            _managedEffects = new Dictionary<GameObject, List<VaContext>>();
            _controllers = new List<IController>();

           _unmanagedParent = new GameObject("unmanagedEffectParent");
           _unmanagedParent.transform.position = Vector3.zero;
           DontDestroyOnLoad(_unmanagedParent);
           _unmanagedObjects = new Dictionary<int, GameObject>();

            _pool = new VaPool();
            _effectPool = new EffectPool();

            _audioDuplicationManmager = new AudioDuplicationManager();
        }
        
        /// <summary>
        /// 이펙트를 등록한다.
        /// </summary>
        /// <param name="ownerTransform">팀 컬러를 적용할 소유자</param>
        /// <param name="position">이펙트 위치</param>
        /// <param name="pathInfo">이펙트 경로 정보</param>
        public int Attach(Transform ownerTransform, Vector3 position, VAPathInfo pathInfo)
        {
            // A null path info registers nothing and returns 0 without consuming a serial.
            if (pathInfo == null) { return 0; }

            // 링크 데이터를 등록할 아이디를 만든다.
            int seiral = ++_currentSerial;

            // 부모객체를 붙일 객체를 만든다.
            GameObject parent = new GameObject("effectParent");
            // The holder sits under the persistent root at a fixed world position, so it does not
            // follow the owner. It is tracked in _unmanagedObjects and not in _managedEffects.
            parent.transform.parent = _unmanagedParent.transform;
            parent.transform.position = position;

            VaContext vaContext = new VaContext();

            // 이펙트를 attach 한다.
            GameObject effectobj = _pool.Take(pathInfo.Visual);
            if (effectobj != null)
            {
                EffectController effectć = effectobj.GetComponent<EffectController>();
                effectć.InitEffect(_effectPool, seiral);
                effectć.OnFinishEffect += OnFinishEffect;
                vaContext.Effect = effectć;
                effectć.Attach(parent);

                // Team colour is applied only when an owner is given. The flag passed here is
                // true, while the GameObject overload passes false.
                if (ownerTransform != null)
                {
                    effectć.ApplyTeamColor(ownerTransform, true);
                }

                _controllers.Add(effectć);
            }

            // 사운드를 attach한다.
            GameObject audioObj = _pool.Take(pathInfo.Audio);
            // The audio object is taken from the pool before CanPlay is checked. When playback is
            // refused, that instance is destroyed here.
            if (audioObj != null && _audioDuplicationManmager.CanPlay(pathInfo.Audio))
            {
                AudioController audioc = audioObj.GetComponent<AudioController>();
                audioc.InitAudio(seiral);
                audioc.OnFinishAudio += OnFinishAudio;
                vaContext.Audio = audioc;      
                audioc.Attach(parent);

                _audioDuplicationManmager.AddPlayingController(pathInfo.Audio, audioc);              

                _controllers.Add(audioc);
            }
            else if (audioObj != null)
            {
                Destroy(audioObj);
            }

            // The serial is registered and returned even when neither path produced an object and
            // both halves are null.
            _effects.Add(seiral, vaContext);
            // 등록된 효과를 등록해놓는다.
            _unmanagedObjects.Add(seiral, parent);

            return seiral;
        }

        public int Attach(EffectAttachInfo attachInfo)
        {
            if (attachInfo == null || attachInfo.Parent == null) { return 0; }

            // A zero offset attaches to the parent itself. Any other offset spawns at a fixed
            // point with the parent as team owner. For example, a parent at (1,0,0) with offset
            // (0,2,0) places the holder at (1,2,0), and the holder does not move with the parent
            // afterwards.
            if (attachInfo.Offset.magnitude == 0f)
            {
                return Attach(attachInfo.Parent, attachInfo.EffectPath);
            }
            else
            {
                return Attach(attachInfo.Parent.transform, attachInfo.Parent.transform.position + attachInfo.Offset, attachInfo.EffectPath);
            }
        }
        
        /// <summary>
        /// Attaches to a caller-owned GameObject without creating a holder. The context records the
        /// parent and is listed under it in _managedEffects, so DetachAll and SetSpeed can find it.
        /// Remove never destroys this parent.
        /// </summary>
        public int Attach(GameObject parent, VAPathInfo pathInfo)
        {
            if (pathInfo == null || parent == null) { return 0; }

            // 링크 데이터를 등록할 아이디를 만든다.
            int seiral = ++_currentSerial;

            VaContext vaContext = new VaContext();
            vaContext.Parent = parent;

            GameObject effectobj = _pool.Take(pathInfo.Visual);
            if (effectobj != null)
            {
                EffectController effectć = effectobj.GetComponent<EffectController>();
                effectć.InitEffect(_effectPool, seiral);
                effectć.OnFinishEffect += OnFinishEffect;
                vaContext.Effect = effectć;
                effectć.Attach(parent);
                // Team colour is always tried against the parent here, with the flag passed as
                // false.
                effectć.ApplyTeamColor(parent.transform, false);
                _controllers.Add(effectć);
            }

            GameObject audioObj = _pool.Take(pathInfo.Audio);
            if (audioObj != null && _audioDuplicationManmager.CanPlay(pathInfo.Audio))
            {
                AudioController audioc = audioObj.GetComponent<AudioController>();
                audioc.InitAudio(seiral);
                audioc.OnFinishAudio += OnFinishAudio;
                vaContext.Audio = audioc;

                audioc.Attach(parent);

                _audioDuplicationManmager.AddPlayingController(pathInfo.Audio, audioc);

                _controllers.Add(audioc);
            }
            else if (audioObj != null)
            {
                Destroy(audioObj);
            }

            _effects.Add(seiral, vaContext);
            // The first effect on a parent creates its list, and later ones append to it.
            if (_managedEffects.ContainsKey(parent) == false)
            {
                _managedEffects.Add(parent, new List<VaContext>());
            }

            _managedEffects[parent].Add(vaContext);

            return seiral;
        }

        /// <summary>
        /// 이펙트를 등록한다.(시각 효과만..)
        /// </summary>
        /// <param name="position">이펙트 위치</param>
        /// <param name="effectCont">이펙트 컨트롤러</param>
        public int AttachVisualOnly(Vector3 position, EffectController effectCont)
        {
            // The controller comes from the caller rather than from _pool. InitEffect gives it the
            // new serial that its finish event reports back.
            if (effectCont == null) { return 0; }

            // 링크 데이터를 등록할 아이디를 만든다.
            int seiral = ++_currentSerial;

            // 부모객체를 붙일 객체를 만든다.
            GameObject parent = new GameObject("effectParent");
            parent.transform.parent = _unmanagedParent.transform;
            parent.transform.position = position;

            VaContext vaContext = new VaContext();
            // 등록된 효과를 등록해놓는다.
            vaContext.Parent = parent;

            // 이펙트를 attach 한다.
            effectCont.InitEffect(_effectPool, seiral);
            effectCont.OnFinishEffect += OnFinishEffect;
            vaContext.Effect = effectCont;
            effectCont.Attach(parent);
            
            _effects.Add(seiral, vaContext);
            _unmanagedObjects.Add(seiral, parent);
            // The new "effectParent" is keyed into _managedEffects here and also added to
            // _unmanagedObjects, so Remove destroys it.
            if (_managedEffects.ContainsKey(parent) == false)
            {
                _managedEffects.Add(parent, new List<VaContext>());
            }

            _managedEffects[parent].Add(vaContext);

            return seiral;
        }

        /// <summary>
        /// 오디오를 등록한다.(청감 효과만..)
        /// </summary>
        /// <param name="position">오디오 위치</param>
        /// <param name="audioCont">오디오 컨트롤러</param>
        public int AttachAudioOnly(Vector3 position, AudioController audioCont)
        {
            // As in AttachVisualOnly, the caller supplies the controller, and no
            // duplicate-playback check is made for it.
            if (audioCont == null) { return 0; }

            // 링크 데이터를 등록할 아이디를 만든다.
            int seiral = ++_currentSerial;

            // 부모객체를 붙일 객체를 만든다.
            GameObject parent = new GameObject("audioParent");
            parent.transform.parent = _unmanagedParent.transform;
            parent.transform.position = position;

            VaContext vaContext = new VaContext();
            // 등록된 효과를 등록해놓는다.
            vaContext.Parent = parent;

            // 사운드를 attach한다.              
            audioCont.InitAudio(seiral);
            audioCont.OnFinishAudio += OnFinishAudio;
            vaContext.Audio = audioCont;
            audioCont.Attach(parent);
            _unmanagedObjects.Add(seiral, parent);
            
            _effects.Add(seiral, vaContext);
            if (_managedEffects.ContainsKey(parent) == false)
            {
                _managedEffects.Add(parent, new List<VaContext>());
            }

            _managedEffects[parent].Add(vaContext);

            return seiral;
        }

        /// <summary>
        /// 인게임에서 쓰는 UI 사운드를 재생
        /// </summary>
        public int PlayUISound(string path)
        {
            // The serial is taken before the load. A path that fails to load still advances the
            // counter while returning 0.
            int seiral = ++_currentSerial;

            GameObject audioObj = _pool.Take(path);
            if (audioObj == null)
            {
                return 0;
            }

            // 부모객체를 붙일 객체를 만든다.
            VaContext vaContext = new VaContext();
            // The holder is at the origin and the context has no Parent, so this sound is
            // reachable only by serial. No duplicate-playback check applies.
            GameObject parent = new GameObject("audioParent");
            parent.transform.parent = _unmanagedParent.transform;
            parent.transform.position = Vector3.zero;

            AudioController audioc = audioObj.GetComponent<AudioController>();
            audioc.InitAudio(seiral);
            audioc.OnFinishAudio += OnFinishAudio;
            vaContext.Audio = audioc;
            audioc.Attach(parent);
            _controllers.Add(audioc);
            _effects.Add(seiral, vaContext);
            _unmanagedObjects.Add(seiral, parent);
            return seiral;
        }

        /// <summary>
        /// 오브젝트와 관련된 효과를 모두 분리한다.
        /// </summary>
        public void Detach(int serial)
        {
            // Serial 0 and unknown serials are ignored, so calling this again after removal does
            // nothing.
            if (serial == 0) { return; }

            if (_effects.ContainsKey(serial) == false)
            {
                return;
            }

            VaContext vaContext = _effects[serial];

            // 이펙트를 분리한다.
            EffectController effectCont = vaContext.Effect;
            if (effectCont != null)
            {
                // This only asks the controller to finish. The context is removed later by
                // OnFinishEffect or OnFinishAudio, when the controllers raise their finish events.
                effectCont.FinishEffect(true);
            }

            // 오디오를 분리한다.
            if (vaContext.Audio != null && vaContext.Audio.DetachWhenFinish == false)
            {
                vaContext.Audio.FinishAudio(true);
            }
        }

        /// <summary>
        /// 특정 연결체가 가진 모든 효과를 제거한다.
        /// </summary>
        /// <param name="parent">효과가 연결된 오브젝트</param>
        public void DetachAll(GameObject parent)
        {
            // A parent with nothing attached is ignored.
            if (_managedEffects.ContainsKey(parent) == false)
            {
                return;
            }

            List<VaContext> effects = _managedEffects[parent];
            // Serials are gathered before any Detach call. Finish handlers reached from Detach may
            // call Remove, which edits this same list.
            List<int> seirialList = new List<int>();
            for (int i = 0; i < effects.Count; ++i)
            {
                int seirial = 0;
                if (effects[i].Effect != null)
                {
                    seirial = effects[i].Effect.Serial;
                }
                // When both halves exist, the audio's serial overwrites the effect's. Entries with
                // neither half are skipped.
                if (effects[i].Audio != null)
                {
                    seirial = effects[i].Audio.Serial;
                }

                if (seirial == 0) { continue; }

                seirialList.Add(seirial);
            }

            for (int i = 0; i < seirialList.Count; i++)
            {
                Detach(seirialList[i]);
            }
        }

        /// <summary>
        /// Caches the prefabs of both paths in _pool without instantiating them. It returns the
        /// number of distinct prefabs cached so far, which EffectPreloader uses to pace its frames.
        /// Null path info just reports the count.
        /// </summary>
        public int Preload(VAPathInfo pathInfo)
        {
            if (pathInfo == null) { return _pool.ObjectCount; }

            if (pathInfo.Visual != null)
            {
                _pool.Preload(pathInfo.Visual);
            }

            if (pathInfo.Audio != null)
            {
                _pool.Preload(pathInfo.Audio);
            }

            return _pool.ObjectCount;
        }

        /// <summary>
        /// 모든 효과 및 연결됬던 정보를 초기화한다.
        /// </summary>
        public void Clear()
        {
            // The first pass asks every registered controller to finish. Keys are copied first
            // because the finish handlers can remove entries from _effects.
            List<int> serialList = new List<int>(_effects.Keys);
            for (int i = 0; i < serialList.Count; i++)
            {
                Detach(serialList[i]);
            }

            // Both pools are emptied before the leftover entries are destroyed.
            _pool.Clear();
            _effectPool.Clear();

            // Serials are gathered again after the detach pass, so only entries still registered
            // are destroyed here. They are then handed to Remove, which also destroys their
            // holders.
            List<int> serials = new List<int>();
            foreach (int s in _effects.Keys)
            {
                serials.Add(s);
            }

            for (int i = 0; i < serials.Count; ++i)
            {
                VaContext ctx = _effects[serials[i]];
                if (ctx.Effect != null) { Destroy(ctx.Effect.gameObject); }
                if (ctx.Audio != null) { Destroy(ctx.Audio.gameObject); }
                Remove(serials[i]);
            }

            // The final resets empty every table regardless of what the loop removed.
            _controllers.Clear();
            _managedEffects.Clear();
            _unmanagedObjects.Clear();
            _effects.Clear();
        }

        /// <summary>
        /// Handler subscribed by every attach path that has a visual half. Serials no longer
        /// registered are ignored.
        /// </summary>
        private void OnFinishEffect(EffectController ec)
        {
            if (_effects.ContainsKey(ec.Serial) == false)
            {
                return;
            }

            // 수신자 분리..
            ec.OnFinishEffect -= OnFinishEffect;

            // 오브젝트와 연결을 끊는다.
            VaContext vaContext = _effects[ec.Serial];

            // 이펙트는 컨트롤러를 리스트에서 제거하고 객체를 파괴한다.
            if (vaContext.Effect != null)
            {
                _controllers.Remove(vaContext.Effect);
                Destroy(vaContext.Effect.gameObject);
            }
            vaContext.Effect = null;

            // 이펙트만 있는게 아니라면.. 별도로 파관하진 않는다.
            if (vaContext.Audio == null)
            {
                // For example, an entry with both halves keeps its context when the effect ends
                // first. The audio's later finish finds Effect null and removes the entry.
                Remove(ec.Serial);
            }
        }

        /// <summary>
        /// Mirror of OnFinishEffect for the audio half. It removes the context only once the effect
        /// half is also gone.
        /// </summary>
        private void OnFinishAudio(AudioController ac)
        {
            if (_effects.ContainsKey(ac.Serial) == false)
            {
                return;
            }

            // 수신자 분리..
            ac.OnFinishAudio -= OnFinishAudio;

            VaContext vaContext = _effects[ac.Serial];

            // 오디오 컨트롤러를 리스트에서 제거하고 객체를 파괴한다.
            if (vaContext.Audio != null)
            {
                _controllers.Remove(vaContext.Audio);
                Destroy(vaContext.Audio.gameObject);
            }
            vaContext.Audio = null;

            // 오디오만 있는게 아니라면.. 별도로 파관하진 않는다.
            if (vaContext.Effect == null)
            {
                Remove(ac.Serial);
            }
        }

        /// <summary>
        /// Drops a serial from every table. For a holder created here, it also takes out of
        /// _controllers the controllers found directly on the holder, then destroys the holder with
        /// its children.
        /// </summary>
        private void Remove(int serial)
        {
            if (serial == 0) { return; }

            // 등록 해제된.. 객체를 관리 리스트에서 제거한다.
            if (_effects.ContainsKey(serial))
            {
                GameObject parent = _effects[serial].Parent;
                if (parent != null)
                {
                    if (_managedEffects.ContainsKey(parent) != false)
                    {
                        // The context object itself is removed from the parent's list. The
                        // parent's key is removed from _managedEffects once its list becomes empty.
                        _managedEffects[parent].Remove(_effects[serial]);
                        if (_managedEffects[parent].Count == 0)
                        {
                            _managedEffects.Remove(parent);
                        }
                    }
                }

                _effects.Remove(serial);
            }

            if (_unmanagedObjects.ContainsKey(serial))
            {
                _controllers.Remove(_unmanagedObjects[serial].GetComponent<EffectController>());
                _controllers.Remove(_unmanagedObjects[serial].GetComponent<AudioController>());
                Destroy(_unmanagedObjects[serial]);
                _unmanagedObjects.Remove(serial);
            }
        }

        /// <summary>
        /// 관리되는 연결체를 검색한다.
        /// </summary>
        public T GetController<T>(int serial) where T : class, IController
        {
            // The type match is exact. EffectController or AudioController returns that half,
            // which may be null, and any other T, including IController, returns null.
            if (_effects.ContainsKey(serial) == false)
            {
                return null;
            }

            VaContext effectInfo = _effects[serial];

            if (typeof(T) == typeof(EffectController))
            {
                return effectInfo.Effect as T;
            }
            else if (typeof(T) == typeof(AudioController))
            {
                return effectInfo.Audio as T;
            }

            return null;
        }

        /// <summary>
        /// Only the visual halves of entries listed under obj are changed. Audio and position-based
        /// entries are untouched.
        /// </summary>
        public void SetSpeed(GameObject obj, float speed)
        {
            if (_managedEffects.ContainsKey(obj) == false)
            {
                return;
            }

            List<VaContext> vaContexts = _managedEffects[obj];
            for (int i = 0; i < vaContexts.Count; ++i)
            {
                if (vaContexts[i].Effect == null || vaContexts[i].Effect.GetComponent<EffectController>() == null)
                {
                    continue;
                }

                vaContexts[i].Effect.GetComponent<EffectController>().SetSpeed(speed);
            }
        }

        /// <summary>
        /// Ticks each registered controller once per call. Nothing in this class calls it, so the
        /// owner must.
        /// </summary>
        public void UpdateControllers()
        {
            for (int i = 0; i < _controllers.Count; ++i)
            {
                _controllers[i].Update();
            }
        }

        /// <summary>
        /// Recolours the visual half of a registered entry by teamObject. A missing object, an
        /// unknown serial or an audio-only entry does nothing.
        /// </summary>
        public void TryApplyTeamColor(int serial, GameObject teamObject)
        {
            if (teamObject == null) { return; }

            EffectController controller = GetController<EffectController>(serial);
            if (controller == null)
            { 
                return;
            }

            controller.ApplyTeamColor(teamObject.transform, true);
        }

        /// <summary>
        /// Runs WaitProcess on CoroutineManager and returns its handle so callers can yield on it.
        /// After time seconds the entity is detached if it is still non-null.
        /// </summary>
        public YieldInstruction StartWaitDestroy(EffectEntity entity, float time)
        {
            return CoroutineManager.StartCoroutine(WaitProcess(entity, time));
        }

        private IEnumerator WaitProcess(EffectEntity entity, float time)
        {
            yield return new WaitForSeconds(time);

            if (entity != null)
                entity.Detach();
        }

        public void ClearPool()
        {
        }

        /// <summary>
        /// True while the serial is registered, that is, until Remove or Clear drops it.
        /// </summary>
        public bool Exist(int serial)
        {
            return _effects.ContainsKey(serial);
        }
    }
}
