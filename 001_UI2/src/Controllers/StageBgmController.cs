using Bgm;

namespace Controllers
{
    /// <summary>
    /// Plays the track of the stage scene, named like the scene after the other tracks' pattern.
    /// </summary>
    public class StageBgmController
    {
        private readonly string _stageSceneId;

        public StageBgmController(string stageSceneId)
        {
            _stageSceneId = stageSceneId;
        }

        public void OnStartStage()
        {
            if (string.IsNullOrEmpty(_stageSceneId))
                return;

            BgmManager.Instance.StopAll();
            BgmManager.Instance.Play("sound:Bgm_" + _stageSceneId);
        }
    }
}
