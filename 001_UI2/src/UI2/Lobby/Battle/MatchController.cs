/*
 * Runs the client side of matchmaking through WebClient responses delivered to the
 * HttpMessage-tagged handlers. After a successful enqueuePlayer, the Matching page is shown and
 * makeMatchOrGet is polled through RequestMakeMatchOrGet, one second apart, until a Matched result
 * calls StartMatch. The Matching page's cancel sends dequeuePlayer, whose result either hides the
 * page or, when a match was already made, starts it. StartMatch stores the match in MyInfo, picks
 * the stage and loads the match game context. _currentRetryCount is shared by the poll loop, the
 * retry limit and the vibration cue, and only the dequeue result clears it.
 */
using DynamicInfo;
using Net.WWW;
using Net.WWW.Model;
using UI2.InGame.View;
using UnityEngine;
using System.Collections;
using Common.NLog;

namespace UI2.Lobby.Battle
{
    public class MatchController : MonoBehaviour
    {
        private readonly global::Common.NLog.Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Either assigned in the inspector or loaded on the first successful enqueue. The cancel
        /// listener is added only when the page is loaded in code.
        /// </summary>
        [SerializeField]
        private Matching _matching;
        /// <summary>
        /// Polling stops only once the count exceeds this value; at one poll per second, reaching
        /// it would take more than 31 years.
        /// </summary>
        private const int MaxRetryCount = 999999999;
        int _currentRetryCount;

        /// <summary>
        /// Registering in Start lets WebClient route responses to the HttpMessage methods.
        /// OnDestroy removes the registration, so responses stop reaching this component once it is
        /// destroyed.
        /// </summary>
        private void Start()
        {
            Utility.SingletonMonoBehaviour<WebClient>.Instance.RegisterHandler(this);
        }

        private void OnDestroy()
        {
            Utility.SingletonMonoBehaviour<WebClient>.Instance.UnregisterHandler(this);
        }

        /// <summary>
        /// A null detail is logged and ignored. A player count other than two throws before MyInfo
        /// or GameManager is changed. Normal and the three Elixir types each set their own MyInfo
        /// match info, match type and stage. Any other type skips both branches but still sets the
        /// server URL and loads the game context.
        /// </summary>
        private void StartMatch(MatchDetail detail)
        {
            if (detail == null)
            {
                _logger.Error("Match Detail is null. couldn't start match.");
                return;
            }

            var match = new MatchInfo
            {
                ArenaToken = detail.token,
                Host = detail.serverEndPoint,
            };

            if (detail.players.Length != 2)
            {
                throw new System.ArgumentException($"Invalid player counts : {detail.players.Length}");
            }

            // A match reached on the fifth poll or later gives haptic success feedback, or a plain
            // vibration on devices without Taptic support. Matches found on earlier polls give no
            // cue.
            if (_currentRetryCount >= 5)
            {
                if (TapticPlugin.TapticManager.IsSupport())
                {
                    TapticPlugin.TapticManager.Notification(TapticPlugin.NotificationFeedback.Success);
                }
                else
                {
                    Handheld.Vibrate();
                }
            }
            
            match.Player1 = SimplePlayerInfo.Create(detail.players[0]);
            match.Player2 = SimplePlayerInfo.Create(detail.players[1]);
            match.FirstTurnOidAccount = detail.firstTurnPid;

            if (detail.matchType == Types.EloMatchType.Normal)
            {
                Utility.SingletonMonoBehaviour<MyInfo>.Instance.MatchType = global::Common.Types.ArenaMatchType.Normal;
                Utility.SingletonMonoBehaviour<MyInfo>.Instance.NormalMatchInfo = match;
                GameManager.Instance.SetArenaContextMainScene(StageSelector.GetStageIdInNormalMatch(Utility.SingletonMonoBehaviour<MyInfo>.Instance.NormalMatchInfo));
            }
            else if (detail.matchType == Types.EloMatchType.Elixir_1 || detail.matchType == Types.EloMatchType.Elixir_2 || detail.matchType == Types.EloMatchType.Elixir_3)
            {
                Utility.SingletonMonoBehaviour<MyInfo>.Instance.ElixirMatchInfo = match;
                Utility.SingletonMonoBehaviour<MyInfo>.Instance.MatchType = Utility.MatchTypeConverter.ToEnum(detail.matchType);
                GameManager.Instance.SetArenaContextMainScene(StageSelector.GetStageIdInElixirMatch(detail.matchType));
            }
            
            // The game server URL is set from the match endpoint before the match game context
            // starts loading.
            GameManager.Instance.GarbevexServerSelector.SetGameServerUrl(detail.serverEndPoint);
            GameManager.Instance.LoadGameContext(GameContextType.MatchGame);
        }

