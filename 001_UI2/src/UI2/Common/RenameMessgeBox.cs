/*
 * Two-step nickname dialog. OnShow must run before any button works. It finds the LobbyHandler,
 * registers with EventSystem so the change reply reaches OnChangeNickName, hooks up the back
 * button and the step buttons, and shows step 1. Close undoes those registrations and destroys the
 * object.
 */
using DynamicInfo;
using Events;
using UnityEngine;

namespace UI2.Common
{
    /// <summary>
    /// The nickname change dialog. Step 1 takes the new name and has the lobby handler check it;
    /// step 2 asks to confirm it and sends the change, its button disabled until the reply. A
    /// successful reply closes the dialog; another reply enables the button again. Created from
    /// the bundle on first access; Close destroys it.
    /// </summary>
    public class RenameMessgeBox : MonoBehaviour
    {
        [SerializeField]
        private Step1 _step1;

        [SerializeField]
        private Step2 _step2;

        private LobbyHandler _lobbyHandler;

        private static RenameMessgeBox _instance;

        public static RenameMessgeBox Instance
        {
            get
            {
                // Unity's null check treats the destroyed dialog as null, so a later access loads
                // a new one.
                if (_instance == null)
                {
                    var obj = Instantiate(BundleManager.Load<GameObject>("ui2/common:RenameMessageBox"));
                    _instance = obj.GetComponent<RenameMessgeBox>();
                }

                return _instance;
            }
        }

        public void OnShow()
        {
            // The step handlers call into this LobbyHandler, so one must be in the scene when
            // OnShow runs.
            _lobbyHandler = FindObjectOfType<LobbyHandler>();
            EventSystem.Instance.Register(this);
            GameManager.Instance.BackButtonController.OnAddBack(Close);

            _step1.userNicknameField.text = MyInfo.Instance.Playerinfo.Nickname;
            // Shows the current name and starts the input empty.
            _step1.InputField.text = string.Empty;
            _step1.OkButton.onClick.AddListener(OnStep1Ok);
            _step1.CloseButton.onClick.AddListener(Close);

            _step2.OkButton.onClick.AddListener(OnStep2Ok);
            _step2.CloseButton.onClick.AddListener(OnStep2Close);

            OnShowStep(1);
        }

        private void OnStep1Ok()
        {
            string nickname = _step1.InputField.text;
            // A false check keeps step 1 showing with the input as typed.
            if (!_lobbyHandler.OnCheckChangeNickName(nickname))
            {
                return;
            }

            // Step 2's input carries the checked name, and OnStep2Ok sends whatever it holds.
            _step2.InputField.text = nickname;
            _step2.userNicknameField.text = nickname;
            OnShowStep(2);
        }

        private void OnStep2Ok()
        {
            // Swaps the ok button for DisableButton before sending; OnChangeNickName swaps it back
            // if the change fails.
            OnSetStep2OkEnable(false);
            _lobbyHandler.ChangeNickname(_step2.InputField.text);
        }

        private void OnStep2Close()
        {
            // Going back to step 1 keeps the input that was typed there.
            OnShowStep(1);
        }

        private void OnShowStep(int step)
        {
            _step1.MessagePopup.SetActive(step == 1);
            _step2.MessagePopup.SetActive(step == 2);
            // Every step switch re-enables step 2's ok button.
            OnSetStep2OkEnable(true);
        }

        private void OnSetStep2OkEnable(bool isEnable)
        {
            _step2.OkButton.gameObject.SetActive(isEnable);
            _step2.DisableButton.SetActive(!isEnable);
        }

        [Event(EventAttributeType.OnChangeNickName)]
        public void OnChangeNickName(OnChangeNickNameParam param)
        {
            // Success is the same value as OK, 0.
            if (param.Result.ErrorCode == Types.LobbyErrors.Success)
            {
                Close();
            }
            else
            {
                OnSetStep2OkEnable(true);
            }
        }

        public void Close()
        {
            EventSystem.Instance.Unregister(this);
            GameManager.Instance.BackButtonController?.OnRemoveBack(Close);
            Destroy(gameObject);
        }
    }
}
