/*
 * Shows the battery charge as a count badge, lit charge icons, extra overcharge icons and a
 * countdown to the next charge. SetBatteryInfo takes the counts and last receive time from login
 * data or LobbyModel and restarts a single CheckTime coroutine. Every 0.33 seconds that coroutine
 * refreshes the timer once per new UTC second. When the countdown passes, OnSetData asks
 * LobbyHandler to refresh the battery and ticking stops until new data arrives through
 * SetBatteryInfo.
 */
using Common.StaticInfo;
using System.Collections;
using System.Collections.Generic;
using System;
using Social;
using UI2.Lobby.Shop;
using UnityEngine.UI;
using UnityEngine;
using Utility;
using Events;

namespace UI2.Lobby.Common {
	public class BatteryInfo : MonoBehaviour {
		[SerializeField] private Text _timerField = null;
		[SerializeField] private List<BatteryLight> _chargeIcons;
		[SerializeField] private List<Image> _overChargeIcons;
		[SerializeField] private GameObject _stack;

		private LobbyHandler _lobbyHandler = null;
		private int _batteryChargeIntervalSecond = 0;
		private DateTime _dtmLastReceive = default(DateTime);
		private DateTime _nextUpdateTime = default(DateTime);
		/// <summary>
		/// The clock time the countdown is measured against; only CheckTime advances it.
		/// </summary>
		private DateTime _utcDate = DateTime.UtcNow;
		private int _count = 0;
		private int _maxCount = 0;
		private bool _isMax = false;
		/// <summary>
		/// Cleared once a refresh has been requested, so ticks stop until SetBatteryInfo runs
		/// again.
		/// </summary>
		private bool _isSetData = false;
		private TimeSpan _spanTime = default(TimeSpan);
		private YieldInstruction _timeChecker = null;
		private Text _stackText = null;

		void Awake() {
			_lobbyHandler = GameObject.FindObjectOfType<LobbyHandler>();
			EventSystem.Instance.Register(this);
			_stackText = _stack.transform.Find("Text").GetComponent<Text>();
		}

		public void OnDestroy() {
			EventSystem.Instance.Unregister(this);
			CoroutineManager.StopCoroutine(_timeChecker);
			_timeChecker = null;
		}

		public void SetBatteryInfo(int count, int maxCount, DateTime dtmLastReceive) {
			_stack.SetActive(count != 0);
			_stackText.GetComponent<Text>().text = count.ToString();
			// The count text is light blue up to maxCount and red above it.
			if (count <= maxCount) {
				_stackText.color = new Color32(177, 229, 255, 255);
			}
			else {
				_stackText.color = new Color32(255, 42, 42, 255);
			}

			_isSetData = true;
			_batteryChargeIntervalSecond = StaticInfoManager.Instance.GameLogicInfo.Numerics.BatteryChargeIntervalSecond;
			_count = count;
			_maxCount = maxCount;
			_dtmLastReceive = dtmLastReceive;
			// With no battery data, count and maxCount are both 0, so this is true and the Type4
			// text shows with no countdown.
			_isMax = _count >= _maxCount;
			// The next charge is due one interval after the last receive.
			_nextUpdateTime = _dtmLastReceive.AddSeconds(_batteryChargeIntervalSecond);

			// 차지 배터리 아이콘 구현
			if (_chargeIcons != null) {
				for (int i = 0; i < _chargeIcons.Count; ++i) {
					if (i < _count) {
						_chargeIcons[i].SetOn();
					} else {
						_chargeIcons[i].SetOff();
					}
				}
			}

			// 오버차지 배터리 아이콘 구현
			if (_overChargeIcons != null) {
				for (int i = 0; i < _overChargeIcons.Count; ++i) {
					if (_overChargeIcons[i] != null) {
						// Overcharge icon i shows for counts beyond the charge icons; e.g. 5
						// charge icons with count 7 light overcharge icons 0 and 1.
						_overChargeIcons[i].gameObject.SetActive(_chargeIcons.Count + i < _count);
					}
				}
			}

			if (_isMax) {
				_timerField.text = Localizing.Instance.GetValue("UI.BatteryInfo.Time.Type4");
			}
			else {
				OnSetData();
			}

			// The old coroutine is stopped first so repeated calls leave one ticker.
			CoroutineManager.StopCoroutine(_timeChecker);
			_timeChecker = CoroutineManager.StartCoroutine(CheckTime());
		}

		public void OnSetData() {
			_spanTime = _nextUpdateTime - _utcDate;
			// Once the due time has passed, the refresh is requested and the timer text is left
			// unchanged.
			if (_utcDate > _nextUpdateTime) {
				_isSetData = false;
				_lobbyHandler.RefreshBattery();
				return;
			}

			if (_timerField != null) {
				_timerField.text = _spanTime.ToString(@"hh\:mm\:ss");
			}
		}

		IEnumerator CheckTime() {
			while (true) {
				yield return new WaitForSeconds(0.33f);
				// Ticks are skipped at max charge or after a refresh request, and otherwise run
				// once per new clock second.
				if (_utcDate.Second != DateTime.UtcNow.Second && _isMax == false && _isSetData == true) {
					_utcDate = DateTime.UtcNow;
					OnSetData();
				}
			}
		}

		[Event(EventAttributeType.OnInitPlayerInfo)]
		public void OnInitPlayerInfo(OnInitPlayerInfoParam param) {
			int count = 0;
			int maxCount = 0;
			DateTime lastReceive = DateTime.MinValue;
			if (param.LoginInfo.Battery != null) {
				count = param.LoginInfo.Battery.count;
				maxCount = param.LoginInfo.Battery.maxCount;
				lastReceive = param.LoginInfo.Battery.lastReceive;
			}
			SetBatteryInfo(count, maxCount, lastReceive);
		}

		[Event(EventAttributeType.OnChangeBattery)]
		public void OnChangeBattery(EventParamType param) {
			SetBatteryInfo(LobbyModel.Instance.Battery.count, LobbyModel.Instance.Battery.maxCount, LobbyModel.Instance.Battery.lastReceive);
		}
	}
}
