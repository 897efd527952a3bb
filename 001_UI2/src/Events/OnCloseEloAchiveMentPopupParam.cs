namespace Events
{
    /// <summary>
    /// 승급전 종료 이벤트 파라미터
    /// </summary>
    public class OnCloseEloAchiveMentPopupParam : EventParamType
    {
        /// <summary>
        /// Passed through unchanged from the constructor argument.
        /// </summary>
        public bool IsComplet;

        public OnCloseEloAchiveMentPopupParam(bool isComplet)
        {
            IsComplet = isComplet;
        }
    }
}
