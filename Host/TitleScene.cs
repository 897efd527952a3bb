/*
 * Builds the title scene's objects in code. Load registers a GameManager prefab and an intro clip
 * with Resources, then makes a canvas holding a message box and the bundle-update screen. It then
 * adds a server selector, a bundle manager and a prepare manager wired to one another. Every root
 * is created inactive and all are activated together at the end, so no component starts before its
 * references are set. Private serialized fields are filled by reflection through SetField.
 */
using System.Reflection;
using UI2.Common;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.Video;
using Utility;

namespace Host
{
    /// <summary>
    /// The first scene's objects with the values their inspector holds, the GameManager prefab
    /// that the bundle update instantiates once it is done, and the blank intro video that plays
    /// during a download. The server selector reads the version list of the lobby server at
    /// lobbyUrl, and the bundles come from the same server.
    /// </summary>
    public static class TitleScene
    {
        public const string LobbyScene = "scenes:Lobby";
        public const string MainScene = "scenes:InGame";

        public static void Load(string lobbyUrl)
        {
            RegisterGameManagerPrefab();
            Resources.Register("Video/Intro", new VideoClip());

            var canvas = NewObject("Canvas", null);
            canvas.AddComponent<Canvas>();
            var messageBox = NewMessageBox(canvas.transform);

            var serverSelector = NewObject("ServerSelector", null).AddComponent<ServerSelector>();
            serverSelector.LobbySelectorType = ServerSelector.ServerSelectorType.Auto;
            serverSelector.GameServerSelectorType = ServerSelector.ServerSelectorType.Auto;
            // With lobbyUrl "L" this reads L/versions/version_info.json, and the bundle URL below
            // is L/bundles/ followed by Constants.Version.
            serverSelector.ManualEntryHostUrl = lobbyUrl + "/versions/version_info.json";
            serverSelector.MessageBox = messageBox;
            SetField(serverSelector, "_isDistribution", false);

            var bundleManager = NewObject("BundleManager", null).AddComponent<BundleManager>();
            bundleManager.cdnUrl = lobbyUrl + "/bundles/" + Types.Constants.Version;
            // This is an empty array rather than null, so no bundle is preloaded.
            bundleManager.preloadBundles = new string[0];
            bundleManager.bundleUpdate = NewBundleUpdate(canvas.transform);
            bundleManager.MessageBox = messageBox;

            var prepareManager = NewObject("PrepareManager", null).AddComponent<PrepareManager>();
            prepareManager.ServerSelector = serverSelector;
            prepareManager.TheBundleManager = bundleManager;
            prepareManager.UnderConstructionUI = NewObject("UnderConstruction", canvas.transform);
            // The panel is kept hidden; as a canvas child it would otherwise show once the canvas
            // is activated.
            prepareManager.UnderConstructionUI.SetActive(false);
            prepareManager.ClientVersionText = NewObject("ClientVersion", canvas.transform).AddComponent<Text>();

            // The roots are activated last and in this order, canvas first. Children that were
            // deactivated on their own, such as the message box and the hidden panels, stay
            // hidden.
            foreach (var root in new[] { canvas, serverSelector.gameObject, bundleManager.gameObject, prepareManager.gameObject })
            {
                root.SetActive(true);
            }
        }

        private static void RegisterGameManagerPrefab()
        {
            // With no parent this object starts inactive, so its GameManager does not start while
            // its fields are still unset.
            var prefab = NewObject("GameManager", null);
            var gameManager = prefab.AddComponent<GameManager>();
            gameManager.StartContextType = GameContextType.Lobby;
            gameManager.LobbyScene = LobbyScene;
            gameManager.MainScene = MainScene;
            prefab.AddComponent<LobbyHandler>();
            SetField(prefab.AddComponent<UserConfig>(), "_audioMixer", new AudioMixer());
            Resources.Register("prefab/GameManager", prefab);
            prefab.SetActive(true);
        }

        private static BundleUpdate NewBundleUpdate(Transform canvas)
        {
            var bundleUpdate = NewObject("BundleUpdate", canvas).AddComponent<BundleUpdate>();
            var parent = bundleUpdate.transform;
            // Each object is named after the private field it fills. A name that matches no field
            // of BundleUpdate makes SetField throw.
            foreach (var name in new[] { "_additionalDescriptionOfTop", "_additionalDescriptionOfCenter", "_additionalDescriptionOfBottom", "_checkVersionText", "_buttonLabel", "_downloadRate", "_updateComplet" })
            {
                SetField(bundleUpdate, name, NewObject(name, parent).AddComponent<Text>());
            }
            // These three start hidden, unlike the Text objects above.
            foreach (var name in new[] { "_additionalMessage", "_progressBarBG", "_introPage" })
            {
                var go = NewObject(name, parent);
                go.SetActive(false);
                SetField(bundleUpdate, name, go);
            }
            var button = NewObject("Button", parent).AddComponent<Button>();
            button.onClick.AddListener(bundleUpdate.OnButtonClicked);
            SetField(bundleUpdate, "_button", button);
            SetField(bundleUpdate, "_progressBar", NewObject("ProgressBar", parent).AddComponent<Image>());
            var videoImage = NewObject("Video", parent);
            // The video object also carries a Button, but only its RawImage is stored, in
            // _videoImage.
            videoImage.AddComponent<Button>();
            SetField(bundleUpdate, "_videoImage", videoImage.AddComponent<RawImage>());
            SetField(bundleUpdate, "_videoBackground", NewObject("VideoBackground", parent).AddComponent<RawImage>());
            return bundleUpdate;
        }

        private static MessageBox NewMessageBox(Transform canvas)
        {
            var messageBox = NewObject("MessageBox", canvas).AddComponent<MessageBox>();
            var parent = messageBox.transform;
            // The title and text fields are set directly. The grid, button element and close
            // button are private and go through SetField.
            messageBox._titleField = NewObject("Title", parent).AddComponent<Text>();
            messageBox._textField = NewObject("Text", parent).AddComponent<Text>();
            var grid = NewObject("Grid", parent).AddComponent<GridLayoutGroup>();
            var buttonElement = NewObject("ButtonElement", parent).AddComponent<Button>();
            NewObject("Text", buttonElement.transform).AddComponent<Text>();
            NewObject("Background", buttonElement.transform).AddComponent<Image>();
            SetField(messageBox, "_grid", grid);
            SetField(messageBox, "_buttonElement", buttonElement);
            SetField(messageBox, "_closeButton", NewObject("CloseButton", parent).AddComponent<Button>());
            // The button element and the message box both start hidden, and activating the canvas
            // later does not show them.
            buttonElement.gameObject.SetActive(false);
            messageBox.gameObject.SetActive(false);
            return messageBox;
        }

        /// <summary>
        /// An object that stays inactive, so that none of its messages runs, until it is set
        /// active: roots once the whole scene is built; children below it are active.
        /// </summary>
        private static GameObject NewObject(string name, Transform parent)
        {
            var go = new GameObject(name);
            if (parent == null)
            {
                go.SetActive(false);
            }
            else
            {
                go.transform.SetParent(parent);
            }
            return go;
        }

        /// <summary>
        /// A [SerializeField] private field, which the inspector sets and code cannot.
        /// </summary>
        private static void SetField(object target, string name, object value)
        {
            // GetField on the runtime type with NonPublic finds only fields that type declares,
            // not private ones of a base class. A miss gives null, and SetValue then throws
            // NullReferenceException.
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
