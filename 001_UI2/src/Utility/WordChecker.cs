/*
 * Validates a candidate name. The checks cover characters and length against a pattern, a
 * banned-word list loaded from text resources, a reserved prefix, and name length limits from
 * static game data. CheckWord returns the result of the first check that fails, or Success.
 */
using Common.StaticInfo;
using Common.Utility;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Utility
{
    public class WordChecker
    {
		public enum CheckResult
		{
			Success = 0,
			InvalidChar,
			SwearWord,
			InvalidLength,
		}

		Regex _allCheckRegex;
		List<string> fuckingWordList;

		public WordChecker(params string[] filePaths)
		{
			// Allows letters, separators, punctuation, marks, numbers and symbols, from 2 to 16 of
			// them.
			this._allCheckRegex = new Regex(@"^[\p{L}\p{Z}\p{P}\p{M}\p{N}\p{S}]{2,16}$");

			fuckingWordList = new List<string>();

			for (int i = 0; i < filePaths.Length; i++)
			{
				TextAsset _swearAsset = FileUtil.LoadResource<TextAsset>(filePaths[i]);

				if (_swearAsset == null)
				{
					continue;
				}

				// Empty entries are kept, so blank lines add empty strings. Contains matches whole
				// words exactly and case-sensitively.
				fuckingWordList.AddRange(_swearAsset.text.Split(new string[] { "\r\n", Environment.NewLine, "\n" }, StringSplitOptions.None));
			}
		}

		public CheckResult CheckWord(string word)
		{
			var matches = _allCheckRegex.Match(word);
			// A failed Match has length 0, so a word outside 2 to 16 characters returns
			// InvalidChar, not InvalidLength.
			if (matches.Length != word.Length)
			{
				return CheckResult.InvalidChar;
			}

			// 욕 체크.
			if (fuckingWordList.Contains(word))
            {
				return CheckResult.SwearWord;
            }

            if (word.StartsWith("Summoner"))
            {
				return CheckResult.InvalidChar;
            }

            // 길이 체크.	
            if (word.Length > StaticInfoManager.Instance.GameLogicInfo.Limits.MaxNameLength ||
				word.Length < StaticInfoManager.Instance.GameLogicInfo.Limits.MinNameLength)
            {
				return CheckResult.InvalidLength;
            }

			return CheckResult.Success;
		}

		private bool CheckFuckingList(string word)
		{
			return !fuckingWordList.Contains(word);
		}
	}
}
