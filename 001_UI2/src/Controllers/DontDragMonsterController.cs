using Common.Types;
using DynamicInfo;
using Events;

namespace Controllers
{
    /// <summary>
    /// Guides a player who presses the shooter itself to drag from the shot area instead. It is
    /// active from the start of each of our turns until the player first drags from elsewhere.
    /// </summary>
    public static class DontDragMonsterController
    {
        public static bool Active { get; private set; }

        public static void OnChangeTurn(TeamType currentTurnTeam, Actor currentTurnActor)
        {
            Active = currentTurnActor != null && MyInfo.Instance.IsOurTeam(currentTurnTeam);
        }

        public static void OnMonsterPressed(Actor actor)
        {
            if (!Active)
                return;

            EventSystem.Instance.SendMessage(EventAttributeType.OnShowShotDragUI,
                new OnShowShotDragUIParam(ArenaHelper.GetShotDraggablePosition(), actor.transform.position, false));
        }

        public static void OnMonsterNotPressed()
        {
            if (!Active)
                return;

            Active = false;
            EventSystem.Instance.SendMessage(EventAttributeType.OnHideShotDragUI, new OnHideShotDragUIParam());
        }
    }
}
