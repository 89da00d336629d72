using Example;
using Torvotor.RedHands.Game;
using Torvotor.RedHands.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class GameSceneTests : GameTest
    {
        /// <summary>
        /// Joined out, HandsPanel is "Game/Canvas/ChooseHandI/HandsPanel/"; both prefixes end in a
        /// slash so child names can be appended.
        /// </summary>
        private const string HandI = Game + "ChooseHandI/", HandsPanel = HandI + "HandsPanel/";

        [Fact]
        public void HandChoiceBrowsesWrappingSwapsTheSkinAndLocksTheChoiceIn()
        {
            Program.Load(Constants.GAME_SCENE_NAME);
            // From the first hand, Prev wraps round to hand16; two Nexts then pass hand1 and land
            // on hand2, shown in its white skin.
            Run("wait 0.1", "click " + HandI + "PrevHandButton");
            Assert.Equal("hand16", SpriteOf(HandsPanel + "Hand"));
            Run("click " + HandI + "NextHandButton", "click " + HandI + "NextHandButton");
            Assert.Equal("hand2_white", SpriteOf(HandsPanel + "Hand"));
            Assert.True(Shown(HandsPanel + "SkinPanel"));

            // Skin1 turns hand2 red; the lock Button then stores the locked red sprite on the
            // controller's Hand, swaps the skin panel for Done and disables browsing.
            Run("click " + HandsPanel + "SkinPanel/Skin1");
            Assert.Equal("hand2_red", SpriteOf(HandsPanel + "Hand"));
            Run("click " + HandI + "Button");
            Assert.Equal("hand2_red_locked", Get<PlayerHandContoller>(HandI).Hand.Locked.name);
            Assert.True(Shown(HandsPanel + "Done"));
            Assert.False(Shown(HandsPanel + "SkinPanel"));
            Assert.False(Get<Button>(HandI + "NextHandButton").interactable);
            // Reset makes the lock Button interactable again.
            Get<PlayerHandContoller>(HandI).Reset();
            Assert.True(Get<Button>(HandI + "Button").interactable);
        }

        [Fact]
        public void SkinButtonsTradeSpritesWithTheSelectionAndANewHandStartsWhite()
        {
            Program.Load(Constants.GAME_SCENE_NAME);
            // A skin click trades sprites: the hand takes the dark skin and Skin0 shows the white
            // one it gave up, so a second click on Skin0 restores white.
            Run("wait 0.1", "click " + HandsPanel + "SkinPanel/Skin0");
            Assert.Equal("hand1_dark", SpriteOf(HandsPanel + "Hand"));
            Assert.Equal("white", SpriteOf(HandsPanel + "SkinPanel/Skin0"));
            Run("click " + HandsPanel + "SkinPanel/Skin0");
            Assert.Equal("hand1_white", SpriteOf(HandsPanel + "Hand"));
            // After Skin2 is applied to hand1, moving to hand2 shows that hand white and Skin2
            // back at yellow, so a chosen skin does not carry over to the next hand.
            Run("click " + HandsPanel + "SkinPanel/Skin2", "click " + HandI + "NextHandButton");
            Assert.Equal("hand2_white", SpriteOf(HandsPanel + "Hand"));
            Assert.Equal("yellow", SpriteOf(HandsPanel + "SkinPanel/Skin2"));
            // Two hands further on from hand2, the skin panel is hidden.
            Run("click " + HandI + "NextHandButton", "click " + HandI + "NextHandButton");
            Assert.False(Shown(HandsPanel + "SkinPanel"));
        }

        [Fact]
        public void TattooLettersTypedShowOnTheHandThroughTheMatch()
        {
            Program.Load(Constants.GAME_SCENE_NAME);
            // Prev from the first hand reaches hand16, the hand that shows the tattoo panel.
            Run("wait 1", "click " + HandI + "PrevHandButton");
            Assert.True(Shown(HandsPanel + "TattooPanel"));
            for (int i = 0; i < 4; i++)
                Run("type " + HandsPanel + "TattooPanel/Letter" + i + " " + "SLAP"[i]);
            Assert.Equal("S", TextOf(HandsPanel + "Hand/Tattoo/L0"));
            // The letters follow I's hand into the background choice and then the match;
            // Opponent's tattoo stays hidden at both steps.
            Run("click " + HandI + "Button", "click " + Game + "ChooseHandOpponent/Button");
            Assert.Equal("P", TextOf(Game + "ChooseBackgroundI/Hand/Tattoo/L3"));
            Assert.False(Shown(Game + "ChooseBackgroundOpponent/Hand/Tattoo"));

            Run("click " + Game + "ChooseBackgroundI/ReadyButton", "click " + Game + "ChooseBackgroundOpponent/ReadyButton");
            Assert.Equal("SLAP", TextOf(Match + "I/Hand/Tattoo/L0") + TextOf(Match + "I/Hand/Tattoo/L1") + TextOf(Match + "I/Hand/Tattoo/L2") + TextOf(Match + "I/Hand/Tattoo/L3"));
            Assert.False(Shown(Match + "Opponent/Hand/Tattoo"));
        }

        [Fact]
        public void BackgroundChoiceWrapsAndBothReadyStartTheMatchWithTheChoices()
        {
            Program.Load(Constants.GAME_SCENE_NAME);
            Run("wait 1", "click " + HandI + "NextHandButton", "click " + HandI + "Button");
            Assert.True(Shown(HandI));
            Run("click " + Game + "ChooseHandOpponent/Button");
            Assert.False(Shown(HandI));
            Assert.Equal("hand2_white", SpriteOf(Game + "ChooseBackgroundI/Hand"));

            // Prev from the first background wraps to background5.
            Run("click " + Game + "ChooseBackgroundI/PrevBackgroundButton");
            Assert.Equal("background5", SpriteOf(Game + "ChooseBackgroundI/Background"));
            Run("click " + Game + "ChooseBackgroundI/ReadyButton", "click " + Game + "ChooseBackgroundOpponent/NextBackgroundButton");
            Assert.False(Shown(Match));
            Run("click " + Game + "ChooseBackgroundOpponent/ReadyButton");

            Assert.Equal(("background5", "hand2_white"), (SpriteOf(Match + "I/Background"), SpriteOf(Match + "I/Hand")));
            Assert.Equal(("background2", "hand1_white"), (SpriteOf(Match + "Opponent/Background"), SpriteOf(Match + "Opponent/Hand")));
            Assert.True(Shown(Match + "I/AttackButton") && Shown(Match + "Opponent/DodgeButton") && Shown(Game + "PauseButton"));
            Assert.False(Shown(Match + "I/DodgeButton") || Shown(Game + "ChooseBackgroundI"));
        }

        [Fact]
        public void AnAttackNotDodgedScoresWithAnImpactAScreamAndAShake()
        {
            StartMatch();
            // 0.35 s after the click the hit has landed: the score is 1 to 0, both sounds are
            // printed, and the shake has turned the Line off zero.
            Run("click " + Match + "I/AttackButton", "wait 0.35");
            Assert.Equal(("1", "0"), (TextOf(Match + "I/Score"), TextOf(Match + "Opponent/Score")));
            Assert.Contains("sound: Impact", output.ToString());
            Assert.Contains("sound: Scream", output.ToString());
            Assert.NotEqual(0, Find(Game + "Line").transform.rotation.z);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ADodgeDuringTheAttackOrAnAttackDuringTheDodgeSwapsTheRoles(bool attackFirst)
        {
            StartMatch();
            // The theory runs both orders with the second click 0.1 s after the first; either way
            // the roles swap and nobody scores.
            string first = attackFirst ? "I/AttackButton" : "Opponent/DodgeButton", second = attackFirst ? "Opponent/DodgeButton" : "I/AttackButton";
            Run("click " + Match + first, "wait 0.1", "click " + Match + second, "wait 1");
            Assert.True(Shown(Match + "I/AttackButton"));
            Assert.Equal(0, Find(Match + "I/Hand").transform.localScale.x);
            Run("wait 1.5");
            Assert.True(Shown(Match + "I/DodgeButton") && Shown(Match + "Opponent/AttackButton"));
            Assert.Equal(Vector3.one, Find(Match + "I/Hand").transform.localScale);
            Assert.True(Get<Canvas>(Match + "Opponent/Hand").overrideSorting && !Get<Canvas>(Match + "I/Hand").overrideSorting);
            Assert.False(Shown(Match + "I/AttackButton"));
            Assert.Equal(("0", "0"), (TextOf(Match + "I/Score"), TextOf(Match + "Opponent/Score")));

            Transform line = Find(Game + "Line").transform;
            // The swap turned the line half a turn.
            Assert.Equal(180, line.eulerAngles.z);
            SwapAnimationController swap = Get<SwapAnimationController>(Match + "SwapAnimation");
            // A second swap is started 0.5 s into the first.
            swap.SwapPlayers(false);
            Run("wait 0.5");
            swap.SwapPlayers(false);
            Run("wait 1");
            // The two swaps leave the line at a whole multiple of 360 degrees. IEEERemainder folds
            // readings such as 360 or 359.9995 to about 0, and the last argument compares to 3
            // decimal places.
            Assert.Equal(0, System.Math.IEEERemainder(line.eulerAngles.z, 360), 3);
        }

        [Fact]
        public void DodgesWithNoAttackAreCountedAndTheThirdLocksTheHandUntilTheNextRound()
        {
            StartMatch();
            // A dodge with no attack fills the first counter dot with COUNTER_COLOR and leaves the
            // dodge button usable.
            Run("click " + Match + "Opponent/DodgeButton", "wait 1");
            Assert.Equal(Constants.COUNTER_COLOR, Get<Image>(Match + "Opponent/DodgeCounter/Dot0").color);
            Assert.Equal(Color.white, Get<Image>(Match + "Opponent/DodgeCounter/Dot1").color);
            Assert.True(Get<Button>(Match + "Opponent/DodgeButton").interactable);

            // The third such dodge locks Opponent's hand: it shows the locked sprite and its dodge
            // button is disabled.
            Run("click " + Match + "Opponent/DodgeButton", "wait 1", "click " + Match + "Opponent/DodgeButton", "wait 2");
            Assert.Equal("hand1_white_locked", SpriteOf(Match + "Opponent/Hand"));
            Assert.False(Get<Button>(Match + "Opponent/DodgeButton").interactable);

            // I's scoring attack starts the next round, which unlocks the hand, re-enables the
            // button and clears the dots.
            Run("click " + Match + "I/AttackButton", "wait 1");
            Assert.Equal("1", TextOf(Match + "I/Score"));
            Assert.Equal("hand1_white", SpriteOf(Match + "Opponent/Hand"));
            Assert.True(Get<Button>(Match + "Opponent/DodgeButton").interactable);
            Assert.Equal(Color.white, Get<Image>(Match + "Opponent/DodgeCounter/Dot0").color);
        }

        [Fact]
        public void TenPointsShowTheEndPanelAfterTheScreamAndRestartStartsANewMatch()
        {
            StartMatch();
            // Each attack gets 0.7 s to land, so ten of them reach 10 points.
            for (int i = 0; i < 10; i++)
                Run("click " + Match + "I/AttackButton", "wait 0.7");
            Assert.Equal("10", TextOf(Match + "I/Score"));
            Assert.False(Shown(Match + "EndGamePanel"));
            Run("wait 1");
            Assert.True(Shown(Match + "EndGamePanel"));
            Assert.Equal(Vector3.one, Find(Match + "EndGamePanel").transform.localScale);
            Assert.False(Shown(Match + "I") || Shown(Game + "PauseButton"));

            // Restart resets the scores and controls in place, and a new attack scores again.
            Run("click " + Match + "EndGamePanel/Restart");
            Assert.False(Shown(Match + "EndGamePanel"));
            Assert.Equal(("0", "0"), (TextOf(Match + "I/Score"), TextOf(Match + "Opponent/Score")));
            Assert.True(Shown(Match + "I/AttackButton") && Shown(Game + "PauseButton"));
            Run("click " + Match + "I/AttackButton", "wait 1");
            Assert.Equal("1", TextOf(Match + "I/Score"));
        }

        [Fact]
        public void TheTopPlayersWinTurnsTheEndPanelRoundAndExitGoesToTheMenu()
        {
            StartMatch();
            Run("click " + Match + "I/AttackButton", "wait 0.1", "click " + Match + "Opponent/DodgeButton", "wait 2");
            for (int i = 0; i < 10; i++)
                Run("click " + Match + "Opponent/AttackButton", "wait 1");
            Run("wait 1");
            // A win by the top player shows the panel scaled by -1 on x and y, which is a half
            // turn.
            Assert.Equal(new Vector3(-1, -1, 1), Find(Match + "EndGamePanel").transform.localScale);

            // ExitTop goes back to the menu scene.
            Run("click " + Match + "EndGamePanel/ExitTop");
            Assert.True(Shown(Menu + "Play"));
        }

        [Fact]
        public void PauseButtonOpensThePopupWhoseButtonsToggleSoundContinueRestartAndQuit()
        {
            StartMatch();
            // Pausing swaps the PauseButton for the PauseGUI popup.
            Run("click " + Game + "PauseButton");
            Assert.True(Shown(Game + "PauseGUI"));
            Assert.False(Shown(Game + "PauseButton"));
            // Sounds stops the music and shows sound_off; Continue then closes the popup.
            Run("click " + Game + "PauseGUI/Panel/Sounds");
            Assert.False(Music.isPlaying);
            Assert.Equal("sound_off", SpriteOf(Game + "PauseGUI/Panel/Sounds"));
            Run("click " + Game + "PauseGUI/Panel/Continue");
            Assert.False(Shown(Game + "PauseGUI"));
            Assert.True(Shown(Game + "PauseButton"));

            // Restart from the popup after a point resets the score to 0 and closes the popup.
            Run("click " + Match + "I/AttackButton", "wait 1", "click " + Game + "PauseButton", "click " + Game + "PauseGUI/Panel/Restart");
            Assert.Equal("0", TextOf(Match + "I/Score"));
            Assert.False(Shown(Game + "PauseGUI"));
            Assert.True(Shown(Game + "PauseButton"));

            // Quit from the popup returns to the menu.
            Run("click " + Game + "PauseButton", "click " + Game + "PauseGUI/Panel/Quit");
            Assert.True(Shown(Menu + "Play"));
        }

        [Fact]
        public void SoundSettingsFromTheMenuHoldInTheGameScene()
        {
            Program.Load(Constants.MENU_SCENE_NAME);
            // Sounds and effects are turned off in the menu; Play then loads the game, and the 1.5
            // s wait lets that load finish.
            Run("click " + Menu + "Settings", "click " + Settings + "Sounds", "click " + Settings + "SoundsEffects", "click " + Settings + "Exit",
                "click " + Menu + "Play", "wait 1.5");
            Run("click " + HandI + "Button", "click " + Game + "ChooseHandOpponent/Button",
                "click " + Game + "ChooseBackgroundI/ReadyButton", "click " + Game + "ChooseBackgroundOpponent/ReadyButton");
            Run("click " + Match + "I/AttackButton", "wait 1", "click " + Game + "PauseButton");

            // A point still scores, but no Impact sound is printed, the music stays off, and both
            // pause popup toggles start at sound_off.
            Assert.Equal("1", TextOf(Match + "I/Score"));
            Assert.DoesNotContain("sound: Impact", output.ToString());
            Assert.False(Music.isPlaying);
            Assert.Equal(("sound_off", "sound_off"), (SpriteOf(Game + "PauseGUI/Panel/Sounds"), SpriteOf(Game + "PauseGUI/Panel/SoundEffects")));
        }

        [Fact]
        public void SceneStartSplitsTheCanvasSquaresTheBackgroundAndLaysTheDottedLine()
        {
            StartMatch();
            // The canvas splits at 960, half of the 1920 screen height named in Camera's summary:
            // ChooseHandI's top edge sits 960 below the canvas top, and ChooseHandOpponent's
            // bottom edge sits 960 above the canvas bottom. The background is 1080 high, matching
            // the 1080 pixelWidth.
            Assert.Equal(-960, ((RectTransform)Find(HandI).transform).offsetMax.y);
            Assert.Equal(960, ((RectTransform)Find(Game + "ChooseHandOpponent").transform).offsetMin.y);
            Assert.Equal(new Vector2(0, 1080), ((RectTransform)Find(Game + "ChooseBackgroundI/Background").transform).sizeDelta);

            Transform line = Find(Game + "Line").transform;
            // 37 dots: one at x 0, then child 2k-1 at 30k and child 2k at -30k for k from 1 to 18;
            // k 18 puts children 35 and 36 at 540 and -540, half of 1080.
            Assert.Equal(37, line.childCount);
            Assert.Equal(0, line.GetChild(0).localPosition.x);
            Assert.Equal((30f, -30f), (line.GetChild(1).localPosition.x, line.GetChild(2).localPosition.x));
            Assert.Equal((540f, -540f), (line.GetChild(35).localPosition.x, line.GetChild(36).localPosition.x));
        }
    }
}
