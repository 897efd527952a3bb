/*
 * Collects the lobby server's REST route templates as string constants under RestfulAPI.Lobby.
 * Most are composite-format templates whose {0}, and where present {1}, must be supplied in order
 * when the route is formatted. string.Format throws FormatException when given fewer arguments
 * than placeholders.
 */
namespace Net.WWW {
    public class RestfulAPI {
        /// <summary>
        /// A struct used only to group constants; it holds no instance data.
        /// </summary>
        public struct Lobby {
            /// <summary>
            /// Login is one of only two routes with no placeholder; every other route except
            /// ListTierLeague starts with a player segment and {0}.
            /// </summary>
            public const string Login = "/login";
            public const string PlayerInfo = "/player/{0}/info";
            public const string ChangeNick = "/player/{0}/changeNick";
            public const string AgreePolicy = "/player/{0}/agreePolicy";
            /// <summary>
            /// Deck routes take two format arguments, {0} then {1}, in that order.
            /// </summary>
            public const string UpdateDeck = "/player/{0}/deck/{1}/update";
            public const string UpdateAllDeck = "/player/{0}/deck/{1}/updateAll";
            public const string DeleteDeck = "/Player/{0}/deck/{1}/delete";
            public const string UpdateCurrentDeck = "/player/{0}/updateCurrentDeck/{1}";
            public const string SwapDeck = "/player/{0}/deck/{1}/swap";

            /// <summary>
            /// Orb and cube routes need only {0}.
            /// </summary>
            public const string OpenCube = "/player/{0}/orbs/openCube";

            public const string MakeCube = "/player/{0}/orbs/makeCube";

            public const string RefreshBattery = "/player/{0}/orbs/refreshBattery";

            /// <summary>
            /// Both monster routes take a second value in {1}.
            /// </summary>
            public const string MonsterLevelUp = "/player/{0}/monster/{1}/levelUp";
            public const string SummonerSkillLevelUp = "/player/{0}/monster/{1}/levelUpSummonerSkill";

            public const string RequestMatch = "/player/{0}/match/request";
            public const string CancelMatch = "/player/{0}/match/cancel";
            public const string CheckMatch = "/player/{0}/match/check";

			public const string EnqueuePlayer = "/player/{0}/match/enqueuePlayer";
			public const string DequeuePlayer = "/player/{0}/match/dequeuePlayer";
			public const string MakeMatchOrGet = "/player/{0}/match/makeMatchOrGet";



			public const string MonsterList = "/player/{0}/monster/list";
            public const string DeckList = "/player/{0}/deck";

            /// <summary>
            /// CompleteMission takes a second value in {1}, but RewardCompletedMission needs only
            /// {0}.
            /// </summary>
            public const string CompleteMission = "/player/{0}/mission/{1}/complete";
            public const string RewardCompletedMission = "/player/{0}/mission/reward";

            public const string RefreshPeriodicMission = "/player/{0}/periodicmission/{1}/refresh";
            public const string RewardPeriodicMission = "/player/{0}/periodicmission/{1}/reward";

            public const string ShopList = "/player/{0}/shop/list";
            /// <summary>
            /// ShopBuy takes a second value in {1}, but ShopCashBuy has no second placeholder.
            /// </summary>
            public const string ShopBuy = "/player/{0}/shop/{1}/buy";
            public const string ShopCashBuy = "/player/{0}/shop/cashBuy";

            public const string StatusAds = "/player/{0}/ads/status";
            public const string RewardAds = "/player/{0}/ads/reward";

            public const string LinkGooglePlay = "/player/{0}/link/google";
            public const string LinkGameCenter = "/player/{0}/link/gamecenter";

            public const string GetSingleServer = "/player/{0}/getSingleServer";

            public const string SubmitFeedback = "/player/{0}/submitFeedback";

            /// <summary>
            /// Takes no format arguments, unlike RefreshTierLeague just below.
            /// </summary>
            public const string ListTierLeague = "/list/tierLeague";
            public const string RefreshTierLeague = "/player/{0}/tierLeague/refresh";

            public const string ReceiveVipGift = "/player/{0}/vip/gift";

            /// <summary>
            /// Takes two format arguments, {0} and {1}.
            /// </summary>
            public const string PlayerProfile = "/player/{0}/profile/{1}";

				}
			}
		}
