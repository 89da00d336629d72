/*
 * Reads commands from standard input and drives the game through EngineHost, one command per line.
 * Main loads the menu scene and passes each line to Execute until input ends, the application
 * quits or the line is "quit". Execute acts on UI objects that Find locates by path, then runs one
 * frame so the action takes effect; show and wait handle frames themselves. Show prints the active
 * object tree. The quit flag is set by Application.quitting and ends both the main loop and a
 * running wait.
 */
using System;
using System.Globalization;
using Torvotor.RedHands.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Starts the menu and runs the game from commands read from standard input: show, click PATH,
    /// type PATH TEXT, key NAME, wait SECONDS, quit.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Set by the Application.quitting handler and read by the main loop and by the wait loop
        /// in Execute.
        /// </summary>
        private static bool quit;

        public static void Main()
        {
            Application.quitting += () => quit = true;
            Load(Constants.MENU_SCENE_NAME);
            string line;
            // Stops when ReadLine returns null at the end of input, when quit is set, or on a
            // trimmed "quit" line; a blank line goes to Execute and prints the command list.
            while (!quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
                Execute(line);
        }

        /// <summary>
        /// Registers the scenes and assets and loads the scene at the end of one frame.
        /// </summary>
        public static void Load(string scene)
        {
            Scenes.Register();
            SceneManager.LoadScene(scene);
            EngineHost.RunFrame();
        }

        public static void Execute(string line)
        {
            // At most three words, so "type Game/Canvas/Field hello world" keeps "hello world"
            // whole as the text.
            string[] words = line.Trim().Split(' ', 3);
            switch (words[0])
            {
                case "show":
                    // Prints without running a frame, so looking at the scene does not advance it.
                    foreach (GameObject root in EngineHost.Roots)
                        Show(root.transform, "");
                    return;
                case "click":
                    // Calls the first component that handles pointer clicks, such as a Button; a
                    // missing object or handler does nothing here, and Find has already printed
                    // the message.
                    Find(words[1])?.GetComponent<IPointerClickHandler>()?.OnPointerClick(new PointerEventData());
                    break;
                case "type":
                    InputField field = Find(words[1])?.GetComponent<InputField>();
                    // With no TEXT word the field is cleared.
                    if (field != null)
                        field.text = words.Length > 2 ? words[2] : "";
                    break;
                case "key":
                    // Enum.TryParse matches KeyCode member names exactly, such as Space or Escape.
                    if (!Enum.TryParse(words[1], out KeyCode key))
                        Console.WriteLine("no key " + words[1]);
                    EngineHost.PressKey(key);
                    break;
                case "wait":
                    // The target time is parsed with the invariant culture, so "0.5" works in any
                    // locale; the 0.0001 margin absorbs float rounding, so "wait 1" at Time.time 2
                    // runs frames until Time.time reaches 2.9999. Zero or negative seconds run no
                    // frames.
                    for (float time = Time.time + float.Parse(words[1], CultureInfo.InvariantCulture); Time.time < time - 0.0001f && !quit;)
                        EngineHost.RunFrame();
                    return;
                default:
                    Console.WriteLine("commands: show, click PATH, type PATH TEXT, key NAME, wait SECONDS, quit");
                    return;
            }
            // Only click, type and key reach this line; one frame lets their effects show up.
            EngineHost.RunFrame();
        }

        /// <summary>
        /// The object at a path of names from the scene's root object down, inactive ones too.
        /// </summary>
        public static GameObject Find(string path)
        {
            // Splits into at most two parts: "Menu/Canvas/Play" gives root name "Menu" and the
            // rest "Canvas/Play" for Transform.Find, which also reaches inactive children.
            string[] names = path.Split('/', 2);
            foreach (GameObject root in EngineHost.Roots)
            {
                // A path without a slash names a root object itself; roots are tried in order, so
                // the first root with a matching name and child wins.
                Transform found = root.name != names[0] ? null : names.Length == 1 ? root.transform : root.transform.Find(names[1]);
                if (found != null)
                    return found.gameObject;
            }
            // Returning null lets the null-conditional calls in Execute skip the action.
            Console.WriteLine("no object " + path);
            return null;
        }

        /// <summary>
        /// Prints one line per active object and recurses into its children with two more spaces of
        /// indent; an object with activeSelf false is skipped along with all its children.
        /// </summary>
        private static void Show(Transform transform, string indent)
        {
            GameObject go = transform.gameObject;
            if (!go.activeSelf)
                return;
            string line = indent + go.name;
            if (go.GetComponent<Text>() != null)
                line += " \"" + go.GetComponent<Text>().text + "\"";
            if (go.GetComponent<Image>()?.sprite != null)
                line += " [" + go.GetComponent<Image>().sprite.name + "]";
            if (go.GetComponent<InputField>() != null)
                line += " <" + go.GetComponent<InputField>().text + ">";
            if (go.GetComponent<Selectable>() != null && !go.GetComponent<Selectable>().interactable)
                line += " (disabled)";
            if (go.GetComponent<Animation>()?.isPlaying == true)
                line += " playing " + go.GetComponent<Animation>().playingClip;
            foreach (AudioSource source in go.GetComponents<AudioSource>())
            {
                if (source.isPlaying)
                    line += " playing " + source.clip.name;
            }
            Console.WriteLine(line);
            for (int i = 0; i < transform.childCount; i++)
                Show(transform.GetChild(i), indent + "  ");
        }
    }
}
