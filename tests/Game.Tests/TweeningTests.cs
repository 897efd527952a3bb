using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class TweeningTests
    {
        private static void RunFrames(float seconds)
        {
            for (float t = 0f; t < seconds; t += Time.deltaTime)
            {
                EngineLoop.RunFrame();
            }
        }

        [Fact]
        public void SequenceWaitsItsDelayThenPlaysItsTweensInTurnAndFiresTheCallbacksInOrder()
        {
            EngineLoop.Reset();
            var icon = new GameObject("ElixirIcon").transform;
            var image = icon.gameObject.AddComponent<Image>();
            var calls = new List<string>();

            var seq = DOTween.Sequence();
            seq.SetDelay(0.3f);
            seq.OnStart(() => calls.Add("start"));
            seq.Append(icon.DOScale(2.5f, 0.15f).SetEase(Ease.OutBack).OnComplete(() => calls.Add("scaled")));
            seq.Append(icon.DOLocalMove(new Vector3(100f, 50f, 0f), 0.5f).SetEase(Ease.Linear).OnComplete(() => calls.Add("moved")));
            seq.Join(image.DOFade(0f, 0.05f));
            seq.OnComplete(() => calls.Add("complete"));

            RunFrames(0.25f);
            Assert.Empty(calls);
            Assert.Equal(Vector3.one, icon.localScale);

            RunFrames(0.5f);
            Assert.Equal(new[] { "start", "scaled" }, calls);
            Assert.Equal(0f, image.color.a);
            Assert.InRange(icon.localPosition.x, 10f, 90f);
            Assert.Equal(icon.localPosition.x / 2f, icon.localPosition.y, 3);

            RunFrames(0.5f);
            Assert.Equal(new[] { "start", "scaled", "moved", "complete" }, calls);
            Assert.Equal(new Vector3(2.5f, 2.5f, 2.5f), icon.localScale);
            Assert.Equal(new Vector3(100f, 50f, 0f), icon.localPosition);
        }

        [Fact]
        public void KillingWithCompleteJumpsToTheEndAndFiresOnCompleteWhileAPlainKillStopsWhereItIs()
        {
            EngineLoop.Reset();
            var bar = new GameObject("PrograssBar").AddComponent<Image>();
            bar.fillAmount = 0f;
            int updates = 0;
            int completions = 0;
            bar.DOFillAmount(1f, 1f).SetEase(Ease.Linear).OnUpdate(() => updates++).OnComplete(() => completions++);
            RunFrames(0.2f);
            Assert.InRange(bar.fillAmount, 0.1f, 0.3f);

            Assert.Equal(1, bar.DOKill(true));
            Assert.Equal(1f, bar.fillAmount);
            Assert.Equal(1, completions);
            int updatesAtKill = updates;
            RunFrames(0.5f);
            Assert.Equal(updatesAtKill, updates);
            Assert.Equal(0, bar.DOKill(true));

            var icons = new GameObject("Icons").transform;
            bool scaled = false;
            var scale = DOTween.Sequence();
            scale.Append(icons.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.5f).SetEase(Ease.OutBack));
            scale.OnComplete(() => scaled = true);
            RunFrames(0.1f);
            scale.Kill(false);
            var stoppedAt = icons.localScale;
            RunFrames(1f);

            Assert.False(scaled);
            Assert.Equal(stoppedAt, icons.localScale);
            Assert.True(stoppedAt.x > 1f && stoppedAt.x < 1.2f);
        }
    }
}
