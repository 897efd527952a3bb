/*
 * Turns pointer presses into click, long touch, force touch, release and held events.
 * OnPointerDown records the pointer id and starts a 0.5 second countdown. While the press is held,
 * Update raises force touch once per press, counts down, and then raises either the long touch
 * (ending the press) or the held event each frame. OnPointerUp raises a click only if the
 * countdown has not run out, and it raises the release event only for a press that is still
 * active.
 */
using Input;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UI2.Common
{
    public class ButtonController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        private bool _isDown;
        private static readonly float longTouchTimer = 0.5f;

        private bool _forceTouchProcessed;
        private float _longTouchCurrentTime;
        private int _touchId;

        public OnButtonClickEvent OnButtonClick = new OnButtonClickEvent();
        public OnLongTouchEvent OnLongTouch = new OnLongTouchEvent();
        public OnForceTouchEvent OnForceTouch = new OnForceTouchEvent();
        public OnButtonUpEvent OnButtonUp = new OnButtonUpEvent();
        public OnDownEvent OnButtonDown = new OnDownEvent();
        
        public void OnPointerDown(PointerEventData eventData)
        {
            _touchId = eventData.pointerId;

            _isDown = true;
            _longTouchCurrentTime = longTouchTimer;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            _forceTouchProcessed = false;

            // A release at the end of a drag cancels the press without raising click or release.
            if (eventData.dragging)
            {
                _isDown = false;
                return;
            }

            // After a long touch, _isDown is already false, so releasing raises neither click nor
            // release.
            if (_isDown)
            {
                if (_longTouchCurrentTime > 0.0f)
                {
                    OnButtonClick?.Invoke();
                }

                _isDown = false;

                OnButtonUp?.Invoke();
            }
        }

        /// <summary>
        /// Ends the press from outside, so Update stops and the next release raises nothing.
        /// </summary>
        public void CancelDown()
        {
            _forceTouchProcessed = false;
            _isDown = false;
        }
                
        private void Update()
        {
            if (_isDown)
            {
                if (ForceTouchController.IsForceTouched(_touchId) && !_forceTouchProcessed)
                {
                    _forceTouchProcessed = true;
                    OnForceTouch?.Invoke();
                }

                _longTouchCurrentTime -= Time.deltaTime;

                // At 60 frames per second, about 30 frames raise OnButtonDown before OnLongTouch
                // fires once.
                if (_longTouchCurrentTime <= 0.0f)
                {
                    _isDown = false;
                    OnLongTouch?.Invoke();
                }
                else
                {
                    OnButtonDown?.Invoke();
                }
            }
        }

        public class OnButtonClickEvent : UnityEvent
        {
        }

        public class OnLongTouchEvent : UnityEvent
        {
        }

        public class OnForceTouchEvent : UnityEvent
        {
        }

        public class OnButtonUpEvent : UnityEvent
        {
        }

        public class OnDownEvent : UnityEvent
        {
        }
    }
}
