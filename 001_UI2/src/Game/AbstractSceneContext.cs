/*
 * Base class for a game context that loads one main scene plus any number of sub scenes and then
 * hands control to the subclass. DoLoadScene loads the scenes one by one and counts sceneLoaded
 * events, while DoLoadSceneAsync hands the work to AsyncSceneLoader. Both paths end by calling
 * AllSceneLoadComplete and then EnterContext. Subclasses also supply leaving, per-call Update and
 * reconnection.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Utility;

namespace Game
{
    /// <summary>
    /// Thrown by both load methods when the main scene name is null or empty.
    /// </summary>
    public class NoMainSceneException : Exception
    {
    }

    public abstract class AbstractSceneContext
    {
        private string _mainSceneName;
        private readonly List<string> _subSceneNames = new List<string>();
        private int _sceneLoadedCount;
        public bool IsLoading { get; set; }
        protected readonly ServerSelector ServerSelector;
        /// <summary>
        /// False unless a subclass overrides it with a real connection check.
        /// </summary>
        public virtual bool IsConnected => false;

        protected AbstractSceneContext(string mainScene, ServerSelector serverSelector)
        {
            this._mainSceneName = mainScene;
            this.ServerSelector = serverSelector;
            this.IsLoading = false;

        }

        public void SetMainScene(string sceneName)
        {
            this._mainSceneName = sceneName;
        }

        public void AddSubScene(string sceneName)
        {
            this._subSceneNames.Add(sceneName);
        }

        public void AddSubScene(List<string> sceneNameList)
        {
            this._subSceneNames.AddRange(sceneNameList);
        }

        /// <summary>
        /// LoadScene으로 모든 씬을 로드합니다.
        /// </summary>
        public void DoLoadScene()
        {
            if (string.IsNullOrEmpty(this._mainSceneName))
            {
                throw new NoMainSceneException();
            }
            this.IsLoading = true;

            SceneManager.sceneLoaded += this.OnGameSceneLoadComplete;

            // The first scene loaded replaces everything (Single) and every later one is added;
            // with sub scenes A and B, A loads Single, while B and the main scene load Additive.
            // With no sub scenes, the main scene itself loads Single.
            var loadMode = LoadSceneMode.Single;
            foreach (string subSceneName in this._subSceneNames)
            {
                BundleManager.LoadScene(subSceneName, loadMode);
                if(loadMode == LoadSceneMode.Single) loadMode = LoadSceneMode.Additive;
            }
            BundleManager.LoadScene(this._mainSceneName, loadMode);
        }

        /// <summary>
        /// LoadSceneAsync로 모든 씬을 로드합니다.
        /// </summary>
        public void DoLoadSceneAsync()
        {
            if (string.IsNullOrEmpty(this._mainSceneName))
            {
                throw new NoMainSceneException();
            }

            SingletonMonoBehaviour<AsyncSceneLoader>.Instance.Do(this._subSceneNames.ToArray(), this._mainSceneName, () =>
            {
                this.AllSceneLoadComplete();
                this.EnterContext();
            });
            this.IsLoading = true;
        }

        private void OnGameSceneLoadComplete(Scene scene, LoadSceneMode sceneMode)
        {
            this._sceneLoadedCount++;
            // Makes the loaded scene active when its name occurs inside the main scene name, so
            // the main scene ends up active.
            if (this._mainSceneName.IndexOf(scene.name) != -1)
            {
                SceneManager.SetActiveScene(scene);
            }

            // Expects one event per sub scene plus one for the main scene; with two sub scenes,
            // the third event resets the count, unsubscribes and runs the subclass hooks.
            if (this._sceneLoadedCount >= (this._subSceneNames.Count + 1))
            {
                this._sceneLoadedCount = 0;
                SceneManager.sceneLoaded -= this.OnGameSceneLoadComplete;
                this.AllSceneLoadComplete();
                this.EnterContext();
                this.IsLoading = false;
            }
        }
        protected abstract void AllSceneLoadComplete();
        protected abstract void EnterContext();
        public abstract Task LeaveContext();
        public abstract void Update();
        public abstract Task RefreshConnection();
    }
}
