/*
 * Builds the battle screen in a bare scene, drives it only through arena events sent on the event
 * system, and reads its private widgets to check what they show. The constructor loads static data
 * and the English locale and registers the result and damage-font prefabs under their resource
 * paths. It then assembles the screen's controller and manager on one inactive root, and Wire
 * fills each unset serialized UI field with a named child object, recursing into every new
 * component. Every test first calls StartMatch, which sends the match result, room, actors and
 * full HP for both summoners. Dispose resets the engine loop, the bundle service and the model
 * singletons so no state reaches the next test.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common.Locale;
using Common.StaticInfo;
using Common.Types;
using DynamicInfo;
using Events;
using UI2.Common;
using UI2.InGame;
using UI2.InGame.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.PrivateFields;

namespace Game.Tests
{
    public class InGameViewTests : IDisposable
    {
        /// <summary>
        /// Both summoners share this info id; the serials tell apart my summoner, the enemy
        /// summoner and the single enemy monster whose header and HP the tests read.
        /// </summary>
        private const int SummonerId = 1;
        private const int MySummonerSerial = 1;
        private const int EnemySummonerSerial = 2;
        private const int EnemyMonsterSerial = 3;

        /// <summary>
        /// Child names to create under a GameObject field whose parts are looked up by name; a name
        /// ending in Text, or Title, gets a Text and any other name gets an Image.
        /// </summary>
        private static readonly Dictionary<string, string[]> Named = new Dictionary<string, string[]>
        {
            { "_errorMessage", new[] { "Text" } },
            { "_damageRateMessage", new[] { "EffectText", "Title" } },
            { "_timeMessage", new[] { "NumImage" } },
            { "_shotMessage", new[] { "Text", "ShotHandMotion", "Image" } },
        };

        /// <summary>
        /// Reached by reflection because the field is non-public and static: the constructor puts a
        /// LocalBundleService in it and Dispose sets it back to null.
        /// </summary>
        private static readonly FieldInfo BundleService = typeof(BundleManager).GetField("_bundleService", BindingFlags.NonPublic | BindingFlags.Static);

        private readonly GameObject _root;
        private readonly InGameViewController _view;

        public InGameViewTests()
        {
            // Reset here and again in Dispose, so each test starts and ends on a reset engine
            // loop.
            EngineLoop.Reset();
            StaticInfoManager.Instance.Init("static_data/common:", false, true, false);
            LocaleManager.Instance.Init("static_data/locale:", "Supported.xml", false);
            LocaleManager.Instance.SetLocale(SystemLanguage.English, false);
            CoroutineManager.Init();
            // Set before any component is created, so anything that asks BundleManager for a
            // bundle while waking finds a service.
            BundleService.SetValue(null, new Bundle.LocalBundleService(null));
            MyInfo.Instance.MatchType = ArenaMatchType.EloNormal;

            // The game's manager as its scene holds it, without its start-up: only its back key.
            var gameManager = new GameObject("GameManager").AddComponent<GameManager>();
            gameManager.enabled = false;
            // Set directly because the disabled manager never runs its own start-up, which would
            // otherwise look for the controller.
            SetField(gameManager, "_backButtonController", gameManager.gameObject.AddComponent<BackButtonController>());

            // Both prefabs are built inactive by Prefab and completed, then registered and
            // activated by Register, so a load of their path returns a fully wired object; the
            // result also carries a wired ResultMotion, which later fades in its OK button.
            var result = Prefab<Result>("Result");
            Wire(result.gameObject.AddComponent<ResultMotion>());
            Register("ui2/in_game/Result", result.gameObject);
            Register("ui2/in_game/SummonerDamage", Prefab<DamageFont>("SummonerDamage").gameObject);

            // The scene holds the battle screen with both parts on one object; they wake together.
            _root = new GameObject("InGame");
            // Kept inactive while components are added and wired: Unity runs Awake on an inactive
            // object only when it is activated, so the controller first sees its fields at the
            // SetActive(true) below.
            _root.SetActive(false);
            _root.AddComponent<Canvas>();
            _view = _root.AddComponent<InGameViewController>();
            _root.AddComponent<InGameManager>();
            // Set before Wire, which skips fields that already hold a value; otherwise _canvas
            // would get a new child Canvas instead of the root's own.
            SetField(_view, "_canvas", _root.GetComponent<Canvas>());
            Wire(_view);
            // After wiring, the _flag field of each team panel under _vs is put back to null, so
            // both panels start without a flag object.
            foreach (var team in new[] { "_redTeam", "_blueTeam" })
            {
                SetField(Field<VsTeamInfo>(Field<VS>(_view, "_vs"), team), "_flag", null);
            }
            _root.SetActive(true);
        }

        public void Dispose()
        {
            // Undoes what the constructor set up: the engine loop, the bundle service and the
            // singletons it filled; LobbyModel is among them because a stage result writes to it.
            EngineLoop.Reset();
            BundleService.SetValue(null, null);
            ResetInstances(typeof(StaticInfoManager), typeof(LocaleManager), typeof(InGameModel), typeof(UI2.Lobby.LobbyModel));
        }

        [Fact]
        public void ArenaEventsShowOnTheBattleScreen()
        {
            // Four mana at room start shows as 4 on the gauge, and the icon of skill 10002 shows 2
            // as its mana text.
            StartMatch(4);
            var icon = SkillIcon(10002);
            Assert.Equal("4", Field<Text>(Field<ManaGauge>(_view, "_manaGauge"), "_value").text);
            Assert.Equal("2", Field<Text>(icon, "_manaText").text);

            // StartMatch puts me on the Black team, so a turn change to Black makes it my turn.
            Send(EventAttributeType.OnChangeTurn, new OnChangeTurnParam { Team = TeamType.Black });
            Assert.True(InGameModel.Instance.IsMyTurn);
            Assert.True(Field<Image>(Field<StateMessage>(_view, "_stateMessage"), "_myTurn").gameObject.activeSelf);

            // Both summoners start at 100 of 100, so these drops are 30 damage to me and 80 to the
            // enemy.
            Send(EventAttributeType.OnChangeSummonerHp, new OnChangeSummonerHpParam { Current = 70, Max = 100, Reason = ChangeHpReason.NormalHit });
            Send(EventAttributeType.OnChangeEnemySummonerHp, new OnChangeSummonerHpParam { Current = 20, Max = 100, Reason = ChangeHpReason.NormalHit });
            var myGauge = Field<SummonerGauge>(_view, "_mySummonerGauge");
            var enemyGauge = Field<SummonerGauge>(_view, "_enemySummonerGauge");
            Assert.Equal("70", Field<Text>(myGauge, "_currentValue").text);
            // The enemy gauge fills by current over max: 20 / 100 = 0.2.
            Assert.Equal(0.2f, Field<Image>(enemyGauge, "_progressBar").fillAmount, 3);
            Assert.Equal("-30", Field<Text>(Field<DamageFont>(_view, "_myDamageFont"), "_damage").text);
            Assert.Equal("-80", Field<Text>(Field<DamageFont>(_view, "_enemyDamageFont"), "_damage").text);
            // Two lit digit images fit the two-digit total 80; _damageNums holds the three images
            // Wire makes, so at most three digits can show.
            Assert.Equal(2, Field<List<Image>>(Field<TotalDMG>(_view, "_totalDMG"), "_damageNums").FindAll(n => n.gameObject.activeSelf).Count);

            // The total counts what my turn took from the enemy, shield included: 80 then 140.
            Send(EventAttributeType.OnChangeActorHp, new OnChangeActorHpParam { Serial = EnemyMonsterSerial, Current = 150, DeltaHp = -50, Max = 200, Shield = 20, DeltaShield = -10 });
            // The monster's header is the first child of its container, made when StartMatch sent
            // the monster's OnInitActor.
            var header = Field<GameObject>(_view, "_monsterHeaderContainer").transform.GetChild(0).GetComponent<MonsterHeader>();
            // Both bars are shares of max HP alone: 150 / 200 = 0.75 for HP and 20 / 200 = 0.1 for
            // the shield.
            Assert.Equal(0.75f, Field<Image>(header, "_progressBar").fillAmount, 3);
            Assert.Equal(0.1f, Field<Image>(header, "_shieldBar").fillAmount, 3);
            // The header's damage font shows HP and shield lost together: 50 + 10 = 60.
            Assert.Equal("-60", Field<Text>(header.GetComponentInChildren<DamageFont>(), "_damage").text);
            // 80 + 60 = 140 needs a third digit image.
            Assert.Equal(3, Field<List<Image>>(Field<TotalDMG>(_view, "_totalDMG"), "_damageNums").FindAll(n => n.gameObject.activeSelf).Count);

            // Skill 10002 gets one turn of cool time left; the icon shows the turns as text and
            // its cool-down fill reads 0.5.
            Send(EventAttributeType.OnSkillCoolTimeChange, new OnSkillCoolTimeChangeParam(10002, 1));
            Assert.Equal("1", Field<Text>(icon, "_turnText").text);
            Assert.Equal(0.5f, Field<Image>(icon, "_coolDownIcon").fillAmount, 3);

            // A won result with an Elo change of 12 opens the Result prefab under the root, marks
            // the win, shows the change with its sign and leaves isLose false on the lobby model.
            Send(EventAttributeType.OnStageResult, new OnStageResultParam { IsWin = true, EloDelta = 12, Gold = 100, Elixir = 3 });
            var result = _root.GetComponentInChildren<Result>();
            Assert.True(Field<GameObject>(result, "_win").activeSelf);
            Assert.Equal("+12", Field<Text>(result, "_eloDelta").text);
            Assert.False(UI2.Lobby.LobbyModel.Instance.isLose);
            // About two seconds of frames, enough for ResultMotion to bring the OK button to full
            // alpha.
            Run(2f);
            Assert.Equal(1f, Field<CanvasGroup>(result.GetComponent<ResultMotion>(), "_okButton").alpha);
        }

        [Fact]
        public void ToggledInstantSkillsRiseShowTheirCastingAndTheGaugePreviewsTheirCost()
        {
            // Six mana; the preview bar shows what would remain after the selected skills are
            // paid: 6 - 2 = 4 gives 0.4 for skill 10002, 4 - 3 = 1 gives 0.1 once 10001 joins, and
            // 6 - 3 = 3 gives 0.3 with 10001 alone.
            StartMatch(6);
            Send(EventAttributeType.OnChangeTurn, new OnChangeTurnParam { Team = TeamType.Black });
            var monsterSkill = SkillIcon(10002);
            var casting = Field<InstantSkillCasting>(_view, "_instantSkillCasting");
            var prev = Field<Image>(Field<ManaGauge>(_view, "_manaGauge"), "_prevProgressBar");

            // The last argument is the full list of selected skills after the toggle; the preview
            // matches that list at each step below.
            Send(EventAttributeType.OnToggleSkillResult, new OnToggleSkillResultParam(10002, ToggleSkillResult.Select, new List<int> { 10002 }));
            // A selected skill's icon rises to a local y of 15 and returns to 0 when deselected.
            Assert.Equal(15f, monsterSkill.transform.localPosition.y, 3);
            Assert.Equal(Localizing.Instance.GetValue("UI.InGame.ToggleSkillResult.Instant"), Field<Text>(casting, "_message").text);
            Assert.Equal(0.4f, prev.fillAmount, 3);

            // A skill aimed at my summoner says so.
            Send(EventAttributeType.OnToggleSkillResult, new OnToggleSkillResultParam(10001, ToggleSkillResult.Select, new List<int> { 10002, 10001 }));
            Assert.Equal(Localizing.Instance.GetValue("UI.InGame.ToggleSkillResult.InstantSkillType.Summoner"), Field<Text>(casting, "_message").text);
            Assert.Equal(0.1f, prev.fillAmount, 3);

            Send(EventAttributeType.OnToggleSkillResult, new OnToggleSkillResultParam(10002, ToggleSkillResult.Deselect, new List<int> { 10001 }));
            Assert.Equal(0f, monsterSkill.transform.localPosition.y, 3);
            // After the deselect the casting panel is hidden even though 10001 stays selected.
            Assert.False(casting.gameObject.activeSelf);
            Assert.Equal(0.3f, prev.fillAmount, 3);

            // A toggle refused for lack of mana leaves the icon down and the preview at 0.3, and
            // shows the state message's error instead.
            Send(EventAttributeType.OnToggleSkillResult, new OnToggleSkillResultParam(10002, ToggleSkillResult.Not_Enough_Mana, new List<int> { 10001 }));
            Assert.Equal(0f, monsterSkill.transform.localPosition.y, 3);
            Assert.Equal(0.3f, prev.fillAmount, 3);
            Assert.True(Field<GameObject>(Field<StateMessage>(_view, "_stateMessage"), "_errorMessage").activeSelf);
        }

        [Fact]
        public void RageModeStartsOnceWhenMyHpFallsBelowTheThreshold()
        {
            StartMatch(4);
            var rage = Field<Image>(Field<StateMessage>(_view, "_stateMessage"), "_rangeMode");

            // 40 of 100 does not start rage and 20 of 100 does, so the threshold lies between
            // these two values.
            Send(EventAttributeType.OnChangeSummonerHp, new OnChangeSummonerHpParam { Current = 40, Max = 100 });
            Assert.False(rage.gameObject.activeSelf);
            Send(EventAttributeType.OnChangeSummonerHp, new OnChangeSummonerHpParam { Current = 20, Max = 100 });
            Assert.True(InGameModel.Instance.IsRageMode);
            Assert.True(rage.gameObject.activeSelf);

            // About 1.5 s of frames hides the banner; the later drop to 15 keeps it hidden, as
            // rage starts only once.
            Run(1.5f);
            Assert.False(rage.gameObject.activeSelf);
            Send(EventAttributeType.OnChangeSummonerHp, new OnChangeSummonerHpParam { Current = 15, Max = 100 });
            Assert.False(rage.gameObject.activeSelf);
        }

        [Fact]
        public void NoRageModeOnceTheStageHasEnded()
        {
            StartMatch(4);

            // White, the enemy's team, wins; after that even 10 of 100 HP turns on neither the
            // model's rage flag nor the banner.
            Send(EventAttributeType.OnStageEnd, new OnStageEndParam { WonTeam = TeamType.White });
            Send(EventAttributeType.OnChangeSummonerHp, new OnChangeSummonerHpParam { Current = 10, Max = 100 });

            Assert.False(InGameModel.Instance.IsRageMode);
            Assert.False(Field<Image>(Field<StateMessage>(_view, "_stateMessage"), "_rangeMode").gameObject.activeSelf);
        }

        /// <summary>
        /// The popup's grades as its inspector holds them: a tenth to a half of the enemy's HP, and
        /// a half or more.
        /// </summary>
        [Fact]
        public void DamageTotalOfMyTurnShowsTheGradeOfItsShareOfTheEnemyHp()
        {
            StartMatch(4);
            // ShotGradeInfo sits beside TotalDMG, added by Part; its _shotGrades starts as the
            // empty list Wire gives it, so the grades are supplied here.
            var grade = Field<TotalDMG>(_view, "_totalDMG").GetComponent<ShotGradeInfo>();
            // Rate holds a share range; the top bound 1.1 keeps a share of exactly 1 inside Great.
            Field<List<ShotGrade>>(grade, "_shotGrades").AddRange(new[]
            {
                new ShotGrade { ImagePath = new GameObject("Good"), Rate = new Vector2(0.1f, 0.5f) },
                new ShotGrade { ImagePath = new GameObject("Great"), Rate = new Vector2(0.5f, 1.1f) },
            });
            // The chosen grade's object is copied under _container, so the copy's name ends in
            // (Clone).
            var shown = Field<GameObject>(grade, "_container").transform;
            Send(EventAttributeType.OnChangeTurn, new OnChangeTurnParam { Team = TeamType.Black });

            Send(EventAttributeType.OnChangeEnemySummonerHp, new OnChangeSummonerHpParam { Current = 70, Max = 100, Reason = ChangeHpReason.NormalHit });
            // The 30 taken from the enemy summoner falls in Good.
            Assert.Equal("Good(Clone)", shown.GetChild(0).name);

            Send(EventAttributeType.OnChangeActorHp, new OnChangeActorHpParam { Serial = EnemyMonsterSerial, Current = 50, DeltaHp = -150, Max = 200 });
            // One frame lets the Good copy leave, so the container holds the Great copy alone.
            EngineLoop.RunFrame();
            Assert.Equal("Great(Clone)", Assert.Single(shown.GetComponentsInChildren<Transform>(), t => t != shown).name);
        }

        [Fact]
        public void HpChangeOfAnActorWithNoHeaderAddsNothingToTheTotal()
        {
            StartMatch(4);
            Send(EventAttributeType.OnChangeTurn, new OnChangeTurnParam { Team = TeamType.Black });

            // Serial 99 was never sent in an OnInitActor, so it has no header.
            Send(EventAttributeType.OnChangeActorHp, new OnChangeActorHpParam { Serial = 99, Current = 10, DeltaHp = -20, Max = 30 });

            // No digit image is lit: nothing was added to the total.
            Assert.Empty(Field<List<Image>>(Field<TotalDMG>(_view, "_totalDMG"), "_damageNums").FindAll(n => n.gameObject.activeSelf));
        }

        private void StartMatch(int mp)
        {
            // Skip is set on the match result; both players get the same summoner id, Black for me
            // and White for the enemy.
            Send(EventAttributeType.OnArenaMatchResult, new OnArenaMatchResultParam
            {
                MyUserInfo = new OnArenaMatchResultParam.TeamInfo(TeamType.Black, "me", SummonerId, 1200, "KR"),
                EnemyUserInfo = new OnArenaMatchResultParam.TeamInfo(TeamType.White, "rival", SummonerId, 1100, "US"),
                Skip = true,
            });
            // The two skills that the tests toggle, 10002 first and 10001 second.
            var skills = new List<OnInitRoomParam.SkillInfo>
            {
                new OnInitRoomParam.SkillInfo { Id = 10002, Level = 1 },
                new OnInitRoomParam.SkillInfo { Id = 10001, Level = 1 },
            };
            // The mp argument is the mana the room starts with; the tests read it back from the
            // gauge.
            Send(EventAttributeType.OnInitRoom, new OnInitRoomParam(1, MyInfo.Instance, 10, skills) { SummonerCurrentMp = mp });
            foreach (var team in new[] { TeamType.Black, TeamType.White })
            {
                // Each summoner is an actor with max HP 100 and its own serial, followed by an HP
                // event at full, so both gauges start at 100 / 100.
                var serial = team == TeamType.Black ? MySummonerSerial : EnemySummonerSerial;
                Send(EventAttributeType.OnInitActor, new OnInitActorParam { Info = new Actor.BaseInfo(null, new MaxHp(100), null, serial, SummonerId, 1, false, team) });
                Send(team == TeamType.Black ? EventAttributeType.OnChangeSummonerHp : EventAttributeType.OnChangeEnemySummonerHp,
                    new OnChangeSummonerHpParam { Current = 100, Max = 100 });
            }
            // The one enemy monster, info id 101 with max HP 200; its header becomes the first
            // under the monster header container.
            Send(EventAttributeType.OnInitActor, new OnInitActorParam { Info = new Actor.BaseInfo(null, new MaxHp(200), null, EnemyMonsterSerial, 101, 1, false, TeamType.White) });
            // A few frames let the screen apply anything that waits for a frame.
            Run(0.1f);
        }

        private SkillIcon SkillIcon(int id)
        {
            return Field<SkillList>(_view, "_skillContainer").GetIcon(id);
        }

        private static void Send(EventAttributeType type, EventParamType param)
        {
            // The asserts placed right after each Send rely on the message being handled before
            // SendMessage returns.
            Events.EventSystem.Instance.SendMessage(type, param);
        }

        private static void Run(float seconds)
        {
            // Steps in sixtieths of a second; summing floats may add one extra frame, so Run(2f)
            // runs about 120 frames.
            for (float t = 0; t < seconds; t += 1f / 60f)
            {
                EngineLoop.RunFrame();
            }
        }

        private static void Register(string path, GameObject prefab)
        {
            // Registered first, then activated: the prefab was built inactive so its components
            // wake only once fully wired.
            Resources.Register(path, prefab);
            prefab.SetActive(true);
        }

        private static T Prefab<T>(string name) where T : Component
        {
            // Inactive until Register activates it, so the component's Awake waits for Wire.
            var go = new GameObject(name);
            go.SetActive(false);
            var component = go.AddComponent<T>();
            Wire(component);
            return component;
        }

        /// <summary>
        /// What the prefab's inspector holds: each unset UI field gets a child object of its name
        /// with the field's component, wired in turn. A few parts are found by name under their
        /// field, and a number sits in a frame that shows or hides it.
        /// </summary>
        private static void Wire(Component component)
        {
            // Walks from the component's own type up to, but not including, MonoBehaviour, taking
            // only the fields declared at each level so none is visited twice.
            for (var type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unity serializes public fields and private ones marked SerializeField unless
                    // NonSerialized; other fields, and those already holding a value, are left
                    // alone, so a value set before Wire stays.
                    if (field.IsNotSerialized || (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) || field.GetValue(component) != null)
                    {
                        continue;
                    }
                    // Each such field gets a Frame child of its own.
                    var parent = field.Name == "_turnText" || field.Name == "Order" ? Child(component.transform, "Frame") : component.transform;
                    object value = null;
                    if (field.FieldType == typeof(GameObject))
                    {
                        // A GameObject field gets a bare child of its name plus the parts Named
                        // lists for it.
                        var go = Child(parent, field.Name).gameObject;
                        foreach (var name in Named.TryGetValue(field.Name, out var names) ? names : new string[0])
                        {
                            Part(Child(go.transform, name).gameObject, name.EndsWith("Text") || name == "Title" ? typeof(Text) : typeof(Image));
                        }
                        value = go;
                    }
                    else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract && field.FieldType != typeof(Animator))
                    {
                        // A concrete component type other than Animator gets a child carrying that
                        // component, built by Part, which may wire it in turn.
                        value = Part(Child(parent, field.Name).gameObject, field.FieldType);
                    }
                    else if (field.FieldType == typeof(List<Image>))
                    {
                        // Three images named 0, 1 and 2; for TotalDMG these are the digit images,
                        // so a total can show up to three digits.
                        value = new List<Image> { Part<Image>(component, "0"), Part<Image>(component, "1"), Part<Image>(component, "2") };
                    }
                    else if (field.FieldType == typeof(List<Button>))
                    {
                        value = new List<Button> { Part<Button>(component, "0"), Part<Button>(component, "1"), Part<Button>(component, "2") };
                    }
                    else if (field.FieldType == typeof(List<Transform>))
                    {
                        value = new List<Transform> { Child(component.transform, "0") };
                    }
                    else if (field.FieldType == typeof(List<ShotGrade>))
                    {
                        // An empty list, which a test fills with its own grades.
                        value = new List<ShotGrade>();
                    }
                    // Fields of any other type stay null.
                    if (value != null)
                    {
                        field.SetValue(component, value);
                    }
                }
            }
        }

        private static Component Part(GameObject go, Type type)
        {
            // AddComponent<T> is called through reflection because the type is known only at run
            // time.
            var part = (Component)typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(type).Invoke(go, null);
            // TotalDMG also gets a DamageHitMotion and a wired ShotGradeInfo on its own object,
            // which the grade test reads with GetComponent.
            if (part is TotalDMG)
            {
                go.AddComponent<DamageHitMotion>();
                Wire(go.AddComponent<ShotGradeInfo>());
            }
            if (part is Image image)
            {
                // Every image is made Filled, the type whose fillAmount the bar and gauge checks
                // read.
                image.type = Image.Type.Filled;
            }
            if (part is MonsterHeader)
            {
                // A MonsterHeader gets a RectTransform and a wired DamageFont child, the font the
                // HP checks find with GetComponentInChildren.
                go.AddComponent<RectTransform>();
                Wire(Child(go.transform, "DamageFont").gameObject.AddComponent<DamageFont>());
            }
            if (part is Icon)
            {
                go.AddComponent<ButtonController>();
            }
            // Game behaviours are wired in turn; Selectable and Graphic types such as Button,
            // Image and Text keep their defaults.
            if (part is MonoBehaviour behaviour && !(part is Selectable) && !(part is Graphic))
            {
                Wire(behaviour);
            }
            return part;
        }

        private static T Part<T>(Component owner, string name) where T : Component
        {
            return (T)Part(Child(owner.transform, name).gameObject, typeof(T));
        }

        private static Transform Child(Transform parent, string name)
        {
            var go = new GameObject(name);
            // worldPositionStays false keeps the child's local position at zero, which the icon's
            // rise from 0 to 15 is measured against.
            go.transform.SetParent(parent, false);
            return go.transform;
        }

        /// <summary>
        /// Status controller for Actor.BaseInfo that answers one fixed max HP for any actor or
        /// minion: 100 for the summoners and 200 for the monster.
        /// </summary>
        private class MaxHp : Rule.IStatusController
        {
            private readonly float _maxHp;

            public MaxHp(float maxHp)
            {
                _maxHp = maxHp;
            }

            public float GetMaxHp(Actor actor)
            {
                return _maxHp;
            }

            public float GetMaxHp(Minion minion)
            {
                return _maxHp;
            }
        }
    }
}