        /// <summary>
        /// A Pending result starts another coroutine, which waits one second, raises the count and
        /// polls again. Outside the Checking state, any status other than Matched or Pending ends
        /// the loop with no further request.
        /// </summary>
        [HttpMessage("/player/{0}/match/makeMatchOrGet")]
        public void OnMakeMatchOrGetResult(MakeMatchOrGetResult result)
        {
            Debug.Log(string.Format("[Result] ErrorCode : {0}", result.ErrorCode));
            // In the Checking state, a Matched result starts the game and switches the state to
            // Reconnect. Any other result sets None and stops polling, so Pending is polled only
            // outside the Checking state.
            if (Utility.SingletonMonoBehaviour<MyInfo>.Instance.CheckReconnect == MyInfo.ReconnectStateInfo.Checking)
            {
                if (result.status == Types.EloMatchStatus.Matched)
                {
                    Debug.Log(string.Format("ArenaToken : {0}", result.detail.token));
                    StartMatch(result.detail);
                    Utility.SingletonMonoBehaviour<MyInfo>.Instance.CheckReconnect = MyInfo.ReconnectStateInfo.Reconnect;
                }
                else
                {
                    Utility.SingletonMonoBehaviour<MyInfo>.Instance.CheckReconnect = MyInfo.ReconnectStateInfo.None;
                }
            }
            else if(result.status == Types.EloMatchStatus.Matched)
            {
                Debug.Log(string.Format("ArenaToken : {0}", result.detail.token));
                StartMatch(result.detail);
            }
            else if (result.status == Types.EloMatchStatus.Pending)
            {
                if (_currentRetryCount > MaxRetryCount)
                {
                    Debug.LogError($"Match Retry arrived max({MaxRetryCount}) count.");
                }
                else
                {
                    CoroutineManager.StartCoroutine(RequestMakeMatchOrGet());
                }
            }
        }
        /// <summary>
        /// Failed requests are ignored. On success, the page is loaded if needed and the method
        /// throws when the loaded prefab has no Matching component. The page is then shown and the
        /// first poll is scheduled.
        /// </summary>
        [HttpMessage("/player/{0}/match/enqueuePlayer")]
        public void OnEnqueuePlayerResult(EnqueuePlayerResult result)
        {
            Debug.Log(string.Format("[Result] ErrorCode : {0}", result.ErrorCode));

            if(result.ErrorCode != global::Types.LobbyErrors.Success)
            {
                return;
            }

            if(_matching == null)
            {
                _matching = Instantiate(BundleManager.Load<GameObject>("ui2/in_game:Matching")).GetComponent<Matching>();
                if(_matching == null)
                {
                    throw new System.Exception("Matching Page cannot load!");
                }
                // Cancelling sends dequeuePlayer for the player's Pid, and its response comes back
                // to OnDequeuePlayerResult.
                _matching.Cancel.AddListener
                (
                    ()=>
                    {
                        Utility.SingletonMonoBehaviour<WebClient>.Instance.Request("/player/{0}/match/dequeuePlayer", MessageData.Data(), Utility.SingletonMonoBehaviour<MyInfo>.Instance.Pid);
                    }
                );
            }
            _matching.OnShow();

            CoroutineManager.StartCoroutine(RequestMakeMatchOrGet());
        }

        /// <summary>
        /// The count is cleared first. On a failed request, a Canceled status still deactivates the
        /// page directly. On success, Canceled hides the page through OnHide, and Matched means the
        /// server had already paired the player, so that match starts instead. Any other status is
        /// logged as an error.
        /// </summary>
        [HttpMessage("/player/{0}/match/dequeuePlayer")]
        public void OnDequeuePlayerResult(DequeuePlayerResult result)
        {
            _currentRetryCount = 0;
            if (result.ErrorCode != global::Types.LobbyErrors.Success)
            {
                if (result.status == Types.EloMatchStatus.Canceled)
                {
                    _matching.gameObject.SetActive(false);
                }
                return;
            }

            if (result.status == Types.EloMatchStatus.Canceled)
            {
                _matching.OnHide();
            }
            else if (result.status == Types.EloMatchStatus.Matched)
            {
                StartMatch(result.detail);
            }
            else
            {
                _logger.Error($"Error occurs in DequeuePlayer Status : {result.status}");
            }
        }

        /// <summary>
        /// The one-second wait spaces the polls apart. The count is raised before the request, so
        /// the first poll of a session arrives at its handler with a count of 1.
        /// </summary>
        IEnumerator RequestMakeMatchOrGet()
        {
            yield return new WaitForSeconds(1.0f);
            _currentRetryCount++;
            Utility.SingletonMonoBehaviour<WebClient>.Instance.Request("/player/{0}/match/makeMatchOrGet", MessageData.Data(), Utility.SingletonMonoBehaviour<MyInfo>.Instance.Pid);
        }
    }
}
