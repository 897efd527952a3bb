/// <summary>
/// Picks the scene a match is played on. The stage table names no stage scenes of its own, so
/// every kind of match plays on the arena's main scene.
/// </summary>
public static class StageSelector
{
    public static string GetStageIdInAIMatch()
    {
        return GameManager.Instance.MainScene;
    }

    public static string GetStageIdInNormalMatch(DynamicInfo.MatchInfo matchInfo)
    {
        return GameManager.Instance.MainScene;
    }

    public static string GetStageIdInElixirMatch(Types.EloMatchType matchType)
    {
        return GameManager.Instance.MainScene;
    }

    public static string GetStageIdInSingleMatch(int summonerId)
    {
        return GameManager.Instance.MainScene;
    }

    public static string GetStageIdInTutorial()
    {
        return GameManager.Instance.MainScene;
    }
}
