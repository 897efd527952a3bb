/*
 * Controls which lobby screens are visible by setting the alpha of child CanvasGroups, each named
 * after a BottomMenu.SceneName value. Move shows the range of screens a transition crosses.
 * OnMoveEnded, called once per Move, shows only the destination screen once no other transition is
 * still running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UI2.Lobby;
using UnityEngine;

namespace UI2.Lobby.Common
{
    public class LobbySceneHider : MonoBehaviour
    {
        /// <summary>
        /// Number of Move calls not yet matched by an OnMoveEnded call.
        /// </summary>
        private int _moveStackCount = 0;

        private Dictionary<BottomMenu.SceneName, CanvasGroup> _menus = new Dictionary<BottomMenu.SceneName, CanvasGroup>();

        private void Awake()
        {
            List<string> nameList = Enum.GetNames(typeof(BottomMenu.SceneName)).ToList();

            for (int i = 0; i < this.transform.childCount; i++)
            {
                CanvasGroup group = this.transform.GetChild(i).GetComponent<CanvasGroup>();

                if (group == null)
                {
                    Debug.Log(string.Format("Canvas group not found, {0}", this.transform.GetChild(i).name));
                    continue;
                }

                if (nameList.Contains(group.name) == false)
                {
                    Debug.LogError(string.Format("CanvasGroup name SceneName not found : {0}", group.name));
                    continue;
                }

                // A child whose name matches an enum name that was already added would make
                // Dictionary.Add throw, so each scene name must appear on only one child.
                _menus.Add((BottomMenu.SceneName)Enum.Parse(typeof(BottomMenu.SceneName), group.name), group);
            }
        }

        public void ToggleOnly(BottomMenu.SceneName sceneName)
        {
            // An unknown scene leaves every alpha unchanged.
            if (_menus.ContainsKey(sceneName) == false)
                return;

            foreach (var kv in _menus)
            {
                kv.Value.alpha = kv.Key == sceneName ? 1f : 0f;
            }
        }

        public void OnMoveEnded(BottomMenu.SceneName scene)
        {
            this._moveStackCount--;

            if (_moveStackCount == 0)
            {
                ToggleOnly(scene);
            }
        }

        public void Move(BottomMenu.SceneName from, BottomMenu.SceneName to)
        {
            this._moveStackCount++;

            List<BottomMenu.SceneName> targets = new List<BottomMenu.SceneName>();

            // Every enum value from the lower one to the higher one is shown. For example, a move
            // from 1 to 3 shows the screens with values 1, 2 and 3, so the screens in between stay
            // visible during the move.
            var min = Mathf.Min((int)from, (int)to);
            var max = Mathf.Max((int)from, (int)to);

            for (int i = min; i <= max; i++)
                targets.Add((BottomMenu.SceneName)i);

            foreach (var kv in _menus)
            {
                // While another move is still running, all screens are shown instead of just the
                // range.
                if (_moveStackCount > 1)
                {
                    kv.Value.alpha = 1f;
                    continue;
                }

                kv.Value.alpha = targets.Contains(kv.Key) ? 1f : 0f;
            }
        }
    }
}
