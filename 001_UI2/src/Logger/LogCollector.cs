/*
 * Forwards every message Unity logs into an NLog logger, mapping each Unity log type to an NLog
 * level. The constructor gets the logger. When the configuration has a target named File, it moves
 * that target's file name under Application.persistentDataPath. Init must then be called to
 * subscribe to Application.logMessageReceived, and nothing is forwarded before that.
 */
using UnityEngine;

using AiUnity.Common.Patterns;
using AiUnity.NLog.Core;
using AiUnity.NLog.Core.Layouts;
using AiUnity.NLog.Core.Targets;

namespace Logger
{
	public sealed class LogCollector : Singleton<LogCollector>
	{
		private static NLogger _logger = null;
		private static bool _isActiveGameConsole;

		public LogCollector()
		{
            _logger = NLogManager.Instance.GetLogger(this);
			var fileTarget = (FileTarget)_logger.Factory.Configuration.FindTargetByName("File");

			if (null != fileTarget)
			{
			    // The configured file name layout is rendered to text and stripped of single
			    // quotes before the persistent data path is put in front of it.
			    fileTarget.FileName = Application.persistentDataPath + "/" + ((Layout)fileTarget.FileName).ToString().Replace("'", string.Empty);
			}
		}

		public bool IsActiveGameConsole
		{
			get { return false; }
		}

		public void Init()
		{
			Application.logMessageReceived += Application_logMessageReceived;
		}

		private void Application_logMessageReceived(string condition, string stackTrace, LogType type)
		{
			// Errors, exceptions and asserts send the stack trace on a new line after the message,
			// while plain logs and warnings send only the message.
			switch (type)
			{
			case LogType.Log:
				if (null == _logger)
					break;
				
				_logger.Debug(condition);
				break;
			case LogType.Warning:
				if (null == _logger)
					break;
				
				_logger.Warn(condition);
				break;
			case LogType.Error:
				if (null == _logger)
					break;
				
				_logger.Error( condition + "\n" + stackTrace );
				break;
			case LogType.Exception:
				if (null == _logger)
					break;
				
				_logger.Fatal(condition + "\n" + stackTrace);
				break;
			case LogType.Assert:
				if (null == _logger)
					break;
				
				_logger.Assert(false, (condition + "\n" + stackTrace));
				break;
			}
		}
	}
}
