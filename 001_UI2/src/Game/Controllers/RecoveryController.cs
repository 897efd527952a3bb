/*
 * Rebuilds the client's arena state after a reconnect. Any reconnect result other than NeedAuth
 * sends a request for arena info. The server's StartRecovery reply then records the clock offset,
 * speeds frames up, clears effects and starts a coroutine. While CoroutineManager.ManuallyUpdate
 * is set, that coroutine pumps the dispatcher, the arena entity, the effects and the coroutines in
 * a tight loop. A WaitForRecovery message restores normal speed, raises OnArenaRecovering with
 * true and clears the flag, which ends the pumping. PlayerSyncInfo messages pass straight to the
 * arena entity.
 */
using Dratavex.Network.Protocol;
using Controllers;
using Effect;
using Events;
using Google.Protobuf;
using Net;
using Net.Dispatcher;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utility;

namespace Game.Controllers
{
    public class RecoveryController
    {
        ArenaController _arenaController;
        ArenaEntity _arenaEntity;

        INetSender _sender;
        IDispatcher _dispatcher;

        public RecoveryController(INetSender sender, ArenaController arenaController, ArenaEntity arenaEntity, IDispatcher dispatcher)
        {
            _sender = sender;
            _arenaController = arenaController;
            _arenaEntity = arenaEntity;
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// Dispatch check for WaitForRecovery: it returns true only when the arena is start-ready
        /// and neither a turn nor a turn change is processing.
        /// </summary>
        [CheckDispatchMethod]
        public bool CanDispatch(WaitForRecovery message)
        {
            return _arenaEntity.IsGameStartReady && !_arenaEntity.IsTurnProcessing && !_arenaEntity.IsChangeTurnProcessing;
        }

        IEnumerator UpdateRoutine()
        {
            // StartCoroutine runs the body at once up to its first yield, and ManuallyUpdate is
            // set only after that call. Without this yield, the loop below would see false and
            // skip the pumping entirely.
            yield return null;

            int loopCount = 0;
            while (true)
            {
                loopCount++;
                // This loop never yields, so all catch-up work runs inside one frame until a
                // handled WaitForRecovery clears ManuallyUpdate.
                while (CoroutineManager.ManuallyUpdate)
                {
                    if (_dispatcher != null)
                        _dispatcher.PollMessage(true);
                    _arenaEntity.ManuallyUpdate();
                    SingletonMonoBehaviour<EffectManager>.Instance.UpdateControllers();
                    CoroutineManager.UpdateCoroutine();
                }

                
                CoroutineManager.Print();
                // Drains leftover coroutines. The first 120 passes run without yielding: the
                // counter goes 119 down to 0. From pass 121 on, the counter is -1 or less, so each
                // pass yields a frame.
                int remainCount = 120;
                while (CoroutineManager.RemainCount > 0)
                {
                    CoroutineManager.UpdateCoroutine();
                    if (--remainCount < 0)
                        yield return null;
                }
                // Ends the coroutine after the first outer pass, so the while(true) body and
                // loopCount never run a second time.
                yield break;
            }
        }

        [BindMessage]
        public void OnReconnected(ReconnectResult result)
        {
            Debug.Log(string.Format("Reconnect result : {0}", result.Result));
            // NeedAuth skips recovery here; every other result requests arena info.
            if (result.Result != ReconnectResultType.NeedAuth)
            {
                StartRecovery();
            }
        }

        public void StartRecovery()
        {
            Debug.Log(string.Format("StartRecovery."));
            _sender.Send(new RequestArenaInfo() { Pid = SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.Pid }, true);
        }

        [BindMessage]
        public void StartRecovery(StartRecovery startRecovery)
        {
            // Offset is client UTC now minus the server time decoded with DateTime.FromBinary. For
            // example, client at 12:00:05 and server at 12:00:03 gives 2.0.
            float diff = (float)(DateTime.UtcNow - DateTime.FromBinary(startRecovery.UtcServerTime)).TotalSeconds;
            Debug.Log("Utc Diff Seconds : " + diff);
            FrameController.Instance.ServerUtcDiffSeconds = diff;

            FrameController.Instance.SpeedUp(50.0f);
            SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnArenaRecovering, new OnArenaRecoveringParam(false));

            SingletonMonoBehaviour<EffectManager>.Instance.Clear();
            // The coroutine must start before the flag below is set; see the first yield in
            // UpdateRoutine.
            _arenaEntity.StartCoroutine(UpdateRoutine());
            CoroutineManager.ManuallyUpdate = true;
        }

        [BindMessage]
        public void OnWaitForRecovery(WaitForRecovery waitForRecovery)
        {
            Debug.Log("CheckHere");
            FrameController.Instance.SpeedUp(1.0f);
            SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnArenaRecovering, new OnArenaRecoveringParam(true));
            // Clearing the flag stops the tight pumping loop in UpdateRoutine and moves it to its
            // draining phase.
            CoroutineManager.ManuallyUpdate = false;
        }


        [BindMessage]
        public void OnPlayerSyncInfo(PlayerSyncInfo playerSyncInfo)
        {
            _arenaEntity.Sync(playerSyncInfo);
        }
    }
}
