/*
 * Builds the craft screen's cube boxes from the elixir cost table and routes their clicks. A craft
 * click records the step and asks CraftManager to make a cube, and a cube click opens a tooltip
 * for that grade. Init must run before any clicks arrive, since it fetches the sibling manager and
 * motion components.
 */
using System.Collections.Generic;
using UnityEngine;
using Common.StaticInfo;
using Common.Types;
using UI2.Common;
using UI2.Lobby.Battle.View;
using Common.StaticData;

namespace UI2.Lobby.Craft
{
    public class CraftView : MonoBehaviour
    {
        [SerializeField] private List<CubeBox> _cubeBoxs;
        [SerializeField] private MakeCubeMotion _makeCubeMotion;

        [SerializeField] private MysticOrbInfo _mysticOrbInfo;

        /// <summary>
        /// Cost rows with duplicate levels removed, kept in first-seen table order.
        /// </summary>
        List<ConsumeElixirInfo> consumeElixirInfos = new List<ConsumeElixirInfo>();

        private int _currentConsumeElixirLevel = 1;
        List<float> _sliderValueForLevels = new List<float>();

        RectTransform _elixirGaugeRt;
        Vector2 _elixirGaugeSize;

        private CraftManager _craftManager;

        private ConsumeGrade _makeCubeGrade;

        private CraftMotion _motion;

        public void Init()
        {
            _motion = GetComponent<CraftMotion>();
            _craftManager = GetComponent<CraftManager>();
            OnSetCubeBoxs();
            _mysticOrbInfo.Init();
            _mysticOrbInfo.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }

        public void OnChangeArenaPoint()
        {
            for (int i = 0; i < _cubeBoxs.Count; i++)
            {
                _cubeBoxs[i].OnSetLock();
            }

            _mysticOrbInfo.OnChangeLevel(LobbyModel.Instance.ArenaPoint, LobbyModel.Instance.ArenaPoint);
        }

        void OnSetCubeBoxs()
        {
            List<ConsumeGrade> types = new List<ConsumeGrade>()
            {
                ConsumeGrade.Bronze,
                ConsumeGrade.Silver,
                ConsumeGrade.Gold,
                ConsumeGrade.Platinum
            };

            for (int i = 0; i < StaticInfoManager.Instance.MakeCubeInfos.ConsumeElixirInfos.Count; i++)
            {
                ConsumeElixirInfo data = StaticInfoManager.Instance.MakeCubeInfos.ConsumeElixirInfos[i];

                // A later row with an already seen Level is skipped, so the first one wins.
                if (consumeElixirInfos.Exists(x => x.Level == data.Level))
                    continue;

                consumeElixirInfos.Add(data);
            }

            for (int i = 0; i < consumeElixirInfos.Count; i++)
            {
                int index = i;
                // step is a fresh local on each iteration, so each listener keeps its own value.
                // The request looks up Level == step, which matches the row shown on that box when
                // the distinct levels run 1, 2, 3 in table order.
                int step = index + 1;

                ConsumeElixirInfo data = consumeElixirInfos[index];

                // Boxes and the four grades are indexed by row position, so there may be at most
                // four distinct rows and no more than the box count.
                _cubeBoxs[index].OnSetData(types[index], data.Gold, data.Elixir);
                _cubeBoxs[index].OnCraftButtonClick.AddListener( () => OnCraftButtonClick(step));
                _cubeBoxs[index].OnCubeButtonClick.AddListener(OnShowCubeTooltip);
            }

            _cubeBoxs[0].OnSelect();
        }

        void OnCraftButtonClick(int step)
        {
            _currentConsumeElixirLevel = step;

            _craftManager.MakeCube(_currentConsumeElixirLevel);

            _motion.ConsumeElixirLevel = step;
        }


        private void OnShowCubeTooltip(ConsumeGrade grade)
        {
            UI2.Common.CubeTooltip.Instance.OnShow(grade, 0);
        }
    }

}
