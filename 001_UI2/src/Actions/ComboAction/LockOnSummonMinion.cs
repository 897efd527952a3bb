/*
 * Runs a combo action that throws summoned minions onto positions and keeps them until a turn
 * countdown reaches zero or the next activation. Activate clears the earlier minions and builds
 * one summon record per extend entry from index 2 on, each paired with the damage entry two places
 * earlier. It then starts a chain of coroutines: WaitForLockOnRoutine waits for the lock-on frame,
 * and SummonRoutine adds each minion when its throw must begin. LaunchMinion then moves each
 * minion along a parabolic height curve. UpdateAction only updates the line and ends the action at
 * the last extend frame, while TurnStart counts turns down. Assigning a new _summonData list makes
 * the waiting and summoning coroutines of an earlier activation stop.
 */
using System.Collections;
using System.Collections.Generic;
using Actions.Effect;
using Controllers;
using Pool;
using Pool.Info;
using UnityEngine;
using Utility;

namespace Actions.ComboAction
{
  public class LockOnSummonMinion : ForceLockOnComboAction
  {
    #region ----- Variables -----

    /// <summary>
    /// One pending summon: Serial comes from the damage entry's Index, Hp from its Damage,
    /// FrameCount is the frame on which the throw starts, and MinionInst is set once the minion is
    /// added.
    /// </summary>
    private class SummonElement
    {
      public int Serial;
      public int Id;
      public int Hp;
      public ActorBase Target;
      public Vector3 Position;
      public int FrameCount;
      public Minion MinionInst;
    }

    private Common.StaticData.ComboAction.LockOnSummonMinion _info = null;
    /// <summary>
    /// Turns left before ClearMinions runs; set from AliveTurn on each activation.
    /// </summary>
    private int _remainTurn = 0;
    /// <summary>
    /// Latest frame among the summon entries; UpdateAction ends the action there.
    /// </summary>
    private int _endFrame = 0;
    private int _lockOnFrame = 0;
    private ActorBase _lockOnTarget = null;
    private int _doActionFrame = 0;
    private TargetLineRenderer _renderer = null;

    private List<SummonElement> _summonData = null;

    #endregion ----- Variables -----

    public LockOnSummonMinion(Common.StaticData.ComboAction.LockOnSummonMinion info)
    {
      _info = info;
    }

    public override void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
    {
      base.Init(owner, damageInfos, extendInfos);
      _renderer = new TargetLineRenderer();
      _renderer.Init(owner.gameObject);
      _remainTurn = 0;
      _summonData = new List<SummonElement>();
    }

    public override void TurnStart(bool isActiveTeam, bool isActiveTurn)
    {
      base.TurnStart(isActiveTeam, isActiveTurn);
      // The count drops only when isActiveTeam is true but is checked on every turn start, e.g.
      // AliveTurn 2 clears on the second such turn.
      if (isActiveTeam)
        _remainTurn--;

      if (_remainTurn == 0)
      {
        ClearMinions();
      }
    }

    public override void Activate(Actor activator)
    {
      base.Activate(activator);

      if (_forceLockOnTarget == null)
        _renderer.Active(owner, activator);

      // Clearing before the list is replaced removes the previous minions, and the new list
      // reference makes pending coroutines of the earlier activation exit.
      ClearMinions();
      _summonData = new List<SummonElement>();
      _remainTurn = _info.AliveTurn;
      _endFrame = 0;
      ActorBase target = null;

      var lockOnInfo = extendInfos.Find(e => e.Index == Common.Constants.Action.LockOnIndex);
      _lockOnFrame = lockOnInfo.Frame;
      _lockOnTarget = lockOnInfo.Target;
      _doActionFrame = extendInfos.Find(e => e.Index == Common.Constants.Action.DoActionIndex).Frame;

      // Summon entries start at extend index 2, and each pairs with damage entry i - 2, so
      // damageInfos needs at least extendInfos.Count - 2 entries.
      currentExtendIndex = 2;
      for (int i = currentExtendIndex; i < extendInfos.Count; i++)
      {
        var extendInfo = extendInfos[i];
        var damageInfo = damageInfos[i - 2];
        target = damageInfo.Target;
        // The throw starts ThrowTime before the landing frame, converted to fixed steps and
        // truncated; if ThrowTime spans 30 fixed steps, landing frame 100 gives a start frame of
        // 70.
        _summonData.Add(new SummonElement
        {
          Serial = damageInfo.Index,
          Id = _info.SummonInfos[extendInfo.Index].Id,
          Hp = damageInfo.Damage,
          Position = extendInfo.Position,
          Target = damageInfo.Target,
          FrameCount = extendInfo.Frame - (int) (_info.ThrowTime / Time.fixedDeltaTime)
        });
        if (_endFrame < extendInfo.Frame)
          _endFrame = extendInfo.Frame;
      }

      // The owner faces the target of the last summon entry, since target is overwritten on each
      // pass.
      if (target != null)
        owner.RotateByInfo(_info.RotateInfo, target.transform);

      DoHitCameraShake();
      owner.PlaySlingActionAnimation();
      ShowBodyEffect();

      // Only the lock-on waiter starts here; it starts SummonRoutine itself.
      CoroutineManager.StartCoroutine(WaitForLockOnRoutine());
    }

