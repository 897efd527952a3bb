/*
 * Shows one prompt box with a message, an editable text field and buttons supplied by the caller,
 * built from a prefab the first time Instance is read. A caller gets the box through Instance,
 * then calls Open and AddButton, and reads the typed text through InputString. A button click can
 * close the box and then run its action, or only run the action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.Common
{
	public class InputMessageBox : MonoBehaviour
	{
		public string			InputString	{ get { return _inputField.text; } }
        
		[SerializeField]
		private Text			_textField		= null;
        
		[SerializeField]
		private GridLayoutGroup	_grid			= null;
        
		[SerializeField]
		private InputField		_inputField		= null;
        
		[SerializeField]
		private Button			_buttonElement	= null;
		
		
		private List<Button>	_buttons		= new List<Button>();
		private static			InputMessageBox	_instance	= null;
		private int _maxCount;

		public static InputMessageBox Instance
		{
			get
			{
				// Unity makes a destroyed object compare equal to null, so after Close the next
				// read of Instance loads a new box.
				if (_instance == null)
				{
					var obj = UnityEngine.Object.Instantiate(BundleManager.Load<GameObject>("ui2/common:InputMessageBox"));
					_instance = obj.GetComponent<InputMessageBox>();
				}
				return _instance;
			}
		}
		
		public void AddButton(string text, Action action, bool isDontClose = false)
		{
			var obj = UnityEngine.Object.Instantiate(_buttonElement.gameObject);
			var _button = obj.GetComponent<Button>();
			var _text = obj.transform.Find("Text").GetComponent<Text>();
			var _background = obj.transform.Find("Background").GetComponent<Image>();
			_background.color = new Color32(0,120,255,255);
			_inputField.ActivateInputField();
			_text.text = text;
			obj.SetActive(true);
			obj.transform.SetParent(_grid.transform);
			obj.transform.localPosition = Vector3.one;
			obj.transform.localScale = Vector3.one;
			
			// The close listener is added before the action listener, so it runs first. Destroy
			// only takes effect after the current frame, so the caller's action still runs.
			if (!isDontClose)
				_button.onClick.AddListener(() => { Close(); });
			_button.onClick.AddListener(() => { Action(_button, action); });
			
			_buttons.Add(_button);
		}

		public void Open(string message, string inputTextMessage)
		{
			this.gameObject.SetActive(true);
            
			_textField.text = message;
			_inputField.text = inputTextMessage;
			_inputField.onValueChanged.AddListener(OnValueChangeText);
		}
        
		public void Close()
		{
			for (int i = 0 ; i < _buttons.Count; ++i)
				_buttons[i].onClick.RemoveAllListeners();
			UnityEngine.Object.Destroy(this.gameObject);
		}
        
		public void Action(Button data, Action action)
		{
			if (action != null)
				action();
		}
		
		public void SetCharCount(int max)
		{
			_maxCount = max;
			// InputField treats a limit of zero as no limit, so SetCharCount(0) allows input of
			// any length.
			_inputField.characterLimit = _maxCount;
		}
		
		private void OnValueChangeText(string str)
		{
			if (str.Length > _maxCount)
			{
				str.Remove(str.Length - 1);
			}
		}
	}
}
