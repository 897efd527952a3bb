/*
 * Drives cube crafting on the lobby craft screen. Init finds the lobby handler and the sibling
 * view and motion components, initializes them and registers for events. MakeCube(int) checks the
 * player's cube, battery, gold and elixir against the chosen level's cost. If all suffice it sends
 * the request directly; otherwise it totals a jewel price and offers it in a buy dialog whose
 * button calls MakeCube(BuyMessageBox, PaymentType). The server answer arrives in OnMakeCube,
 * which either shows an error or starts the craft motion.
 */
using System;
using System.Linq;
using System.Text;
using Common.StaticData;
using Common.StaticInfo;
using Common.Types;
using UI2.Common;
using UI2.Lobby.Common;
using UnityEngine;

namespace UI2.Lobby.Craft
{
    public class CraftManager : MonoBehaviour
    {
        private CraftView _view;
        private CraftMotion _motion;
        private LobbyHandler _lobbyHandler;

        /// <summary>
        /// Level chosen by the last MakeCube(int) call; the jewel path reuses it when the dialog
        /// button is pressed.
        /// </summary>
        private int _amountLevel;

        /// <summary>
        /// Jewel price of everything missing. It is rebuilt from zero on each MakeCube(int) call
        /// and checked against the balance in the jewel path.
        /// </summary>
        private int _needJewel;

        public Action OnCloseButtonClick;

        void Awake()
        {
        }

        public void Init()
        {
            _lobbyHandler = FindObjectOfType<LobbyHandler>();
            _view = GetComponent<CraftView>();
            _motion = GetComponent<CraftMotion>();
            
            _view.Init();

            _motion.Init();

            Utility.SingletonMonoBehaviour<Events.EventSystem>.Instance.Register(this);
        }
        public void OnDestroy()
        {
            Utility.SingletonMonoBehaviour<Events.EventSystem>.Instance.Unregister(this);
        }

