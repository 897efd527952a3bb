/*
 * Relays game events to mission conditions. The component registers itself with the EventSystem
 * singleton on Awake and unregisters on OnDestroy. Each Event-attributed method forwards its
 * parameter to Send under the same EventAttributeType. Conditions subscribe through AddHandler
 * with themselves as owner, and Unregister later drops all of an owner's subscriptions at once, so
 * one owner may hold handlers for several types. Send works on a copy of the type's list, which
 * lets a handler add or remove handlers while the event is being handed out.
 */
using System;
using System.Collections.Generic;
using Events;
using UnityEngine;
using Utility;

namespace Mission
{
    /// <summary>
    /// Hears the game's events for the mission's conditions and hands each one to the handlers
    /// the conditions added for its type, in the order they were added.
    /// </summary>
    public class MissionEventHandler : MonoBehaviour
    {
        /// <summary>
        /// One subscription. Unregister only compares Owner by reference and never calls it.
        /// </summary>
        private class Handler
        {
            public object Owner;
            public Action<EventParamType> Action;
        }

        /// <summary>
        /// Holds each event type's subscriptions in the order they were added. A type's list is
        /// created on its first AddHandler and is kept even after Unregister empties it.
        /// </summary>
        private Dictionary<EventAttributeType, List<Handler>> _handlers = new Dictionary<EventAttributeType, List<Handler>>();

        private void Awake()
        {
            // Paired with the Unregister in OnDestroy, so the component stays registered for its
            // whole lifetime.
            SingletonMonoBehaviour<EventSystem>.Instance.Register(this);
        }

        private void OnDestroy()
        {
            SingletonMonoBehaviour<EventSystem>.Instance.Unregister(this);
        }

        /// <summary>
        /// Duplicates are not checked. Adding the same owner and action twice makes two entries,
        /// and the action then runs twice per event: AddHandler(c, OnDead, a) called twice means
        /// one OnDead event calls a two times.
        /// </summary>
        public void AddHandler(object owner, EventAttributeType type, Action<EventParamType> action)
        {
            List<Handler> handlers;
            if (!_handlers.TryGetValue(type, out handlers))
            {
                handlers = new List<Handler>();
                _handlers.Add(type, handlers);
            }
            handlers.Add(new Handler { Owner = owner, Action = action });
        }

        /// <summary>
        /// Removes every subscription of the owner across all types, matched by reference. An owner
        /// with no subscriptions changes nothing.
        /// </summary>
        public void Unregister(object owner)
        {
            foreach (List<Handler> handlers in _handlers.Values)
            {
                handlers.RemoveAll(h => h.Owner == owner);
            }
        }

        /// <summary>
        /// A handler removed while the event is handed out does not get it; one added meanwhile
        /// gets the next event.
        /// </summary>
        private void Send(EventAttributeType type, EventParamType param)
        {
            List<Handler> handlers;
            if (!_handlers.TryGetValue(type, out handlers))
            {
                return;
            }

            // ToArray takes a snapshot, so handlers may change the list during the loop without
            // breaking the enumeration.
            foreach (Handler handler in handlers.ToArray())
            {
                // Skips entries that an earlier handler removed in this same pass. Handler has no
                // Equals override, so this tests for the very instance.
                if (handlers.Contains(handler))
                {
                    handler.Action(param);
                }
            }
        }

        /// <summary>
        /// Each relay below passes its own attribute's type to Send. A mismatch would route the
        /// event to another type's handlers.
        /// </summary>
        [Event(EventAttributeType.OnDead)]
        private void OnDead(EventParamType param)
        {
            Send(EventAttributeType.OnDead, param);
        }

        [Event(EventAttributeType.OnChangeEnemySummonerHp)]
        private void OnChangeEnemySummonerHp(EventParamType param)
        {
            Send(EventAttributeType.OnChangeEnemySummonerHp, param);
        }

        [Event(EventAttributeType.OnChangeTurn)]
        private void OnChangeTurn(EventParamType param)
        {
            Send(EventAttributeType.OnChangeTurn, param);
        }

        [Event(EventAttributeType.OnInputPress)]
        private void OnInputPress(EventParamType param)
        {
            Send(EventAttributeType.OnInputPress, param);
        }

        [Event(EventAttributeType.OnInputRelease)]
        private void OnInputRelease(EventParamType param)
        {
            Send(EventAttributeType.OnInputRelease, param);
        }

        [Event(EventAttributeType.OnShot)]
        private void OnShot(EventParamType param)
        {
            Send(EventAttributeType.OnShot, param);
        }

        [Event(EventAttributeType.OnToggleSkillResult)]
        private void OnToggleSkillResult(EventParamType param)
        {
            Send(EventAttributeType.OnToggleSkillResult, param);
        }

        [Event(EventAttributeType.OnSetCurrentActor)]
        private void OnSetCurrentActor(EventParamType param)
        {
            Send(EventAttributeType.OnSetCurrentActor, param);
        }

        [Event(EventAttributeType.OnSummonerFaintChanged)]
        private void OnSummonerFaintChanged(EventParamType param)
        {
            Send(EventAttributeType.OnSummonerFaintChanged, param);
        }

        [Event(EventAttributeType.OnSummonerShieldEmerge)]
        private void OnSummonerShieldEmerge(EventParamType param)
        {
            Send(EventAttributeType.OnSummonerShieldEmerge, param);
        }

        [Event(EventAttributeType.OnFinishTurn)]
        private void OnFinishTurn(EventParamType param)
        {
            Send(EventAttributeType.OnFinishTurn, param);
        }

        [Event(EventAttributeType.OnComboActionActivate)]
        private void OnComboActionActivate(EventParamType param)
        {
            Send(EventAttributeType.OnComboActionActivate, param);
        }

        [Event(EventAttributeType.OnSlingActionActivate)]
        private void OnSlingActionActivate(EventParamType param)
        {
            Send(EventAttributeType.OnSlingActionActivate, param);
        }

        [Event(EventAttributeType.OnTurnEndAvailable)]
        private void OnTurnEndAvailable(EventParamType param)
        {
            Send(EventAttributeType.OnTurnEndAvailable, param);
        }

        [Event(EventAttributeType.OnGotMonsterDeadDamage)]
        private void OnGotMonsterDeadDamage(EventParamType param)
        {
            Send(EventAttributeType.OnGotMonsterDeadDamage, param);
        }

        [Event(EventAttributeType.OnSummonerSkillExplain)]
        private void OnSummonerSkillExplain(EventParamType param)
        {
            Send(EventAttributeType.OnSummonerSkillExplain, param);
        }

        [Event(EventAttributeType.OnMonsterDeadExplain)]
        private void OnMonsterDeadExplain(EventParamType param)
        {
            Send(EventAttributeType.OnMonsterDeadExplain, param);
        }
    }
}
