/*
 * Holds one lazily created shared instance of mutable match state (MP, turn, team colour, combo
 * count, mission type) that in-game code reads and writes between events.
 */
using Common.Types;

public class InGameModel
{
    private static InGameModel _instance;
    public static InGameModel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new InGameModel();
            }

            return _instance;
        }
    }

    public int Mp;
    public int CurrentTurn;
    public bool IsMyTurn;
    public int AddTurnMp;
    public bool MyTeamIsBlack;
    public bool UseRageArts;
    public bool IsRageMode;
    public bool EnemyIsRageMode;
    public float DamageRate;
    public int TurnDeadMonster;
    public int ComboCount;
    public ArenaMissionType ArenaMissionType;
}
