/*
 * Keeps one AudioController per audio path so a path can be refused while its recorded controller
 * is still inside IgnoreDuplicateTime. CanPlay checks and AddPlayingController records;
 * controllers with a zero window are never recorded and never block.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Effect
{
	public class AudioDuplicationManager
	{
		Dictionary<string, AudioController> _playingControllers = new Dictionary<string, AudioController>();

		public void OnStartAudio(AudioController controller)
		{
		}

		public bool CanPlay(string path)
		{
			if (!_playingControllers.ContainsKey(path))
				return true;

			AudioController controller = _playingControllers[path];
			if (controller == null)
			{
				_playingControllers.Remove(path);
				return true;
			}

			if (controller.IgnoreDuplicateTime == 0)
				return true;

			// For example, a 0.3 s window refuses replays while the recorded controller's
			// ElapsedTime is 0.3 or less.
			return controller.ElapsedTime > controller.IgnoreDuplicateTime;
		}

		public void AddPlayingController(string path, AudioController newController )
		{
			if (newController.IgnoreDuplicateTime == 0)
				return;

			if (_playingControllers.ContainsKey(path) && _playingControllers[path] == null)
			{
				_playingControllers.Remove(path);
			}

			if (!_playingControllers.ContainsKey(path))
			{
				_playingControllers.Add(path, newController);
			}
			else
			{
				AudioController current = _playingControllers[path];
				// Throws while the recorded controller is still inside its window; a prior true
				// from CanPlay for the same path rules this out.
				if (current.ElapsedTime < current.IgnoreDuplicateTime)
					throw new System.InvalidOperationException();
				_playingControllers[path] = newController;
			}
		}
	}
}
