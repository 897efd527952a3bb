/*
 * Tests for the static data tables and the locale manager, checking lookups, missing keys and
 * files, repeated keys and reloads. Some tests load the shipped static_data and locale files;
 * others write small files under the test output's Resources folder and pass that folder to Init.
 * The managers are singletons, so Dispose deletes the written folder and clears each manager's
 * _instance field, and the next test's Instance call builds a fresh one.
 */
using System;
using System.IO;
using System.Linq;
using Common.Locale;
using Common.StaticData;
using Common.StaticData.Actor;
using Common.StaticInfo;
using UnityEngine;
using Xunit;
using static Game.Tests.PrivateFields;

namespace Game.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so no two tests share the
    /// singletons or the folder at the same time.
    /// </summary>
    [Collection("StaticInfo")]
    public class StaticInfoTests : IDisposable
    {
        private const string Folder = "static_info_tests";

        /// <summary>
        /// WriteResource puts files here, and the tests pass Folder followed by a colon to Init, in
        /// the same form as the shipped "static_data/common:" paths.
        /// </summary>
        private static string FolderPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources", Folder); }
        }

        private static void WriteResource(string file, string text)
        {
            Directory.CreateDirectory(FolderPath);
            File.WriteAllText(Path.Combine(FolderPath, file), text);
        }

        /// <summary>
        /// Builds two rows, both at Level 1: Id 101 with the given hp, and secondId with Hp 1. For
        /// example, (10, 101) gives two rows keyed (101, 1), which is the repeated key that
        /// RepeatedKeysFailAFirstLoad needs.
        /// </summary>
        private static string ActorTableJson(int hp, int secondId)
        {
            return "{\"items\":[{\"Id\":101,\"Level\":1,\"Hp\":" + hp + "},{\"Id\":" + secondId + ",\"Level\":1,\"Hp\":1}]}";
        }

        /// <summary>
        /// xUnit makes a new class instance for each test and disposes it afterwards, so this
        /// cleanup runs after every test.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(FolderPath))
            {
                Directory.Delete(FolderPath, true);
            }

            ResetInstances(typeof(StaticInfoManager), typeof(MonoStaticInfoManager), typeof(LocaleManager), typeof(Common.SkillTooltip.SkillTooltipManager));
        }

        [Fact]
        public void InitLikeGameManagerReadsRowsAndTextsFromTheShippedFiles()
        {
            StaticInfoManager.Instance.Init("static_data/common:", false, true, false);
            MonoStaticInfoManager.Instance.Init("static_data/mono:", false, true, false);
            LocaleManager.Instance.Init("static_data/locale:", "Supported.xml", false);
            LocaleManager.Instance.SetLocale(SystemLanguage.Korean, false);

            var slime = StaticInfoManager.Instance.ActorInfos[101];
            Assert.Equal(Common.Types.ActorType.Monster, slime.Type);
            Assert.Equal("슬라임", slime.CharacterName.GetValue());
            Assert.Equal(SystemLanguage.Korean, LocaleManager.Instance.GetCurrentLocale());

            Assert.Equal(100, StaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(101, 1)).Hp);
            // The common and mono tables hold row (101, 1) with Hp 100 and 150, so the two
            // managers read separate files.
            Assert.Equal(150, MonoStaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(101, 1)).Hp);
            Assert.Equal("effect:HitWall", StaticInfoManager.Instance.EffectInfo.HitWallEffectPath.GetValue().Visual);
        }

        [Fact]
        public void SwitchPositionTooltipShowsTheNumbersOfItsBuff()
        {
            StaticInfoManager.Instance.Init("static_data/common:", false, true, false);
            // Puts a SwitchPosition with BuffId "AttackUp" in place of skill 10002 in the private
            // Infos dictionary. The expected 0.1 and 2 are what GetTooltipNumbers derives from
            // that buff.
            Field<System.Collections.Generic.Dictionary<int, Common.StaticData.Skill.SkillInfo>>(StaticInfoManager.Instance.SkillInfos, "Infos")[10002]
                = new Common.StaticData.Skill.SwitchPosition { Id = 10002, BuffId = "AttackUp" };

            var numbers = Common.SkillTooltip.SkillTooltipManager.Instance.GetTooltipNumbers(10002, 1, false);

            Assert.Equal(new[] { 0.1f, 2f }, numbers.Select(n => n.Value));
        }

        [Fact]
        public void KeysTheCodeReadsShowTextInEveryShippedLocale()
        {
            // Gathers the key of every public LocaleType field on Localizing, then adds four keys
            // named directly.
            var keys = typeof(Localizing).GetFields().Where(f => f.FieldType == typeof(LocaleType))
                .Select(f => ((LocaleType)f.GetValue(Localizing.Instance)).Key)
                .Concat(new[] { "UI.LobbyErrors.NotEnoughJemWindow.Title", "UI.ElixirMatchErrors.NotEnoughJemWindow.Description", "UI.LobbyErrors.Window.Ads.TimeOut", "UI.SettingWindow.DialogWindow.Locale" });
            var titleKeys = new[] { "UI.MessageBox.OK", "UI.RunErrors.NetworkError", "UI.RunErrors.VersionUpdate" };

            // Two passes: the static_data locale folder is loaded as a plain file and checked
            // against all keys, and "locale/" is loaded as a resource and checked against only the
            // title keys.
            foreach (var (folder, isResource, read) in new[] { ("static_data/locale:", false, keys), ("locale/", true, titleKeys) })
            {
                LocaleManager.Instance.Init(folder, "Supported.xml", isResource);
                foreach (var language in LocaleManager.Instance.SupportedLanguages)
                {
                    LocaleManager.Instance.SetLocale(language, isResource);
                    // GetValue returns the key itself when it has no text (see the "UI.NoSuchText"
                    // check), so a value equal to its key means the text is missing.
                    Assert.All(read, key => Assert.NotEqual(key, Localizing.Instance.GetValue(key)));
                }
            }
        }

        [Fact]
        public void MissingKeysAndFilesAreReportedAsTheLoadersDefine()
        {
            var table = new StaticTableInfo<IntegerKeyType, ActorTable>("Actors.json");
            WriteResource("Actors.json", ActorTableJson(10, 102));
            table.Init(Folder + ":");

            Assert.False(table.IsExist(new IntegerKeyType(101, 2)));
            Assert.Throws<StaticInfoNotFoundException<ActorTable>>(() => table.Get(new IntegerKeyType(101, 2)));
            Assert.Equal("UI.NoSuchText", new LocaleType("UI.NoSuchText").GetValue());
            WriteResource("Moves.xml", "<ArrayOfMoveInfo><MoveInfo><Id>1</Id></MoveInfo></ArrayOfMoveInfo>");
            var moves = new StaticInfo<int, MoveInfo>("Moves.xml");
            moves.Init(Folder + ":");
            // For a missing Id, the indexer returns null while Get throws.
            Assert.Null(moves[2]);
            Assert.Throws<StaticInfoNotFoundException<MoveInfo>>(() => moves.Get(2));

            var missing = new StaticInfo<int, MoveInfo>("NoSuchFile.xml");
            Assert.Throws<ResourceLoadFailedException>(() => missing.Init(Folder + ":"));
        }

        [Fact]
        public void RepeatedKeysFailAFirstLoad()
        {
            WriteResource("Repeated.json", ActorTableJson(10, 101));
            var table = new StaticTableInfo<IntegerKeyType, ActorTable>("Repeated.json");
            // The second row repeats key (101, 1), so the first load fails.
            Assert.Throws<Exception>(() => table.Init(Folder + ":"));

            WriteResource("Moves.xml", "<ArrayOfMoveInfo><MoveInfo><Id>1</Id></MoveInfo></ArrayOfMoveInfo>");
            var moves = new StaticInfo<int, MoveInfo>("Moves.xml");
            moves.Init(Folder + ":");
            // A second Init with the last flag false on a table that is already loaded also counts
            // as repeated keys.
            Assert.Throws<Exception>(() => moves.Init(Folder + ":", false, false, false));
        }

        [Fact]
        public void ReloadKeepsTheStoredRowAndGivesItTheNewValues()
        {
            var table = new StaticTableInfo<IntegerKeyType, ActorTable>("Reload.json");
            WriteResource("Reload.json", ActorTableJson(10, 102));
            table.Init(Folder + ":");
            var stored = table.Get(new IntegerKeyType(101, 1));

            WriteResource("Reload.json", ActorTableJson(20, 103));
            // The last flag true reloads the table. The row object read before the reload is kept
            // and updated, and row 102 from the old file stays next to the new row 103, so a
            // reload adds rows rather than clearing them.
            table.Init(Folder + ":", false, false, true);

            Assert.Same(stored, table.Get(new IntegerKeyType(101, 1)));
            Assert.Equal(20, stored.Hp);
            Assert.True(table.IsExist(new IntegerKeyType(102, 1)));
            Assert.True(table.IsExist(new IntegerKeyType(103, 1)));
        }
    }
}
