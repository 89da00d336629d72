/*
 * Base class for the tests. Its constructor points Console at output, so everything the game and
 * the engine classes print can be asserted on, and Dispose then fails any test whose output names
 * an exception. The helpers wrap Program's command runner and scene lookup and read sprites, texts
 * and shown states by path. StartMatch runs the clicks that lead from scene load into a match.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Example;
using Torvotor.Audio;
using Torvotor.RedHands.Audio;
using Torvotor.RedHands.Menu;
using Torvotor.RedHands.Utils;
using Torvotor.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts from a fresh world: objects destroyed, game time 0, no saved prefs, and the menu's
    /// static flag as at app start. Saved prefs go to a folder of the tests' own, not the user's.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected const string Menu = "Menu/Canvas/", Settings = "Menu/SettingsPopup/Panel/";
        protected const string Game = "Game/Canvas/", Match = "Game/Canvas/GameController/";

        protected readonly StringWriter output = new StringWriter();

        [ModuleInitializer]
        internal static void UseTestHome()
        {
            // Runs once when the test module loads, before any test can touch PlayerPrefs, whose
            // file path comes from the user profile folder, which .NET takes from HOME on Unix.
            Environment.SetEnvironmentVariable("HOME", Path.Combine(Path.GetTempPath(), "hand-slap-tests"));
        }

        protected GameTest()
        {
            Console.SetOut(output);
            EngineHost.Reset();
            PlayerPrefs.DeleteAll();
            // GetField gives null if this private static field is renamed, and SetValue would then
            // throw NullReferenceException in every test.
            typeof(MenuGUIController).GetField("settingsActive", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }

        public void Dispose()
        {
            // A test fails here if any printed text contains the word Exception, which includes
            // every Debug.LogException line.
            Assert.DoesNotContain("Exception", output.ToString());
        }

        protected static void Run(params string[] commands)
        {
            foreach (string command in commands)
                Program.Execute(command);
        }

        /// <summary>
        /// Trimming the slash lets a path prefix alone, such as Match, name its own object.
        /// </summary>
        protected static GameObject Find(string path) { return Program.Find(path.TrimEnd('/')); }

        protected static T Get<T>(string path) { return Find(path).GetComponent<T>(); }

        protected static string SpriteOf(string path) { return Get<Image>(path).sprite.name; }

        protected static string TextOf(string path) { return Get<Text>(path).text; }

        protected static bool Shown(string path) { return Find(path).activeInHierarchy; }

        /// <summary>
        /// Indexing uses the enum's numeric value, so the order of AudioSource components on the
        /// manager must match AudioSourceNames.
        /// </summary>
        protected static AudioSource Music { get { return RedHandsAudioManager.Instance.gameObject.GetComponents<AudioSource>()[(int)AudioSourceNames.Music]; } }

        protected static SettingsHelper Saved()
        {
            return SerializationExtensions.LoadFromPlayerPrefs<SettingsHelper>(Constants.SETTINGS_SERIALIZE_KEY);
        }

        /// <summary>
        /// Both players take the first hand and background; player I attacks first.
        /// </summary>
        protected static void StartMatch()
        {
            Program.Load(Constants.GAME_SCENE_NAME);
            Run("wait 1", "click " + Game + "ChooseHandI/Button", "click " + Game + "ChooseHandOpponent/Button",
                "click " + Game + "ChooseBackgroundI/ReadyButton", "click " + Game + "ChooseBackgroundOpponent/ReadyButton");
        }
    }
}
