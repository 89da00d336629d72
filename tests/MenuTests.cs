/*
 * Checks the menu scene through the same commands: the start-up defaults and music, the Play
 * transition, the settings popup's toggles, language, links and tutorial, and the exit popup
 * driven by Escape. Saved settings are read back through Saved, sounds and links through printed
 * lines, and quitting through Application.quitting. One test launches the game as two separate
 * dotnet processes that share a temporary HOME, to see settings survive a restart; another checks
 * the Log helpers' prefixes.
 */
using System;
using System.Diagnostics;
using System.IO;
using Example;
using Torvotor.RedHands.Audio;
using Torvotor.RedHands.Utils;
using Torvotor.Utils.Localization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests : GameTest
    {
        [Fact]
        public void StartShowsTheMenuSavesTheDefaultsHalvesTexturesAndLoopsTheMusic()
        {
            // Set to 0 first, so the 1 read later can only come from the menu's start-up.
            QualitySettings.masterTextureLimit = 0;
            Program.Load(Constants.MENU_SCENE_NAME);
            Run("wait 0.1");

            Assert.True(Shown(Menu + "Play"));
            SettingsHelper saved = Saved();
            // On a first start with no prefs, the defaults are saved: English, with sounds,
            // effects and ads all on.
            Assert.Equal((Languages.English, true, true, true), (saved.Language, saved.Sounds, saved.SoundEffects, saved.AdsAllowed));
            Assert.Equal(1, QualitySettings.masterTextureLimit);
            Assert.True(Music.isPlaying && Music.loop);
            Assert.Equal("Background", Music.clip.name);
        }

        [Fact]
        public void PlayTapsTheHandThenShowsLoadingAndLoadsTheGame()
        {
            Program.Load(Constants.MENU_SCENE_NAME);
            Run("click " + Menu + "Play");
            // A Play click first starts the hand's Animation rather than loading at once.
            Assert.True(Get<Animation>(Menu + "Hand").isPlaying);

            // At 0.45 s the Loading panel is not yet shown; 0.1 s later the game scene has
            // replaced the menu, since LoadScene takes effect at the end of a frame.
            Run("wait 0.45");
            Assert.False(Shown(Menu + "Loading"));
            Run("wait 0.1");
            Assert.True(Shown("Game/Canvas/ChooseHandI"));
        }

        [Fact]
        public void SettingsPopupTogglesSoundsAndEffectsSavesThemAndClosesWithExit()
        {
            Program.Load(Constants.MENU_SCENE_NAME);
            Run("click " + Menu + "Settings");
            Assert.True(Shown("Menu/SettingsPopup"));
            // While settings are open, Play is not interactable.
            Assert.False(Get<Button>(Menu + "Play").interactable);

            Run("click " + Settings + "Sounds", "click " + Settings + "SoundsEffects");
            Assert.False(Music.isPlaying);
            Assert.Equal(("sound_off", "sound_off"), (SpriteOf(Settings + "Sounds"), SpriteOf(Settings + "SoundsEffects")));
            Assert.Equal((false, false), (Saved().Sounds, Saved().SoundEffects));
            // Clearing output first means the empty check covers only PlayRandomImpact, which
            // prints nothing while effects are off.
            output.GetStringBuilder().Clear();
            RedHandsAudioManager.Instance.PlayRandomImpact();
            Assert.Equal("", output.ToString());

            // Sounds alone turns the music back on; effects stay off.
            Run("click " + Settings + "Sounds");
            Assert.True(Music.isPlaying);
            Assert.Equal("sound_on", SpriteOf(Settings + "Sounds"));
            Assert.True(Saved().Sounds);

            Run("click " + Settings + "Exit");
            Assert.False(Shown("Menu/SettingsPopup"));
            Assert.True(Get<Button>(Menu + "Play").interactable);
        }

        [Fact]
        public void LanguageSwitchesSavesAndReloadsTheMenuWithSettingsOpen()
        {
            Program.Load(Constants.MENU_SCENE_NAME);
            // Each Language click switches between English and Polish, saves the choice, and
            // leaves the settings popup shown.
            Run("click " + Menu + "Settings", "click " + Settings + "Language");
            Assert.Equal(Languages.Polish, Saved().Language);
            Assert.Equal(SystemLanguage.Polish, LocalizationManager.Instance.Language);
            Assert.True(Shown("Menu/SettingsPopup"));

            Run("click " + Settings + "Language");
            Assert.Equal(Languages.English, Saved().Language);
            Assert.Equal(SystemLanguage.English, LocalizationManager.Instance.Language);
        }

        [Fact]
        public void AboutMoreAppsAndRateOpenTheirAddresses()
        {
            Program.Load(Constants.MENU_SCENE_NAME);
            Run("click " + Menu + "Settings", "click " + Settings + "About", "click " + Settings + "MoreApps", "click " + Settings + "Rate");
            // One Contains over the three lines also checks their order; the \n separators assume
            // Console.WriteLine ends lines with \n, as on Linux and macOS.
            Assert.Contains("open URL: " + Constants.TORVOTOR_URL + "\nopen URL: " + Constants.MORE_APP_URL + "\nopen URL: " + Constants.APP_URL, output.ToString());
        }

        [Fact]
        public void HowToPlayLoadsTheTutorialScene()
        {
            Program.Load(Constants.MENU_SCENE_NAME);
            Run("click " + Menu + "HowToPlay");
            // The menu root is gone and a Camera exists, which shows that the tutorial scene
            // replaced the menu.
            Assert.Null(Program.Find("Menu"));
            Assert.NotNull(Camera.main);
        }

        [Fact]
        public void EscapeClosesSettingsElseTogglesTheExitPopupWhoseButtonsCloseOrQuit()
        {
            Program.Load(Constants.MENU_SCENE_NAME);
            // With settings open, Escape only closes them; the exit popup needs a further press.
            Run("click " + Menu + "Settings", "key Escape");
            Assert.False(Shown("Menu/SettingsPopup"));
            Assert.False(Shown("Menu/ExitPopup"));

            Run("key Escape");
            Assert.True(Shown("Menu/ExitPopup"));
            Assert.False(Get<Button>(Menu + "Play").interactable);
            Run("key Escape");
            Assert.False(Shown("Menu/ExitPopup"));
            Assert.True(Get<Button>(Menu + "Play").interactable);

            foreach (string close in new[] { "No", "Exit" })
            {
                // No and Exit each close the popup and make Play usable again.
                Run("key Escape", "click Menu/ExitPopup/Panel/" + close);
                Assert.False(Shown("Menu/ExitPopup"));
                Assert.True(Get<Button>(Menu + "Play").interactable);
            }

            bool quit = false;
            Action onQuit = () => quit = true;
            // Quit raises quitting synchronously, so the flag is set by the time the clicks
            // return; unsubscribing before the assert keeps the static event from holding this
            // handler into later tests.
            Application.quitting += onQuit;
            Run("key Escape", "click Menu/ExitPopup/Panel/Yes");
            Application.quitting -= onQuit;
            Assert.True(quit);
        }

        [Fact]
        public void SettingsOutliveARun()
        {
            // Both child processes use this fresh folder as HOME, so the second run reads only the
            // prefs the first one saved.
            string home = Path.Combine(Path.GetTempPath(), "hand-slap-run-" + Guid.NewGuid());
            RunGame(home, "click " + Menu + "Settings\nclick " + Settings + "Sounds\nclick " + Settings + "SoundsEffects\nquit\n");

            // Each run is a new process with an empty prefs cache, so what it shows comes from the
            // file; no "sound: Background" line means the music stayed off.
            string next = RunGame(home, "click " + Menu + "Settings\nshow\n");
            Assert.DoesNotContain("sound: Background", next);
            Assert.Contains("SoundsEffects [sound_off]", next);
            Assert.Contains("Sounds [sound_off]", next);
            Directory.Delete(home, true);
        }

        [Fact]
        public void LogPrintsDebugAndWarningsInADebugBuildAndErrors()
        {
            // isDebugBuild is true here, so LogD prints too; the prefixes come from Debug, and
            // each WriteLine adds \n.
            Log.LogD("debug line");
            Log.LogW("warning line");
            Log.LogE("error line");
            Assert.Equal("debug line\nWarning: warning line\nError: error line\n", output.ToString());
        }

        private static string RunGame(string home, string commands)
        {
            // Runs the game from the test output folder under dotnet, with its input and output
            // piped.
            ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            start.Environment["HOME"] = home;
            using (Process game = Process.Start(start))
            {
                // Closing input marks the end of the commands for the game, and reading all output
                // before WaitForExit keeps a full pipe from stalling the child.
                game.StandardInput.Write(commands);
                game.StandardInput.Close();
                string printed = game.StandardOutput.ReadToEnd();
                game.WaitForExit();
                return printed;
            }
        }
    }
}
