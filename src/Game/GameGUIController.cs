/*
 * Sets up the game scene in Awake and runs its two choosing stages before the match. Awake wires
 * the game, end-game and pause UI, loads the effect sounds once, hooks the chooser callbacks and
 * hides everything except the hand choosers. HandChosen waits until both hand choosers hold a
 * hand, then swaps each one for its background chooser. BackgroundChosen counts reports and, once
 * every background chooser has reported, starts the match with both pairs. Chooser i in one array
 * is paired with chooser i in the other, so both arrays depend on the same hierarchy order.
 */
using Torvotor.Audio;
using Torvotor.RedHands.Audio;
using Torvotor.RedHands.Game.Helpers;
using Torvotor.RedHands.Popup;
using UnityEngine;
using UnityEngine.UI;

namespace Torvotor.RedHands.Game
{
    /// <summary>
    /// The game scene's start: both players choose a hand, then a background, then the match starts.
    /// The first chooser in the hierarchy is player I (bottom), the second the Opponent (top).
    /// </summary>
    public class GameGUIController : MonoBehaviour
    {
        #region private field
        private GameController gameController;
        private GameObject pauseButton;
        private PlayerHandContoller[] handChoosers;
        private PlayerBackgroundController[] backgroundChoosers;
        /// <summary>
        /// Counts BackgroundChosen calls rather than distinct choosers.
        /// </summary>
        private int backgroundsChosen;
        #endregion

        #region scene methods
        private void Awake()
        {
            // Passing true includes inactive objects; FindObjects runs before anything else uses
            // the controller.
            gameController = GetComponentInChildren<GameController>(true);
            gameController.FindObjects();

            EndGameGUI endGame = GetComponentInChildren<EndGameGUI>(true);
            endGame.AddEvents();
            endGame.Hide();

            PauseGUI pause = GetComponentInChildren<PauseGUI>(true);
            pause.AddEvents();
            // Closing the pause popup brings the pause button back.
            pause.OnDisable = ShowPauseButton;
            PopupController pausePopup = pause.GetComponent<PopupController>();
            pauseButton = transform.Find("Canvas/PauseButton").gameObject;
            pauseButton.GetComponent<Button>().onClick.AddListener(() => { pausePopup.Show(); HideActionButtons(); });

            // EffectsLoaded lives on the shared audio instance, so later game scenes skip these
            // loads. The async loads deliver their clips a frame later.
            if (!RedHandsAudioManager.Instance.EffectsLoaded)
            {
                RedHandsAudioManager.Instance.LoadAudioSourceGroup(AudioSoundsGroupNames.Screams, true);
                RedHandsAudioManager.Instance.LoadAudioSourceGroup(AudioSoundsGroupNames.Impacts, true);
                RedHandsAudioManager.Instance.GenerateSoundsList(0.5f);
                RedHandsAudioManager.Instance.EffectsLoaded = true;
            }

            handChoosers = GetComponentsInChildren<PlayerHandContoller>(true);
            foreach (PlayerHandContoller chooser in handChoosers)
            {
                chooser.OnChooseClick = HandChosen;
            }
            backgroundChoosers = GetComponentsInChildren<PlayerBackgroundController>(true);
            foreach (PlayerBackgroundController chooser in backgroundChoosers)
            {
                chooser.OnChooseClick = BackgroundChosen;
                // Background choosers stay hidden until both hands are chosen.
                chooser.gameObject.SetActive(false);
            }
            gameController.Hide();
            HideActionButtons();
        }
        #endregion

        #region public methods
        public void ShowPauseButton()
        {
            pauseButton.SetActive(true);
        }

        public void HideActionButtons()
        {
            pauseButton.SetActive(false);
        }
        #endregion

        #region private methods
        private void HandChosen()
        {
            // Null means that player has not chosen yet; indices 0 and 1 are the two players.
            if (handChoosers[0].Hand == null || handChoosers[1].Hand == null)
                return;
            for (int i = 0; i < handChoosers.Length; i++)
            {
                handChoosers[i].gameObject.SetActive(false);
                backgroundChoosers[i].gameObject.SetActive(true);
                backgroundChoosers[i].Setup(handChoosers[i].Hand);
            }
        }

        private void BackgroundChosen()
        {
            backgroundsChosen++;
            // With two choosers, the first call makes the count 1 and returns; the second makes it
            // 2 and starts the match.
            if (backgroundsChosen < backgroundChoosers.Length)
                return;
            foreach (PlayerBackgroundController chooser in backgroundChoosers)
            {
                chooser.gameObject.SetActive(false);
            }
            gameController.Show();
            gameController.SetupAndStart(new PairHand(handChoosers[0].Hand, handChoosers[1].Hand),
                new PairBackground(backgroundChoosers[0].BackgroundColor, backgroundChoosers[1].BackgroundColor));
            ShowPauseButton();
        }
        #endregion
    }
}
