/*
 * Plays the story introduction. Once an intro animation finishes, it steps through the talks from
 * the static intro data, and each talk is a list of localized lines shown one per tap on the
 * background. NextTalk sets up the speaker image, text panel and background for one talk, and Next
 * advances line by line, going back to NextTalk when a talk's lines run out. When the last talk
 * ends, or when the skip button is pressed, DelayedSkip waits for player info, then starts the
 * single-play tutorial arena and raises OnFinish.
 */
namespace UI2.Lobby.Common
{
    using global::Common.Locale;
    using global::Common.StaticData;
    using global::Common.StaticInfo;
    using Bgm;
    using DynamicInfo;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UI2.Common;
    using UnityEngine;
    using UnityEngine.UI;
    using Utility;

    public class Intro : MonoBehaviour
    {
        [SerializeField]
        private ButtonController _skipButton;
        [SerializeField]
        private ButtonController _tutorialSkipButton;
        [SerializeField]
        private Text _nameText;
        [SerializeField]
        private Text _speechText;
        [SerializeField]
        private Image _next;
        [SerializeField]
        private RawImage _background;

        [SerializeField]
        private RawImage _leftCharacter;

        [SerializeField]
        private RawImage _rightCharacter;
        [SerializeField]
        private RawImage _centerCharacter;
        [SerializeField]
        private Text _centerText;
        [SerializeField]
        private GameObject _speech;
        [SerializeField]
        private AnimationController _introAni;

        /// <summary>
        /// Talk and line cursors: _talkIndex points at the next talk to load, and _speechIndex
        /// points at the line currently shown within _speechList, which holds the current talk's
        /// lines.
        /// </summary>
        private List<Talk> _talks;
        private List<LocaleType> _speechList;
        private int _talkIndex;
        private int _speechIndex;
        private Text _textField;

        public OnFinishEvent OnFinish = new OnFinishEvent();
        /// <summary>
        /// Non-null while DelayedSkip is running, so repeated skips, or a skip that arrives as the
        /// talks end, start it only once.
        /// </summary>
        private YieldInstruction _skipCoroutine;

        private void Start()
        {
            BgmManager.Instance.Play(StaticInfoManager.Instance.SoundInfo.Bgm.StoryBgmPath);
            _background.GetComponent<Button>().onClick.AddListener(Next);
            _speech.gameObject.SetActive(false);
            _centerCharacter.gameObject.SetActive(false);
            _centerText.gameObject.SetActive(false);
            _leftCharacter.gameObject.SetActive(false);
            _rightCharacter.gameObject.SetActive(false);
            _next.gameObject.SetActive(false);
            _skipButton.OnButtonClick.AddListener(OnSkip);
            this._talks = StaticInfoManager.Instance.IntroInfo.Talk;
            this._introAni.gameObject.SetActive(true);
            // Talks begin only when the intro animation reports that it has finished, and
            // StartTalk then destroys the animation object.
            this._introAni.OnAnimationFinish.AddListener(StartTalk);
        }

        private void StartTalk()
        {
            Destroy(this._introAni.gameObject);
            this.NextTalk();
        }

        private void NextTalk()
        {
            this._leftCharacter.gameObject.SetActive(false);
            this._rightCharacter.gameObject.SetActive(false);
            this._centerCharacter.gameObject.SetActive(false);
            if (this._talkIndex == this._talks.Count)
            {
                this.OnSkip();
                return;
            }
            var talk = this._talks[this._talkIndex];
            this._speechList = talk.Speech;
            RawImage characterImage = null;
            // A position of "Center" uses the centre text with no name, "Left" uses the left
            // portrait, and any other value uses the right portrait, along with the speech bubble
            // and the talker name.
            if (talk.Position == "Center")
            {
                this._textField = this._centerText;
                characterImage = this._centerCharacter;
            }
            else
            {
                characterImage = talk.Position == "Left" ? this._leftCharacter : this._rightCharacter;
                this._textField = this._speechText;
                this._nameText.text = talk.TalkerName.GetValue();
            }
            if (talk.TalkerSprite == string.Empty || talk.TalkerSprite == null || talk.TalkerSprite == string.Empty)
            {
                characterImage.gameObject.SetActive(false);
            }
            else
            {
                characterImage.gameObject.SetActive(true);
                characterImage.texture = LoadAllSprite.Instance.GetTexture(talk.TalkerSprite);
                characterImage.SetNativeSize();
            }
            this._centerText.gameObject.SetActive(talk.Position == "Center");
            this._speech.gameObject.SetActive(talk.Position == "Left" || talk.Position == "Right");
            this._background.texture = LoadAllSprite.Instance.GetTexture(talk.BackgroundSprite);
            // Set to -1 so that the Next call below increments it to 0 and shows the first line of
            // this talk.
            this._speechIndex = -1;
            this._talkIndex++;
            this.Next();
        }

        public void Next()
        {
            this._speechIndex++;
            if (this._speechIndex >= this._speechList.Count)
                this.NextTalk();
            else
            {
                // The arrow shows while more lines follow. With 3 lines, indices 0 and 1 show it
                // and index 2 hides it; the next tap makes the index 3, which loads the next talk.
                this._next.gameObject.SetActive(!(this._speechIndex >= (this._speechList.Count - 1)));
                // Locale text stores line breaks as the two characters backslash and n, and they
                // are turned into real newlines here.
                this._textField.text = this._speechList[this._speechIndex].GetValue().Replace("\\n", Environment.NewLine);
            }
        }

        private void OnSkip()
        {
            if (_skipCoroutine == null)
                this._skipCoroutine = CoroutineManager.StartCoroutine(this.DelayedSkip());
        }

        private IEnumerator DelayedSkip()
        {
            // Polls every 0.1 seconds until player info has loaded, because the mission settings
            // below are written into it.
            while (MyInfo.Instance.Playerinfo == null)
                yield return new WaitForSeconds(0.1f);
            GameObject loading = Instantiate(BundleManager.Load<GameObject>("ui2/mission:MissionLoading"), this.transform, false);
            MyInfo.Instance.SelectedMissionId = 1;
            MyInfo.Instance.MatchType = global::Common.Types.ArenaMatchType.SinglePlay;
            // The stage id comes from the tutorial stage selector, and the arena scene is set
            // before the single arena game context is loaded.
            GameManager.Instance.SetArenaContextMainScene(StageSelector.GetStageIdInTutorial());
            GameManager.Instance.LoadGameContext(GameContextType.SingleArenaGame);
            this.OnFinish.Invoke();
            this._skipCoroutine = null;
        }

        private void OnSkipTutorial()
        {
            BgmManager.Instance.StopAll();
            BgmManager.Instance.Play(StaticInfoManager.Instance.SoundInfo.Bgm.LobbyBgmPath);
            MyInfo.Instance.SelectedMissionId = 0;
            MyInfo.Instance.LastClearedTutorialArena = 100;
            PlayerPrefsManager.Instance.Set<int>("LobbyTutorial", 4);
            this.OnFinish.Invoke();
            Destroy(this.gameObject);
        }

        public class OnFinishEvent : UnityEngine.Events.UnityEvent
        {
        }
    }
}