        public void MakeCube(int amountLevel)
        {
            _amountLevel = amountLevel;
            // Cost row for the level; the checks below assume a row with this Level exists.
            ConsumeElixirInfo elixirInfo = StaticInfoManager.Instance.MakeCubeInfos.ConsumeElixirInfos.Find(x => x.Level == amountLevel);


            StringBuilder builder = new StringBuilder();
            _needJewel = 0;

            if (LobbyModel.Instance.EmptyCube.count == 0)
            {
                // A newline is added only when something was already written, so each shortage
                // lands on its own line with no leading blank line.
                builder.Append((builder.ToString() == string.Empty) ? string.Empty : "\n");
                builder.Append(Localizing.Instance.GetValue("NotEnough.TimeCube"));

                _needJewel += StaticInfoManager.Instance.GameLogicInfo.Numerics.EmptyCubeJewelCost;
            }
            if (LobbyModel.Instance.Battery.count == 0)
            {
                builder.Append((builder.ToString() == string.Empty) ? string.Empty : "\n");
                builder.Append(string.Format(Localizing.Instance.GetValue("NotEnough.Battery") ) );

                var nextChargeTime = LobbyModel.Instance.Battery.lastReceive.AddSeconds((double)StaticInfoManager.Instance.GameLogicInfo.Numerics.BatteryChargeIntervalSecond);
                var remainingSeconds = (int)(nextChargeTime - System.DateTime.UtcNow).TotalSeconds;

                // Clamped to at least 1 so that a zero unit in the table cannot cause a division
                // by zero.
                var costUnitSeconds = Mathf.Max(1, StaticInfoManager.Instance.GameLogicInfo.Numerics.BatteryJewelCostUnitSecond);
                var count = Mathf.CeilToInt((float)remainingSeconds / (float)costUnitSeconds);
                // Example: 250 seconds left with a 100-second unit gives ceil(2.5) = 3 units. A
                // charge that is already due gives zero or a negative count, which Max raises to
                // one unit.
                _needJewel += Mathf.Max(1, count) * StaticInfoManager.Instance.GameLogicInfo.Numerics.BatteryJewelCostForUnit;
            }
            if (elixirInfo.Gold > LobbyModel.Instance.NumericPlayerInfo.Gold)
            {
                int needCount = elixirInfo.Gold - LobbyModel.Instance.NumericPlayerInfo.Gold;
                builder.Append((builder.ToString() == string.Empty) ? string.Empty : "\n");
                builder.Append(string.Format(Localizing.Instance.GetValue("NotEnough.Gold"), needCount));

                // Missing gold is converted at the exchange rate and rounded up; for example, 150
                // gold at 0.01 gives ceil(1.5) = 2 jewels.
                _needJewel += Mathf.CeilToInt(needCount * StaticInfoManager.Instance.GameLogicInfo.Numerics.GoldJewelExchange);
            }
            if (elixirInfo.Elixir > LobbyModel.Instance.NumericPlayerInfo.Elixir)
            {
                int needCount = elixirInfo.Elixir - LobbyModel.Instance.NumericPlayerInfo.Elixir;
                builder.Append((builder.ToString() == string.Empty) ? string.Empty : "\n");
                builder.Append(string.Format(Localizing.Instance.GetValue("NotEnough.Elixir"), needCount));

                _needJewel += Mathf.CeilToInt(needCount * StaticInfoManager.Instance.GameLogicInfo.Numerics.ElixirJewelExchange);
            }

            // Any shortage text means the cost cannot be paid from resources, so a buy dialog is
            // shown instead of sending the request.
            if (builder.ToString() != string.Empty)
            {
                string jewelField = _needJewel.ToString();
                if (_needJewel > LobbyModel.Instance.NumericPlayerInfo.Jewel)
                {
                    jewelField = $"<color=#ffd200ff>{_needJewel}</color>";
                }

                BuyMessageBox messageBox = BuyMessageBox.OnShow();
                messageBox.AddButton(_needJewel.ToString(), PaymentType.Jewel).onClick.AddListener(() =>
                {
                    MakeCube(messageBox, PaymentType.Jewel);
                });
                messageBox.OnSetMessage( Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughWindow.Title"), 
                                         Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughWindow.Description") + "\n" + builder.ToString());
            }
            else
            {
                // All resources suffice, so the request is sent with the flag false; the jewel
                // path sends true.
                _lobbyHandler.MakeCube(_amountLevel, false);
            }
        }

        public void MakeCube(BuyMessageBox buyMessageBox, PaymentType type)
        {
            // The buy dialog is dismissed before the balance check, so a short balance replaces it
            // with the shop prompt.
            buyMessageBox.OnReqestDestroy();

            if (_needJewel > LobbyModel.Instance.NumericPlayerInfo.Jewel)
            {
                var messageBox = UI2.Common.MessageBox.Instance;
                messageBox.AddButton(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Button.Shop"), GotoShop, UIButton.ColorType.Blue);
                messageBox.Open(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Title"), Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Description"));
                return;
            }

            _lobbyHandler.MakeCube(_amountLevel, true);
        }

        private void GotoShop()
        {
            Utility.SingletonMonoBehaviour<Events.EventSystem>.Instance.SendMessage(Events.EventAttributeType.OnMoveMenu, new Events.OnMoveMenuParam(UI2.Lobby.Common.BottomMenu.SceneName.Shop, 2));
        }


        [Events.Event(Events.EventAttributeType.OnMakeCube)]
        public void OnMakeCube(Events.OnMakeCubeParam param)
        {
            if (param.ErrorCode != Types.LobbyErrors.Success)
            {
                string errorCode = string.Empty;
                // Only three error codes have texts; any other failure opens the box with an empty
                // message.
                switch(param.ErrorCode)
                {
                    case Types.LobbyErrors.NotEnoughGold:
                        errorCode =  Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughGold");
                        break;

                    case Types.LobbyErrors.NotEnoughBattery:
                        errorCode =  Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughHyperCube");
                        break;

                    case Types.LobbyErrors.NotEnoughElixir:
                        errorCode = Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughElixir");
                        break;
                }


                var messageBox = UI2.Common.MessageBox.Instance;
                messageBox.AddButton(Localizing.Instance.GetValue("UI.MessageBox.OK"), null, UIButton.ColorType.Red);
                messageBox.Open(string.Empty, errorCode);
            }
            else
            {
                _motion.MakeCube(param.Result);

                // The craft animation gets the server result, and the model flag records that a
                // cube has been crafted.
                LobbyModel.Instance.IsCraftCube = true;
            }
        }

        /// <summary>
        /// Requests opening the cube; the answer comes back through OnOpenCube, which only hands
        /// off to the motion.
        /// </summary>
        public void RequestOpenCube()
        {
            _lobbyHandler.OpenCube();
        }

        [Events.Event(Events.EventAttributeType.OnOpenCube)]
        public void OnOpenCube(Events.OnOpenCubeParam param)
        {
            _motion.OnOpenCube();
        }
        [Events.Event(Events.EventAttributeType.OnChangeArenaPoint)]
        public void OnChangeArenaPoint(Events.OnChangeArenaPointParam param)
        {
            _view.OnChangeArenaPoint();
        }

    }
}
