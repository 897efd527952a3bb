/*
 * A popup listing, for each elixir level, the cost and icons for the grades that can result.
 * OnShow registers OnClose with the back-button controller and activates the popup. Only the first
 * call fills the steps from the static table and wires the buttons; later calls reuse them.
 * OnClose unregisters and hides the popup.
 */
using System;
using System.Collections.Generic;
using Common.StaticInfo;
using Common.Types;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.Lobby.Craft.View
{
    /// <summary>
    /// 확률형 정보 팝업
    /// </summary>
    public class ProbablityPopup : MonoBehaviour
    {
        [SerializeField] private List<ProbablityPopupStep> _steps;
        [SerializeField] private Button _closeButton;

        /// <summary>
        /// Guards the one-time setup so click listeners are not added again on every OnShow.
        /// </summary>
        bool _isInit;

        public void OnShow()
        {
            GameManager.Instance.BackButtonController.OnAddBack(OnClose);
            gameObject.SetActive(true);
            
            if (!_isInit)
            {
                _isInit = true;
                var consumeElixirInfos = StaticInfoManager.Instance.MakeCubeInfos;
                for (int i = 0; i < consumeElixirInfos.ConsumeElixirInfos.Count; i++)
                {
                    var info = consumeElixirInfos.ConsumeElixirInfos[i];
                    
                    // The level value is used directly as the step index; rows whose level is at
                    // least the step count are skipped.
                    if (info.Level < _steps.Count)
                    {
                        var popupStep = _steps[info.Level];
                        // Every row of a level writes this field, so the last such row in the
                        // table decides the shown cost.
                        popupStep.ElixirField.text = info.Elixir.ToString();
                        // Indexed by the grade value; a null slot leaves that grade without a
                        // button.
                        UIButton btn = popupStep.Icon[(int)info.Grade];
                        if (btn != null)
                        {
                            btn.onClick.AddListener(() =>
                            {
                                UI2.Common.CubeTooltip.Instance.OnShow(info.Grade, 0);
                            });
                            // The button is shown only when the grade has a positive probability
                            // at that level.
                            btn.gameObject.SetActive(info.Probability > 0);
                        }
                    }
                }

                _closeButton.onClick.AddListener(OnClose);
            }
        }

        public void OnClose()
        {
            GameManager.Instance.BackButtonController.OnRemoveBack(OnClose);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Holds the per-level references: the grade buttons indexed by grade value and the cost text.
    /// </summary>
    public class ProbablityPopupStep : MonoBehaviour
    {
        [SerializeField] public List<UIButton> Icon;
        [SerializeField] public Text ElixirField;
    }

}
