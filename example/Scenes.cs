/*
 * Builds the scene hierarchies and assets in code and registers them with EngineHost by name.
 * Register maps each scene name to a builder and registers the audio manager object and generated
 * clips under "Audio/..." paths. BuildMenu and BuildGame lay out GameObjects whose names and
 * nesting match the paths and child lookups that the game scripts use, such as
 * "Canvas/PauseButton" and "Done". Add creates a named child carrying one component. The other
 * helpers build the recurring pieces on top of Add: buttons, labels, popups, setting toggles,
 * animations, screen halves, hands and tattoos. Sprites carry only a name, and clips are created
 * at the requested length.
 */
using System;
using Torvotor.RedHands.Audio;
using Torvotor.RedHands.Game;
using Torvotor.RedHands.Menu;
using Torvotor.RedHands.Model;
using Torvotor.RedHands.Popup;
using Torvotor.RedHands.UI;
using Torvotor.RedHands.Utils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds in code what the engine's editor would hold: the scenes, the prefabs and blank art,
    /// and registers them with the engine stand-in.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// A skin's position here decides where its pair sits in a hand's sprite array: skin k goes
        /// at indices 2k and 2k+1, so red goes at 4 and 5.
        /// </summary>
        private static readonly string[] Skins = { "white", "dark", "red", "yellow" };

        public static void Register()
        {
            EngineHost.RegisterScene(Constants.MENU_SCENE_NAME, BuildMenu);
            EngineHost.RegisterScene(Constants.GAME_SCENE_NAME, BuildGame);
            // The tutorial scene holds only a camera.
            EngineHost.RegisterScene(Constants.TUTORIAL_SCENE_NAME, () => Add<Camera>("Main Camera", null));

            GameObject audioManager = new GameObject("RedHandsAudioManager");
            EngineHost.RegisterAsset("Audio/AudioManager/RedHandsAudioManager", audioManager);
            audioManager.AddComponent<RedHandsAudioManager>();
            // Lengths in seconds: background 10, each scream 1, each impact 0.3.
            Clip("Background/Background", 10);
            for (int i = 1; i <= 3; i++)
            {
                // Folder and file names line up with AudioSoundsGroupNames and SoundNames, for
                // example Screams/Scream2.
                Clip("Screams/Scream" + i, 1);
                Clip("Impacts/Impact" + i, 0.3f);
            }
        }

        private static void Clip(string path, float seconds)
        {
            // The clip is named by the part after the first slash, so "Screams/Scream2" gives
            // "Scream2". Samples are seconds × 8000 at 8000 Hz mono, so 0.3 s gives 2400 samples;
            // the int cast truncates.
            EngineHost.RegisterAsset("Audio/" + path, AudioClip.Create(path.Substring(path.IndexOf('/') + 1), (int)(seconds * 8000), 1, 8000, false));
        }

        /// <summary>
        /// Menu buttons call the MenuGUIController handlers directly; each popup's buttons sit
        /// under its Panel child.
        /// </summary>
        private static void BuildMenu()
        {
            Add<Camera>("Main Camera", null);
            Add<GameManager>("GameManager", null);
            MenuGUIController menu = Add<MenuGUIController>("Menu", null);
            Transform canvas = Canvas(menu.transform);
            AddButton("Play", canvas, menu.OnPlayClick);
            AddButton("Settings", canvas, menu.OnSettingsClick);
            AddButton("HowToPlay", canvas, menu.OnHowToPlayClick);
            Animate(Add<HandController>("Hand", canvas).gameObject, 0.5f, "HandTapAnimation");
            // The Loading label starts hidden.
            Label("Loading", canvas, "Loading").gameObject.SetActive(false);

            Transform settings = Popup<SettingsGUI>("SettingsPopup", menu.transform);
            AddButton("Exit", settings);
            Label("Language", settings, "English / Polish").gameObject.AddComponent<LanguageButton>();
            Setting("SoundsEffects", settings);
            Setting("Sounds", settings);
            AddButton("About", settings);
            AddButton("MoreApps", settings);
            AddButton("Rate", settings);

            Transform exit = Popup<ExitGUI>("ExitPopup", menu.transform);
            AddButton("Yes", exit);
            AddButton("No", exit);
            AddButton("Exit", exit);
        }

        private static void BuildGame()
        {
            Add<Camera>("Main Camera", null);
            HandsModel hands = Add<HandsModel>("Models", null);
            for (int i = 1; i <= 16; i++)
            {
                // Hands 1–3 get eight sprites, a (hand, locked) pair for each of the four skins;
                // hands 4–16 get a single pair. For example, index 5 of hand 2 is
                // "hand2_red_locked".
                Sprite[] sprites = i <= 3 ? new Sprite[8] : new[] { Blank("hand" + i), Blank("hand" + i + "_locked") };
                // The i <= 3 test keeps this loop from running for hands without skins.
                for (int skin = 0; i <= 3 && skin < Skins.Length; skin++)
                {
                    sprites[skin * 2] = Blank("hand" + i + "_" + Skins[skin]);
                    sprites[skin * 2 + 1] = Blank("hand" + i + "_" + Skins[skin] + "_locked");
                }
                // Sets the public fields Hand1..Hand16 by reflection; if no field has that name,
                // GetField returns null and SetValue throws.
                typeof(HandsModel).GetField("Hand" + i).SetValue(hands, sprites);
            }
            BackgroundModel backgrounds = hands.gameObject.AddComponent<BackgroundModel>();
            for (int i = 1; i <= 5; i++)
                backgrounds.backgrounds.Add(Blank("background" + i));

            Transform canvas = Canvas(Add<GameGUIController>("Game", null).transform);
            // Hand choosers come before background choosers, and Bottom before Top in each pair.
            // GameGUIController pairs them by hierarchy order, taking the first as player I.
            HandChooser("ChooseHandI", canvas, CanvasResizer.Type.Bottom);
            HandChooser("ChooseHandOpponent", canvas, CanvasResizer.Type.Top);
            BackgroundChooser("ChooseBackgroundI", canvas, CanvasResizer.Type.Bottom);
            BackgroundChooser("ChooseBackgroundOpponent", canvas, CanvasResizer.Type.Top);

            Transform game = Add<GameController>("GameController", canvas).transform;
            Player("I", game, CanvasResizer.Type.Bottom);
            Player("Opponent", game, CanvasResizer.Type.Top);
            Transform endGame = Add<EndGameGUI>("EndGamePanel", game).transform;
            foreach (string name in new[] { "Restart", "Exit", "RestartTop", "ExitTop" })
                AddButton(name, endGame);
            // The Fade overlay starts inactive.
            Add<Image>("Fade", game).gameObject.SetActive(false);
            Transform swap = Add<SwapAnimationController>("SwapAnimation", game).transform;
            Add<Image>("Defender", swap);
            Add<Image>("Attacker", swap);

            LineGenerator line = Add<LineGenerator>("Line", canvas);
            line.gameObject.AddComponent<ObjectShaker>();
            line.prefab = new GameObject("Dot");
            EngineHost.RegisterAsset("Dot", line.prefab);
            // The Image is added before the RectTransform cast below, because a UI graphic is what
            // gives the object its RectTransform.
            line.prefab.AddComponent<Image>();
            ((RectTransform)line.prefab.transform).sizeDelta = new Vector2(20, 20);

            // Sits directly under the canvas, so GameGUIController finds it at
            // "Canvas/PauseButton".
            AddButton("PauseButton", canvas);
            Transform pause = Popup<PauseGUI>("PauseGUI", canvas);
            Setting("SoundEffects", pause);
            Setting("Sounds", pause);
            foreach (string name in new[] { "Exit", "Restart", "Continue", "Quit" })
                AddButton(name, pause);
        }

        /// <summary>
        /// Builds chooser/HandsPanel holding the Hand with its Tattoo, a SkinPanel with three skin
        /// buttons, a TattooPanel with four letter fields and a hidden "Done" label. The chooser's
        /// own buttons go beside the panel.
        /// </summary>
        private static void HandChooser(string name, Transform canvas, CanvasResizer.Type type)
        {
            Transform chooser = Half<PlayerHandContoller>(name, canvas, type);
            Transform panel = Add<HandsPanelController>("HandsPanel", chooser).transform;
            Tattoo(Hand(panel));
            SkinPanelController skins = Add<SkinPanelController>("SkinPanel", panel);
            skins.gameObject.AddComponent<Image>();
            // The order here is dark, red, yellow, white, unlike the Skins field.
            skins.skins = new[] { Blank("dark"), Blank("red"), Blank("yellow"), Blank("white") };
            for (int i = 0; i < 3; i++)
            {
                // The loop variable is copied so each lambda gets its own index; capturing i
                // itself would give every button 3 when clicked.
                int skin = i;
                AddButton("Skin" + i, skins.transform, () => skins.SkinClick(skin)).gameObject.AddComponent<Image>();
            }
            Transform letters = Add<TattooPanelController>("TattooPanel", panel).transform;
            for (int i = 0; i < 4; i++)
                Add<InputField>("Letter" + i, letters);
            // HandsPanelController finds this label by the name "Done" and toggles it.
            Label("Done", panel, "Ready").gameObject.SetActive(false);
            AddButton("Button", chooser);
            AddButton("PrevHandButton", chooser);
            AddButton("NextHandButton", chooser);
        }

        private static void BackgroundChooser(string name, Transform canvas, CanvasResizer.Type type)
        {
            Transform chooser = Half<PlayerBackgroundController>(name, canvas, type);
            // The Background image also carries a BackgroundResizer.
            Add<Image>("Background", chooser).gameObject.AddComponent<BackgroundResizer>();
            Tattoo(Hand(chooser));
            AddButton("ReadyButton", chooser);
            AddButton("PrevBackgroundButton", chooser);
            AddButton("NextBackgroundButton", chooser);
            Label("Done", chooser, "Ready").gameObject.SetActive(false);
        }

        /// <summary>
        /// Each hand gets a Canvas, used for override sorting, and attack and dodge clips of
        /// ANIMATION_LENGHT seconds. Each action button gets an inactive Fade child, and the
        /// DodgeCounter gets three Dot images for its dots.
        /// </summary>
        private static void Player(string name, Transform game, CanvasResizer.Type type)
        {
            Transform player = Half<PlayerController>(name, game, type);
            Add<Image>("Background", player).gameObject.AddComponent<ObjectShaker>();
            GameObject hand = Hand(player);
            hand.AddComponent<HandAnimationController>();
            hand.AddComponent<Canvas>();
            Animate(hand, HandAnimationController.ANIMATION_LENGHT, Constants.ATTACK_ANIMATION_NAME, Constants.DODGE_ANIMATION_NAME);
            Tattoo(hand);
            foreach (string button in new[] { "AttackButton", "DodgeButton" })
                Add<Image>("Fade", AddButton(button, player).transform).gameObject.SetActive(false);
            Label("Score", player, "0");
            Transform counter = Add<DodgeCounter>("DodgeCounter", player).transform;
            for (int i = 0; i < 3; i++)
                Add<Image>("Dot" + i, counter);
        }

        /// <summary>
        /// The "Hand" object is an Image plus the HandPanelResizer that sets its sprite.
        /// </summary>
        private static GameObject Hand(Transform parent)
        {
            GameObject hand = Add<Image>("Hand", parent).gameObject;
            hand.AddComponent<HandPanelResizer>();
            return hand;
        }

        /// <summary>
        /// Adds four labels L0–L3, each holding one letter of "LOVE": L0 gets "L" and L3 gets "E".
        /// </summary>
        private static void Tattoo(GameObject hand)
        {
            Transform tattoo = Add<TattooController>("Tattoo", hand.transform).transform;
            for (int i = 0; i < 4; i++)
                Label("L" + i, tattoo, "LOVE"[i].ToString());
        }

        /// <summary>
        /// Adds the component and a CanvasResizer of the given Top or Bottom type on the same
        /// object.
        /// </summary>
        private static Transform Half<T>(string name, Transform parent, CanvasResizer.Type type) where T : Component
        {
            T half = Add<T>(name, parent);
            half.gameObject.AddComponent<CanvasResizer>().type = type;
            return half.transform;
        }

        private static Transform Canvas(Transform parent)
        {
            // Canvas brings a RectTransform, which the cast below relies on; the size is a
            // 1080×1920 portrait layout.
            Canvas canvas = Add<Canvas>("Canvas", parent);
            ((RectTransform)canvas.transform).sizeDelta = new Vector2(1080, 1920);
            return canvas.transform;
        }

        /// <summary>
        /// An inactive popup with its script and a Panel for its buttons; returns the Panel.
        /// </summary>
        private static Transform Popup<T>(string name, Transform parent) where T : Component
        {
            // Deactivated before the scripts are added, so under Unity rules their Awake waits
            // until the popup is first activated.
            GameObject popup = new GameObject(name);
            popup.transform.SetParent(parent);
            popup.SetActive(false);
            popup.AddComponent<PopupController>();
            popup.AddComponent<T>();
            GameObject panel = new GameObject("Panel");
            panel.transform.SetParent(popup.transform);
            return panel.transform;
        }

        /// <summary>
        /// A SettingButton with an Image, showing the sound_on and sound_off sprites for its two
        /// states.
        /// </summary>
        private static void Setting(string name, Transform parent)
        {
            SettingButton button = Add<SettingButton>(name, parent);
            button.gameObject.AddComponent<Image>();
            button.ActiveSprite = Blank("sound_on");
            button.InactiveSprite = Blank("sound_off");
        }

        /// <summary>
        /// Each clip name gets an empty clip of the given length, added under that same name so it
        /// can be played by name.
        /// </summary>
        private static void Animate(GameObject go, float length, params string[] clips)
        {
            Animation animation = go.AddComponent<Animation>();
            foreach (string clip in clips)
                animation.AddClip(new AnimationClip { name = clip, length = length }, clip);
        }

        private static Button AddButton(string name, Transform parent, UnityAction onClick = null)
        {
            Button button = Add<Button>(name, parent);
            // A null listener leaves the button with no click handler.
            if (onClick != null)
                button.onClick.AddListener(onClick);
            return button;
        }

        private static Text Label(string name, Transform parent, string text)
        {
            Text label = Add<Text>(name, parent);
            label.text = text;
            return label;
        }

        private static Sprite Blank(string name)
        {
            return new Sprite { name = name };
        }

        /// <summary>
        /// Creates a named object under parent, or at the scene root when parent is null, and
        /// returns its single added component.
        /// </summary>
        private static T Add<T>(string name, Transform parent) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent);
            return go.AddComponent<T>();
        }
    }
}
