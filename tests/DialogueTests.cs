using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Conversations on the dialogue popup: the first dialogue of a new Story game,
    /// an entity's dialogue from its action menu and a night dialogue,
    /// each played to its end by choosing responses, with its skill check and its effect.</summary>
    public class DialogueTests
    {
        private const string RuneDialogue = "VALIDATED/RoomEntities/Runes/Entity_Rune01/0";
        private const string FirstNightDialogue = "VALIDATED/Night/FirstNight";

        private static DialoguePopup Popup
        {
            get { return Logic.Get().PopupsRef.DialoguePopup; }
        }

        /// <summary>The text of the popup's line as the screen shows it.</summary>
        private static string Line
        {
            get { return Popup.transform.Find("Text/TextLbl").GetComponent<UILabel>().text; }
        }

        private static bool ChoicesOffered
        {
            get { return Popup._Visible && Popup.transform.Find("Responses/Grid").gameObject.activeSelf; }
        }

        /// <summary>
        /// Reads the dialogue on, a click at a time, until it offers responses or closes; returns
        /// the lines it showed.
        /// </summary>
        private static List<string> ReadOn()
        {
            List<string> lines = new List<string>();
            for (int i = 0; i < 40 && Popup._Visible && !ChoicesOffered; i++)
            {
                // While the popup fades in, there is nothing to click yet.
                PlayerHost.Execute(PlayerHost.IsShown(Popup.transform.Find("ClickArea").gameObject) ? "click ClickArea" : "wait 0.5");
                if (!string.IsNullOrEmpty(Line) && !lines.Contains(Line))
                    lines.Add(Line);
            }
            return lines;
        }

        /// <summary>
        /// Plays the dialogue shown to its end, clicking at each response menu the choice of the next
        /// index given; returns the lines it showed.
        /// </summary>
        private static List<string> PlayThrough(params int[] choices)
        {
            List<string> lines = new List<string>();
            int next = 0;
            for (int menus = 0; menus < 10 && Popup._Visible; menus++)
            {
                lines.AddRange(ReadOn());
                if (!ChoicesOffered)
                    break;
                Assert.True(next < choices.Length, "an unexpected response menu");
                // The menu takes its clicks once it has come on screen.
                PlayerHost.Execute("wait 1");
                PlayerHost.Execute("click Choice" + choices[next++]);
                PlayerHost.Execute("wait 1");
            }
            Assert.False(Popup._Visible, "the dialogue did not end");
            return lines;
        }

        /// <summary>
        /// Waits for a new Story game to be ready, then plays its first dialogue through by its
        /// choice without a skill check.
        /// </summary>
        internal static void PlayTheFirstDialogue()
        {
            WaitFor(() => Logic.Get()._IsStarted, 10);
            Assert.True(Popup._Visible);
            PlayThrough(1);
            PlayerHost.Execute("wait 1");
        }

        private static void WaitFor(Func<bool> condition, float seconds)
        {
            for (float t = 0; t < seconds && !condition(); t += 0.5f)
                PlayerHost.Execute("wait 0.5");
            Assert.True(condition());
        }

        // Raises the character's skill so that a check against it at difficulty 10 cannot fail.
        private static void MakeSure(CharacterEntity character, string skillId)
        {
            character.AddToSkillValue(skillId, 90 - character.GetSkillBaseValue(skillId), true);
            Assert.Equal(100f, new DataSkillCheck(skillId, 10).GetSuccessOdds(character));
        }

        // Clicks the object by its path in the scene.
        private static void Click(Component control)
        {
            string path = PlayerHost.PathOf(control.gameObject);
            PlayerHost.Execute("click " + path.Substring(path.IndexOf('/') + 1));
        }

        // Goes to the room where the level put the rune stone, and clicks it.
        private static void ClickTheRuneStone()
        {
            Room room = LevelData.Get()._Rooms.Cast<Room>().First(r => r != null && r._EntitiesAsString.Contains("Entity_Rune01"));
            LevelData.Get().GoToRoom(ref room);
            PlayerHost.Execute("wait 2");
            PlayerHost.Execute("click Entity_Rune01/Colliders");
        }

        [Fact]
        public void TheFirstDialogueOfANewStoryGameIsPlayedToItsEnd()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame(tutorial: true, intro: true);

                // Logic._StartDialogue names the intro conversation; its line is Eirik's.
                Assert.True(Popup._Visible);
                List<string> lines = ReadOn();
                Assert.Contains("We made it ashore. We need a camp before night.", lines);
                string screen = PlayerHost.Show();
                Assert.Contains("DialoguePopup/SpeakerName/NameLbl: Entity_Name_Eirik", screen);
                CharacterEntity eirik = CharactersManager.Get().GetCharacter("Eirik");
                string odds = new DataSkillCheck("Scavenging", 10).GetSuccessOdds(eirik) + "%";
                Assert.Contains("Choice0/Label: [Skill_Name_Scavenging " + odds + "] Search the beach.", screen);
                Assert.Contains("Choice1/Label: Set up camp first.", screen);

                // The choice with a skill check: it passes, and its line gives the wood.
                MakeSure(eirik, "Scavenging");
                int wood = Inventory.Get().GetItemQuantity("Wood");
                PlayerHost.Execute("click Choice0");
                PlayerHost.Execute("wait 1");
                Assert.True(run.Logged("SkillCheck: target 100 => Success"));
                screen = PlayerHost.Show();
                Assert.Contains("SkillCheck/SkillLbl: Skillcheck (Skill_Name_Scavenging)", screen);
                Assert.Contains("SkillCheck/ChancesLbl: 100%", screen);
                lines = PlayThrough();
                Assert.Contains("Some wood washed ashore.", lines);
                Assert.DoesNotContain("Nothing useful here.", lines);
                Assert.Equal(wood + 2, Inventory.Get().GetItemQuantity("Wood"));
                Assert.Equal(1, eirik._SavedData.Statistics.SkillCheckSucceededCount);

                // Once it has closed, the game saves its first day and the tutorial starts.
                PlayerHost.Execute("wait 2");
                Assert.Contains(1, Popup._PlayedDialogues);
                Assert.True(File.Exists(run.SavePath("Profile1/DeadInSave.dis")));
                Assert.True(GameFlags.Get().GetFlag("MISC_Tutorial_Introduction").value);
            }
        }

        [Fact]
        public void AnEntitysDialogueIsPlayedByTheActorChosenInItsActionMenu()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame();
                CharacterEntity kari = CharactersManager.Get().GetCharacter("Kari");
                MakeSure(kari, "Intelligence");
                float intelligence = kari.GetSkillBaseValue("Intelligence");

                ClickTheRuneStone();
                PlayerHost.Execute("click CA_StartDialogue_0");
                ActionActorsChoicePopup actorChoice = Logic.Get().PopupsRef.ActionActorsChoicePopup;
                Click(actorChoice.GetComponentsInChildren<UIButton>().First(b => b.name == "Kari"));
                PlayerHost.Execute("click ActionActorsChoicePopup/ValidateBtn");

                // The chosen character speaks the entity's line and takes its skill check.
                List<string> lines = ReadOn();
                Assert.Contains("An old stone carved with runes.", lines);
                Assert.Contains("DialoguePopup/SpeakerName/NameLbl: Entity_Name_Kari", PlayerHost.Show());
                Assert.Same(kari, Popup._CurrentActor);
                lines = PlayThrough(0);
                Assert.True(run.Logged("SkillCheck: target 100 => Success"));
                Assert.Contains("A few words can still be read.", lines);
                Assert.Equal(intelligence + 1, kari.GetSkillBaseValue("Intelligence"));
                Assert.Equal(1, kari._SavedData.Statistics.SkillCheckCount);
            }
        }

        [Fact]
        public void TheFirstNightPlaysItsDialogue()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame();
                CharacterEntity eirik = CharactersManager.Get().GetCharacter("Eirik");
                MakeSure(eirik, "Constitution");
                FireIntensityManager.Get().Value = 20;

                // The day goes by to the evening; the end-day button starts the night.
                for (int i = 0; i < 2; i++)
                {
                    PlayerHost.Execute("click AdvanceTimeBtn");
                    WaitFor(() => !DayManager.Get()._AdvancingTime, 60);
                }
                Assert.True(DayManager.Get()._IsEvening);
                PlayerHost.Execute("click EndDayBtn");
                WaitFor(() => Popup._Visible, 10);

                List<string> lines = ReadOn();
                Assert.Contains("The first night. Who keeps watch?", lines);
                PlayerHost.Execute("click Choice0");
                Assert.True(run.Logged("SkillCheck: target 100 => Success"));
                WaitFor(() => Line == "You keep the fire going.", 10);
                float fire = FireIntensityManager.Get().Value;
                PlayerHost.Execute("click ClickArea");
                Assert.Equal(fire + 1, FireIntensityManager.Get().Value);
                PlayThrough();

                // Night dialogue 11 plays once a game: it is now among the played ones.
                Assert.Contains(11, DataNightDialogues.GetAlreadyPlayedDialoguesIds());
                Assert.Contains(11, Popup._PlayedDialogues);
            }
        }

        [Theory]
        [InlineData("rngValueModeToggle")]
        [InlineData("rngBoolModeToggle")]
        public void ANewGameInEitherRngModePlaysTheFirstNightsSkillCheck(string modeToggle)
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame(rngModeToggle: modeToggle);
                Assert.Equal(4, CharactersManager.Get()._Characters.Count);
                for (int i = 0; i < 2; i++)
                {
                    PlayerHost.Execute("click AdvanceTimeBtn");
                    WaitFor(() => !DayManager.Get()._AdvancingTime, 60);
                }
                PlayerHost.Execute("click EndDayBtn");
                WaitFor(() => Popup._Visible, 10);

                Assert.Contains("The first night. Who keeps watch?", ReadOn());
                PlayerHost.Execute("wait 1");
                PlayerHost.Execute("click Choice0");
                Assert.True(run.Logged("Initializing the ShuffleBoolRandom"));
                Assert.True(run.Logged("SkillCheck: target"));
            }
        }

        [Fact]
        public void WhatAConversationsLuaScriptSetsItsConditionsRead()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame();
                CharacterEntity kari = CharactersManager.Get().GetCharacter("Kari");

                // Leaving the stone sets nothing: it is the same stone again.
                Popup.StartDialogue(RuneDialogue, kari);
                Assert.Contains("An old stone carved with runes.", PlayThrough(1));
                Popup.StartDialogue(RuneDialogue, kari);
                Assert.Contains("An old stone carved with runes.", PlayThrough(0));

                // Reading it set Variable["Rune01Read"]: the next time takes the other line.
                Popup.StartDialogue(RuneDialogue, kari);
                List<string> lines = PlayThrough();
                Assert.Contains("The runes say nothing more.", lines);
                Assert.DoesNotContain("An old stone carved with runes.", lines);
            }
        }

        [Fact]
        public void ALinesSequenceCheckPicksTheLineThatFollows()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame();

                // "Then rest well." plays SkillCheck(persuasion): its result, in Variable["TestBool"],
                // is what the conditions of the next lines read. The seeded draw passes the check.
                Popup.StartDialogue(FirstNightDialogue);
                List<string> lines = PlayThrough(1);

                Assert.Contains("Then rest well.", lines);
                Assert.True(run.Logged("Checking skill: persuasion, need at least 50%, success=True"));
                Assert.Contains("Nobody argues.", lines);
                Assert.DoesNotContain("Not everyone agrees.", lines);
                Assert.True(run.Logged("SkillCheckDisplay finished"));
            }
        }

        [Fact]
        public void ASkillCheckWithoutAnActorFails()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame();

                CActionEffect.StartDialogue(RuneDialogue, null);
                List<string> lines = PlayThrough(0);

                Assert.True(run.Logged("Trying to display a skillcheck, but there is no actor to get skills from!"));
                Assert.False(run.Logged("SkillCheck: target"));
                Assert.Contains("The carvings make no sense.", lines);
                Assert.DoesNotContain("A few words can still be read.", lines);
            }
        }

        [Fact]
        public void ADialogueAskedForWhileOneIsShownFollowsIt()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame(tutorial: true, intro: true);
                Assert.True(Popup._Visible);

                Popup.StartDialogue(FirstNightDialogue);
                Assert.DoesNotContain(11, Popup._PlayedDialogues);
                List<string> lines = PlayThrough(1, 1);

                // The intro ends, then the night's conversation plays.
                int intro = lines.IndexOf("Then let us start.");
                int night = lines.IndexOf("The first night. Who keeps watch?");
                Assert.True(intro >= 0 && night > intro, string.Join(" | ", lines));
                Assert.Contains(11, Popup._PlayedDialogues);
            }
        }

        [Fact]
        public void AnUnknownConversationOpensNothing()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame();

                Popup.StartDialogue("VALIDATED/NoSuchConversation");
                PlayerHost.Execute("wait 1");

                Assert.True(run.Logged("Couldn't find a conversation with title 'VALIDATED/NoSuchConversation'! Aborting..."));
                Assert.False(Popup._Visible);
                Assert.Empty(Popup._PlayedDialogues);
            }
        }
    }
}