    public override void UpdateAction(int frameCount)
    {
      if (!IsDoing)
        return;
      _renderer.Update();

      // Ends at the last landing frame; the minions remain until TurnStart or the next activation
      // clears them.
      if (frameCount >= _endFrame)
        IsDoing = false;
    }

    private IEnumerator WaitForLockOnRoutine()
    {
      // Captures the list reference; a new activation assigns a new list, and the mismatch ends
      // this coroutine.
      var summonData = _summonData;
      while (true)
      {
        yield return new WaitForFixedUpdate();
        if (summonData != _summonData)
          yield break;
        if (FrameController.Instance.FrameCount >= _lockOnFrame)
        {
          Debug.LogError("TargetLine SetTarget");
          _renderer.SetTarget(_lockOnTarget);
          CoroutineManager.StartCoroutine(SummonRoutine());
          break;
        }
      }
    }

    private IEnumerator SummonRoutine()
    {
      int currentSummonIndex = 0;
      var summonData = _summonData;
      // The outer loop waits one fixed step per pass, and the inner loop adds every record whose
      // start frame has arrived, in list order, so records must be ordered by FrameCount.
      while (currentSummonIndex < summonData.Count)
      {
        yield return new WaitForFixedUpdate();
        if (summonData != _summonData)
          yield break;
        var frame = FrameController.Instance.FrameCount;
        while (currentSummonIndex < _summonData.Count)
        {
          if (_summonData[currentSummonIndex].FrameCount <= frame)
          {
            var info = _summonData[currentSummonIndex];
            // The minion faces from the owner toward the record's target.
            var direction = (info.Target.transform.position - owner.transform.position).normalized;
            info.MinionInst = owner.GetActorContainer().AddMinion(info.Serial, info.Id, owner.Level,
              owner.Team, info.Hp, info.Position, direction);
            // Each throw runs in its own coroutine, so several minions can be in flight at once.
            CoroutineManager.StartCoroutine(LaunchMinion(info.MinionInst, owner.transform.position, info.Position));
            currentSummonIndex++;
          }
          else
            break;
        }
      }
    }

    private IEnumerator LaunchMinion(ActorBase minion, Vector3 startPos, Vector3 endPos)
    {
      Debug.LogError("TargetLine Stop");
      _renderer.Stop();
      float throwTime = _info.ThrowTime;
      // The curve is looked up by id on each launch; without it the minion stays where AddMinion
      // placed it.
      var heightCurve = ScriptableObjectSharer.Instance.AnimationCurves.ParabolicHeights
        .Find(p => p.Id == _info.ThrowMinionCurveId)
        ?.Curve;
      if (heightCurve == null)
      {
        Debug.LogError("AnimationCurve not found!");
        yield break;
      }

      // 현재 위치에서 목표 지점까지 이동하는 코루틴
      float elapsedTime = 0;

      // Horizontal position is interpolated while the height comes only from the curve, e.g.
      // halfway through, x and z are midway and y is the curve's value at 0.5; time advances by
      // rendered frame time.
      while (elapsedTime < throwTime)
      {
        Vector3 currentPos = Vector3.Lerp(startPos, endPos, elapsedTime / throwTime);
        currentPos.y = heightCurve.Evaluate(elapsedTime / throwTime);
        minion.transform.position = currentPos;
        elapsedTime += Time.deltaTime;

        yield return null;
      }

      // Snaps to endPos, including its height, after the last step.
      minion.transform.position = endPos;
    }

    private void ClearMinions()
    {
      // Minions no longer found in the container are skipped; the list is cleared in either case.
      var container = owner.GetActorContainer();
      for (int i = 0; i < _summonData.Count; i++)
      {
        var data = _summonData[i];
        var minion = container.GetActor(data.Serial);
        if (minion == null)
          continue;

        data.MinionInst.ShowDeadEffect();
        container.RemoveAlive(owner.Team, data.Serial);
      }

      _summonData.Clear();
    }
  }
}
