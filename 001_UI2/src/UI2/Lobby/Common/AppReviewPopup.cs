/*
 * Runs a two-step rating prompt: a first question, then either a feedback path or a store path.
 * Each step relabels the same two buttons and swaps their click listeners. Skips and store moves
 * are reported to RateAppManager before the popup destroys itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using StaticInfo = Common.StaticInfo;

namespace UI2.Lobby.Common
{
	public class AppReviewPopup : MonoBehaviour
	{
		[SerializeField]
		private Text _descriptionText = null;

		[SerializeField]
		private UIButton _noButton = null;

		[SerializeField]
		private UIButton _yesButton = null;

		private void Awake()
		{
			Step1();
		}

		private void Step1()
		{
			_descriptionText.text = Localizing.Instance.GetValue("UI.AppstorePopupWindow.Desc");
			_noButton.GetComponentInChildren<Text>().text = Localizing.Instance.GetValue("UI.AppstorePopupWindow.NO");
			// Listeners are cleared before each AddListener because the same buttons serve every
			// step; without this, a click would also run the previous step's handler.
			_noButton.onClick.RemoveAllListeners();
			_noButton.onClick.AddListener(OnStep1No);
			_yesButton.GetComponentInChildren<Text>().text = Localizing.Instance.GetValue("UI.AppstorePopupWindow.OK");
			_yesButton.onClick.RemoveAllListeners();
			_yesButton.onClick.AddListener(OnStep1Yes);
		}

		private void OnStep1No()
		{
			// The feedback popup opens on top; canceling it counts as a skip and closes this popup
			// too.
			var popup = Instantiate(BundleManager.Load<GameObject>("ui2/common:FeedbackPopup")).GetComponent<FeedbackPopup>();
			popup.OnCanceled += OnFeebackCanceled;

			_descriptionText.text = Localizing.Instance.GetValue("UI.AppstorePopupWindow.End.Desc");
			_noButton.gameObject.SetActive(false);
			// With No hidden, Yes is re-anchored to the centre and moved 130 units down.
			var myTransform = _yesButton.GetComponent<RectTransform>();
			myTransform.anchorMin = new Vector2(0.5f, 0.5f);
			myTransform.anchorMax = new Vector2(0.5f, 0.5f);
			myTransform.anchoredPosition = new Vector2(0f, -130f);
			_yesButton.GetComponentInChildren<Text>().text = Localizing.Instance.GetValue("UI.AppstorePopupWindow.End.Close");
			_yesButton.onClick.RemoveAllListeners();
			_yesButton.onClick.AddListener(() =>
				{
					Destroy(gameObject);
				});
		}

		private void OnFeebackCanceled() {
			RateAppManager.OnSkip();
			Destroy(gameObject);
		}

		private void OnStep1Yes()
		{
			_descriptionText.text = Localizing.Instance.GetValue("UI.AppstorePopupWindow.OK.Desc");
			_noButton.GetComponentInChildren<Text>().text = Localizing.Instance.GetValue("UI.AppstorePopupWindow.NextTime");
			_noButton.onClick.RemoveAllListeners();
			_noButton.onClick.AddListener(OnStep2No);
			_yesButton.GetComponentInChildren<Text>().text = Localizing.Instance.GetValue("UI.AppstorePopupWindow.OK.Move");
			_yesButton.onClick.RemoveAllListeners();
			_yesButton.onClick.AddListener(OnStep2Yes);
		}

		private void OnStep2No()
		{
			RateAppManager.OnSkip();
			Destroy(gameObject);
		}

		private void OnStep2Yes()
		{
			// Reports the store move first, then opens the store only on Android or iPhone; on
			// other platforms the popup just closes.
			RateAppManager.OnMoveToStore();
			if (Application.platform == RuntimePlatform.Android)
			{
				Application.OpenURL("market://details?id=kr.co.fenberix.capsulemonfight");
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				Application.OpenURL("itms-apps://itunes.apple.com/app/kr.co.fenberix.capsulemonfight");
			}

			Destroy(gameObject);
		}
	}
}
