/*
 * Lobby scene context. Once all scenes load, it clears effects and asks the server selector for
 * the lobby URL. The discovered URL initializes the web client with session-expiry and
 * server-check callbacks, registers the lobby handler and enters the lobby. Leaving unregisters
 * the handler.
 */
using Net.WWW;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace Game
{
	using UI2.Common;
	using Utility;

	public class LobbySceneContext : AbstractSceneContext
    {
        private readonly LobbyHandler _lobbyHandler = null;

        public LobbySceneContext(string mainSceneName, LobbyHandler handler, ServerSelector serverSelector)
            : base(mainSceneName, serverSelector)
        {
            _lobbyHandler = handler;

            // With no selector, nothing subscribes and no URL is requested, so EnterLobby never
            // runs.
            if (ServerSelector != null)
            {
                ServerSelector.LobbyUrlDiscovered += EnterLobby;
            }
        }

        private void EnterLobby(string url, bool ssl)
        {
            Debug.Log(string.Format("Url : {0}, isSsl : {1}", url, ssl));

            WebClient.Instance.Init(url, false, OnSessionExpire, OnCheckingServer);
            WebClient.Instance.RegisterHandler(_lobbyHandler);
            _lobbyHandler.EnterLobby();
        }

        protected override void AllSceneLoadComplete()
        {
            Effect.EffectManager.Instance.Clear();
            if (ServerSelector != null)
            {
                ServerSelector.GetLobbyServerUrl();
            }

            // Loading is marked done right after the URL request starts, not after the lobby is
            // entered.
            IsLoading = false;
        }

        protected override void EnterContext()
        {
        }

        public override Task LeaveContext()
        {
            WebClient.Instance.UnregisterHandler(_lobbyHandler);
            // Task.Delay(0) returns an already completed task.
            return Task.Delay(0);
        }

        public override void Update()
        {
        }

        private void OnSessionExpire()
        {
            MessageBox messageBox = MessageBox.Instance;

            // On session expiry, the message box offers a single OK button that quits the
            // application.
            messageBox.AddButton(Localizing.Instance.MessageBox_OK.GetValue(),
                                 () =>
                                 {
                                     Application.Quit();
                                 },
                                 UIButton.ColorType.Blue);

            messageBox.Open(Localizing.Instance.GetValue("UI.LobbyErrors.Connection.Title"),
                            Localizing.Instance.GetValue("UI.LobbyErrors.Connection.Out"));
        }

        private void OnCheckingServer()
        {
            // The flag is set before TitleScene loads, so it is already true there.
            DynamicInfo.MyInfo.Instance.CheckingServer = true;
            SceneManager.LoadScene("TitleScene");
        }

        public override Task RefreshConnection()
        {
            // nothing to do.
            return Task.Delay(0);
        }
    }
}
