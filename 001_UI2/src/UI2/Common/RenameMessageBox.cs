/*
 * Groups the interface references of two rename dialog steps. Because each class is Serializable,
 * each group can be assigned as one nested field in the Unity inspector. The second step adds a
 * confirmation text and a disabled-button object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Utility;

namespace UI2.Common
{
    [Serializable]
    public class Step1
    {
        public InputField InputField;
        public Text userNicknameField;
        public Button OkButton;
        public Button CloseButton;
        public GameObject MessagePopup;
    }

    [Serializable]
    public class Step2
    {
        public InputField InputField;
        public Text userNicknameField;
        public Button OkButton;
        public GameObject DisableButton;
        public Button CloseButton;
        public Text ConfirmDesc;
        public GameObject MessagePopup;
    }
}
