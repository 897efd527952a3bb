/*
 * Runs the arena context. Once its scenes are loaded, it creates a message dispatcher and network
 * client, builds the session, arena, game logic, single-arena and recovery controllers around a
 * shared ArenaEntity, and registers them and itself as message handlers. EnterContext then either
 * connects to the game server with retries and identifies the player with WhoAmI, or, in reconnect
 * state, retries RefreshConnection from a coroutine and sends ReconnectInfo. Update pumps incoming
 * messages on each call and LeaveContext cleans up the client. Repeated connection failure sends
 * the player back to the lobby.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dratavex.Network.Protocol;
using DynamicInfo;
using Effect;
using Game.Controllers;
using UI2.Common;
using UI2.InGame;
using UI2.Lobby;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utility;

namespace Game
{
    public class ArenaSceneContext : AbstractSceneContext
    {
        // controllers
        private InGameManager _inGameManager;
        private SessionController _sessionController;
        private ArenaController _arenaController;
        private GameLogicController _gameLogicController;
        private SingleArenaController _singleArenaController;
        private RecoveryController _recoveryController;
        //----------

        protected Net.Dispatcher.IDispatcher _dispatcher;
        protected Net.INetSender _netClient;

        private ArenaEntity _arenaEntity;

        public ArenaSceneContext(string mainScene, List<string> subScenes, ServerSelector serverSelector) : base(mainScene, serverSelector)
        {
            this.AddSubScene(subScenes);
        }

        /// <summary>
        /// Depends on _netClient, which exists only after AllSceneLoadComplete has run.
        /// </summary>
        public override bool IsConnected
        {
            get { return this._netClient.IsConnected; }
        }

        protected override void AllSceneLoadComplete()
        {
            // The base DoLoadSceneAsync callback does not reset IsLoading, so it is cleared here;
            // on the synchronous path the base also clears it afterwards.
            this.IsLoading = false;
            SingletonMonoBehaviour<EffectManager>.Instance.Clear();

            // A fresh dispatcher and client are created on every load, and InitControllers uses
            // both, so they must exist before it runs.
            this._dispatcher = new Net.Dispatcher.MessageDispatcher();
            this._netClient = Net.NetClient.Create(this._dispatcher);

            this.InitControllers();
        }

        protected void InitControllers()
        {

            // inGameManager
            GameObject gameObject = GameObject.Find("InGame");
            // Looks up the object named InGame; if it is absent, the manager stays null and its
            // Init call below is skipped.
            this._inGameManager = (gameObject == null) ? null : gameObject.GetComponent<InGameManager>();

            // controllers
            this._dispatcher.ClearAllHandlers();

            // The arena, game logic, single-arena and recovery controllers all share this one
            // entity, stamped with the active scene's name as its stage id.
            this._arenaEntity = ArenaEntity.CreateArena();
            this._arenaEntity.StageSceneId = SceneManager.GetActiveScene().name;

            this._sessionController = new SessionController(this._netClient);
            this._arenaController = new ArenaController(this._netClient, this._arenaEntity);
            this._gameLogicController = new GameLogicController(this._netClient, this._arenaEntity);
            this._singleArenaController = new SingleArenaController(this._netClient, this._arenaEntity);
            // The recovery controller also receives the arena controller and the dispatcher
            // itself.
            this._recoveryController = new RecoveryController(this._netClient, this._arenaController, this._arenaEntity, this._dispatcher);

            // register controllers
            if (this._inGameManager != null)
            {
                this._inGameManager.Init(this._arenaController);
            }

            // The context registers itself as well, so it receives messages alongside the
            // controllers.
            this._dispatcher.RegisterHandler(this);
            this._dispatcher.RegisterHandler(this._sessionController);
            this._dispatcher.RegisterHandler(this._arenaController);
            this._dispatcher.RegisterHandler(this._gameLogicController);
            this._dispatcher.RegisterHandler(this._singleArenaController);
            this._dispatcher.RegisterHandler(this._recoveryController);
        }

        protected override async void EnterContext()
        {
            LobbyModel.Instance.IsReturnLobby = true;

            // In reconnect state the normal connect-and-WhoAmI path is skipped entirely, and a
            // coroutine retries RefreshConnection instead.
            if (SingletonMonoBehaviour<MyInfo>.Instance.CheckReconnect == MyInfo.ReconnectStateInfo.Reconnect)
            {
                CoroutineManager.StartCoroutine(this.RefreshConnectionAsIEnumerator());
                return;
            }

            // game server connect
            var hostEntity = this.ServerSelector.GetGameServer(SingletonMonoBehaviour<MyInfo>.Instance.MatchType);
            var connected = false;

            Debug.Log(string.Format("Connecting to GameServer, {0}:{1}", hostEntity.IPAddress, hostEntity.Port));
            // Makes up to 20 attempts, each raced against a 2000 ms timeout. A non-success result
            // closes the socket and waits a further 1000 ms, while a timeout closes it and retries
            // at once, so a run of timeouts alone lasts about 40 seconds.
            for (int Retries = 0; Retries < 20; ++Retries)
            {
                var task = this._netClient.Connect(hostEntity.IPAddress, hostEntity.Port);
                var timeout = Task.Delay(2000);

                var completeTask = await Task.WhenAny(task, timeout);
                if (completeTask == task)
                {
                    if (task.Result == Net.ConnectResult.Success)
                    {
                        connected = true;
                        break;
                    }
                    else
                    {
                        Debug.LogError("Can't connect to GameServer, result : " + task.Result);
                        await this._netClient.CloseSocket();
                        await Task.Delay(1000);
                    }
                }
                else
                {
                    Debug.LogError("Can't connect to GameServer, TimeOut");
                    await this._netClient.CloseSocket();
                }
            }


            // Once every attempt has failed, an error box is shown on top; its OK button clears
            // the reconnect state and loads the lobby context.
            if (!connected)
            {
                Debug.LogError("Failed to Connect GameServer");

                var messageBox = MessageBox.Instance;
                messageBox.AddButton(Localizing.Instance.GetValue("UI.MessageBox.OK"), () =>
                {
                    SingletonMonoBehaviour<MyInfo>.Instance.CheckReconnect = MyInfo.ReconnectStateInfo.NoNeedReconnect;
                    GameManager.Instance.LoadGameContext(GameContextType.Lobby);
                }, UIButton.ColorType.Blue);
                messageBox.Open(string.Empty, Localizing.Instance.GetValue("UI.DialogPopupWindow.Error.Disconnected").Replace("\\n", Environment.NewLine));
                messageBox.FloatOnTop();

                return;
            }

            // Only after a successful connect does the client identify itself with the player's
            // Pid.
            var whoAmI = new WhoAmI();
            whoAmI.Pid = SingletonMonoBehaviour<MyInfo>.Instance.Pid;
            this._netClient.Send(whoAmI, true);

            Debug.Log("Send WhoAmI");
        }

        #region 재 접속

        /// <summary>
        /// 게임 서버와 연결이 끊어진 상태입니다. Logout 처리
        /// </summary>
        public override async Task LeaveContext()
        {
            // Skipped when the client was never created, that is, before AllSceneLoadComplete has
            // run.
            if (this._netClient != null)
            {
                await this._netClient.Cleanup();
            }

            await Task.Delay(0);

            await Task.Delay(0);
        }

        public override void Update()
        {
            // There is nothing to poll before AllSceneLoadComplete has created the dispatcher.
            if (this._dispatcher == null)
            {
                return;
            }

            this._dispatcher.PollMessage(false);
        }

        /// <summary>
        /// Makes a single connection attempt with the same 2000 ms timeout as EnterContext, but on
        /// success sends ReconnectInfo with the Pid instead of WhoAmI. Failures only log, close the
        /// socket and, for a non-success result, wait 1000 ms, leaving retries to the caller.
        /// </summary>
        public override async Task RefreshConnection()
        {
            var hostEntity = this.ServerSelector.GetGameServer(SingletonMonoBehaviour<MyInfo>.Instance.MatchType);

            Debug.Log(string.Format("Reconnecting to GameServer, {0}:{1}", hostEntity.IPAddress, hostEntity.Port));

            var task = this._netClient.Connect(hostEntity.IPAddress, hostEntity.Port);
            var timeout = Task.Delay(2000);
            
            var completeTask = await Task.WhenAny(task, timeout);
            
            if (completeTask == task)
            {
                if (task.Result == Net.ConnectResult.Success)
                {
                    var reconnectInfo = new ReconnectInfo();
                    reconnectInfo.Pid = SingletonMonoBehaviour<MyInfo>.Instance.Pid;

                    this._netClient.Send(reconnectInfo, true);

                    Debug.Log("Send Reconnect");
                }
                else
                {
                    Debug.LogError("Can't connect to GameServer, result : " + task.Result);
                    await this._netClient.CloseSocket();
                    await Task.Delay(1000);
                }
            }
            else
            {
                Debug.LogError("Can't connect to GameServer, TimeOut");
                await this._netClient.CloseSocket();
            }
        }
        
        private IEnumerator RefreshConnectionAsIEnumerator()
        {
            var count = 0;

            // Retries up to 30 times and stops as soon as GameManager reports a connection. It
            // pauses one real-time second between attempts, so the time scale does not stretch the
            // wait.
            while (count < 30)
            {
                count++;
                yield return RefreshConnection().WaitCoroutine();
                if (GameManager.Instance.IsConnected)
                    yield break;
                yield return new WaitForSecondsRealtime(1f);
            }
            
            // After 30 failed attempts the reconnect state is cleared and the player is sent back
            // to the lobby, as when the first connect fails.
            SingletonMonoBehaviour<MyInfo>.Instance.CheckReconnect = MyInfo.ReconnectStateInfo.NoNeedReconnect;
            GameManager.Instance.LoadGameContext(GameContextType.Lobby);
        }
        #endregion
    }
}
