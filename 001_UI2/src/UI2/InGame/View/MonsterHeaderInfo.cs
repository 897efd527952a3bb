namespace UI2.InGame.View
{
    /// <summary>
    /// The monster a header belongs to; Hp and MaxHp follow the header's updates.
    /// </summary>
    public class MonsterHeaderInfo
    {
        public int Serial;
        public int Id;
        public int Level;
        public int Hp;
        public int MaxHp;
        public bool IsMyTeam;
    }
}
