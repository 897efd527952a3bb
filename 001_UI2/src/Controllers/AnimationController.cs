/*
 * Drives the actor's Animator by state name and remembers two names: the state last played and the
 * mode state the actor falls back to. Mode changes set the mode state and play it. One-shot states
 * such as Hit, Shot or Emotion play over it. Stop, Release, CancelEmotion and leaving shot-ready
 * return to the mode state, while Speed and MoveSpeed are only stored here.
 */
using System.Collections;
using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// Plays the actor's animator states by name. The model controller hands over the animator of
    /// the model now showing; with none, every call does nothing. Calls that carry a force flag
    /// replay the state even when it is the one already showing.
    /// </summary>
    public class AnimationController
    {
        private Animator _animator;
        /// <summary>
        /// Name last passed to Animator.Play. It is reset when the animator changes, so the next
        /// play is never skipped as a repeat.
        /// </summary>
        private string _currentState;
        /// <summary>
        /// Fallback state set by ChangeMode. It is null until the first mode change, and until then
        /// every return to it does nothing.
        /// </summary>
        private string _modeState;
        /// <summary>
        /// Set by Summoner_Faint; while it is true, a pending random idle is skipped.
        /// </summary>
        private bool _isFaint;

        public float Speed { get; private set; } = 1f;
        public float MoveSpeed { get; private set; }
        public bool IsShotReady { get; private set; }

        public void SetCurrentAnimator(Animator animator)
        {
            _animator = animator;
            _currentState = null;

            // A new model starts in the current mode at once, so swapping models keeps the pose.
            if (_modeState != null)
                Play(_modeState, true);
        }

        public void ActiveChange(bool isForcePlayAnimation)
        {
            ChangeMode("ActiveTurn", isForcePlayAnimation);
        }

        public void ChangeComboAction(bool isForcePlayAnimation)
        {
            ChangeMode("Attack", isForcePlayAnimation);
        }

        public void ChangeDefence(bool isForcePlayAnimation)
        {
            ChangeMode("Defence", isForcePlayAnimation);
        }

        public void ActiveComboAction() { Play("ComboAction"); }
        public void ActiveSlingAction() { Play("SlingAction"); }
        public void ActiveAutoAction() { Play("AutoAction"); }
        public void ActiveSummonerAction() { Play("SummonerAction"); }

        public void StopComboAction(bool hasExitTime) { Stop("ComboAction", hasExitTime); }
        public void StopSlingAction(bool hasExitTime) { Stop("SlingAction", hasExitTime); }
        public void StopAutoAction(bool hasExitTime) { Stop("AutoAction", hasExitTime); }

        public void SetMoveSpeed(float rate)
        {
            MoveSpeed = rate;
        }

        public void SetSpeed(float speed)
        {
            Speed = speed;
        }

        public void SetShotReady(bool isReady)
        {
            // Only a change plays anything, so repeated calls with the same value leave the
            // animation alone.
            if (IsShotReady == isReady)
                return;

            IsShotReady = isReady;
            // Leaving shot-ready plays the mode state without force.
            Play(isReady ? "ShotReady" : _modeState);
        }

        public void Appear() { Play("Appear", true); }
        public void Hit() { Play("Hit", true); }
        public void Shot() { Play("Shot", true); }
        public void Shot_Set() { Play("Shot_Set", true); }
        public void Release() { Play(_modeState, true); }
        public void Jump() { Play("Jump"); }
        public void NormalShot_Ready() { Play("NormalShot_Ready", true); }
        public void Skill_Casting() { Play("Skill_Casting", true); }
        public void ReceiveShotInfo() { Play("Shot", true); }

        public void Skill_Attack(int index) { Play("Skill_Attack" + index, true); }
        public void Skill_DeadlySkillShotReady(int index) { Play("Skill_DeadlySkillShotReady" + index, true); }
        public void Summon(int index) { Play("Summon" + index, true); }
        public void Emotion(int index) { Play("Emotion" + index, true); }

        public void CancelEmotion()
        {
            // Only an emotion still showing (any state starting with Emotion) is cut off; any
            // other state played since is left as it is.
            if (_currentState != null && _currentState.StartsWith("Emotion"))
                Play(_modeState, true);
        }

        public void Summoner_Faint(bool isFaint)
        {
            _isFaint = isFaint;
            Play(isFaint ? "Faint" : "Protection", true);
        }

        public void StageEnd(bool isWon)
        {
            Play(isWon ? "Win" : "Lose", true);
        }

        /// <summary>
        /// The stand-in animator has no clips, so a state is over as soon as it has been entered.
        /// </summary>
        public IEnumerator WaitUntilAnimationFinish()
        {
            yield return null;
        }

        /// <summary>
        /// Used as a coroutine: it waits delayTime seconds, then plays animationId unless the actor
        /// fainted in the meantime.
        /// </summary>
        public IEnumerator RandomIdleAnimation(int delayTime, string animationId)
        {
            yield return new WaitForSeconds(delayTime);

            if (!_isFaint)
                Play(animationId, true);
        }

        private void ChangeMode(string state, bool isForcePlayAnimation)
        {
            _modeState = state;
            Play(state, isForcePlayAnimation);
        }

        private void Stop(string state, bool hasExitTime)
        {
            // Returns to the mode state only if the named state is still the current one.
            if (_currentState == state)
                Play(_modeState, true);
        }

        /// <summary>
        /// Does nothing without an animator or with an empty name. Without force it also skips the
        /// state already current. Example: ChangeDefence(false) twice plays Defence once;
        /// ChangeDefence(true) replays it.
        /// </summary>
        private void Play(string state, bool force = false)
        {
            if (_animator == null || string.IsNullOrEmpty(state))
                return;

            if (!force && _currentState == state)
                return;

            _currentState = state;
            _animator.Play(state);
        }
    }
}
