/*
 * Drives a summoner's faint and protection presentation from a faint-turn counter. SetFaintTurn
 * stores the counter and swaps hit effects, attached effects, animation and camera zoom: zero
 * means protected, any other value means fainted. TurnEnd counts the counter down, and TurnStart
 * can show a shield-emerge effect when one turn is left. The two Skip methods hold back the
 * shield-removed effect or the faint zoom until TurnEnd or TurnStart re-arms them.
 */
using UnityEngine;
using Cameras;
using Common.Types;
using Common.StaticInfo;
using Effect;
using Events;
using DynamicInfo;

namespace Controllers
{
	public class SummonerFaintcontroller
	{
		Actor _owner;
		int _faintTurn;
		/// <summary>
		/// A serial of 0 means no protection or faint effect is held; SetFaintTurn tests and resets
		/// these so effects do not stack.
		/// </summary>
		int _summonerProtectionEffectSerial;
		int _summonerFaintEffectSerial;
		int _shieldEmergeEffectSerial;

		/// <summary>
		/// Both start false, so there is no shield-removed effect before the first TurnEnd and no
		/// faint zoom before the first TurnStart.
		/// </summary>
		bool _canPlayShieldRemovedEffect;
		bool _canFaintCameraZoom;

		public SummonerFaintcontroller(Actor owner)
		{
			this._owner = owner;
		}

		public int FaintTurn
		{
			get { return _faintTurn; }
		}

		public void SkipShieldRemovedEffect()
		{
			_canPlayShieldRemovedEffect = false;
		}
		public void SkipFaintCameraZoom()
		{
			_canFaintCameraZoom = false;
		}

		public void TurnStart(TeamType currentTeam)
		{
			_canFaintCameraZoom = true;
			// With one faint turn left and the other team starting, mission 3 shows the
			// shield-emerge effect and announces it.
			if (_faintTurn == 1 && currentTeam != _owner.Team)
			{
				if (MyInfo.Instance.SelectedMissionId == 3)
				{
					_shieldEmergeEffectSerial = EffectManager.Instance.Attach(_owner.gameObject, StaticInfoManager.Instance.EffectInfo.SummonerPreotectionEmergeEffectPath?.GetValue());
					EventSystem.Instance.SendMessage(EventAttributeType.OnSummonerShieldEmerge, new OnSummonerShieldEmergeParam(_owner.Team));
				}
			}
		}

		public void TurnEnd()
		{
			_canPlayShieldRemovedEffect = true;
			// Counts down only while the container's current turn actor is on the other team; for
			// example, 2 reaches 0 after two such calls, and 0 stays 0.
			if (_faintTurn != 0 && _owner.GetActorContainer().CurrentTurnActor.Team != _owner.Team)
				_faintTurn--;
		}

		public void SetFaintTurn(int remainTurn)
		{
			// Runs before the dead check, so the shield-emerge effect is removed on every call.
			EffectManager.Instance.Detach(_shieldEmergeEffectSerial);

			if (_owner.IsDead)
				return;

			// True whenever the count changes, so a repeated value skips the faint animation and
			// zoom.
			bool isFirstFaint = _faintTurn != remainTurn;
			_faintTurn = remainTurn;

			if (remainTurn == 0)
			{
				_owner.OverrideDefenderHitEffect = StaticInfoManager.Instance.EffectInfo.SummonerProtectionHitEffectPath?.GetValue();

				// Serial 0 keeps a second protection effect, animation and zoom from being started
				// while one is already attached.
				if (_summonerProtectionEffectSerial == 0)
				{
					_summonerProtectionEffectSerial = EffectManager.Instance.Attach(_owner.gameObject, StaticInfoManager.Instance.EffectInfo.SummonerProtectionEffectPath?.GetValue());

					_owner.AnimationController.Summoner_Faint(false);
					CameraManager.Instance.Director.Zoom(
						_owner.transform,
						StaticInfoManager.Instance.DirectingInfo.CameraZoom.SummonerProtection,
						false);
				}

				EffectManager.Instance.Detach(_summonerFaintEffectSerial);
				_summonerFaintEffectSerial = 0;
			}
			else
			{
				_owner.OverrideDefenderHitEffect = StaticInfoManager.Instance.EffectInfo.SummonerFaintHitEffectPath?.GetValue();

				if (isFirstFaint)
				{
					_owner.AnimationController.Summoner_Faint(true);
					if (_canFaintCameraZoom)
					{
						CameraManager.Instance.Director.Zoom(
							_owner.transform,
							StaticInfoManager.Instance.DirectingInfo.CameraZoom.SummonerFaint,
							false);
					}
				}

				// Only a summoner still holding the protection effect swaps it for the faint
				// effect and plays the break effects.
				if(_summonerProtectionEffectSerial != 0)
				{
					EffectManager.Instance.Detach(_summonerProtectionEffectSerial);
					_summonerProtectionEffectSerial = 0;

					_summonerFaintEffectSerial = EffectManager.Instance.Attach(_owner.gameObject, StaticInfoManager.Instance.EffectInfo.SummonerFaintEffectPath?.GetValue());
					EffectManager.Instance.Attach(_owner.gameObject, StaticInfoManager.Instance.EffectInfo.ProtectionDestroyEffectPath?.GetValue());

					if(_canPlayShieldRemovedEffect)
						EffectManager.Instance.Attach(_owner.gameObject, _owner.Info.SummonerDirectingInfo?.Situation.ShieldRemoved?.GetValue());
				}
			}
			EventSystem.Instance.SendMessage(EventAttributeType.OnSummonerFaintChanged, new OnSummonerFaintChangedParam(_owner.Team, remainTurn));
		}

		public void StageEnd(bool isWon)
		{
			// Removes only the faint effect; isWon is not read.
			EffectManager.Instance.Detach(_summonerFaintEffectSerial);
		}
	}
}
