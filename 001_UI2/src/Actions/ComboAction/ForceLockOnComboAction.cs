namespace Actions.ComboAction
{
	/// <summary>
	/// Force lock on 이 필요한 ComboAction 은 구현부에 SetForceLockOnTarget을 추가할 것.
	/// </summary>
	public abstract class ForceLockOnComboAction : BaseComboAction
	{
		/// <summary>
		/// Set by a subclass that needs a forced target before it activates.
		/// </summary>
		protected ActorBase _forceLockOnTarget;

		public virtual void SetForceLockOnTarget(ActorBase target)
		{
			_forceLockOnTarget = target;
		}
	}
}
