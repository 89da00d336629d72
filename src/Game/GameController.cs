/*
 * Runs a two-player attack-and-dodge round loop: each PlayerController raises Attack or Dodge
 * events, and timed coroutines decide whether the attack landed, the defender dodged it, or a
 * dodge was spent for nothing. The attacker enum picks which of player_1 and player_2 the Attacker
 * and Defender properties return, so toggling it flips both roles at once. FindObjects must run
 * before any setup call. Flags such as _attack, _dodge, _isLocked and swap carry state between
 * overlapping coroutines until PrepareForNextRound clears them.
 */
using System.Collections;
using System.Collections.Generic;
using Torvotor.RedHands.Audio;
using Torvotor.RedHands.Game.Helpers;
using Torvotor.RedHands.Utils;
using UnityEngine;

namespace Torvotor.RedHands.Game
{
    public class GameController : MonoBehaviour
    {
        #region serialize field
        public Hand[] testHands;
        public Sprite[] backgrounds;
        #endregion

        #region private field
        private enum PlayerType
        {
            I,
            Opponent,
            Defender,
            Attacker
        }

        private bool swap;
        private bool isEnd;
        private ObjectShaker[] objectsToShake;
        private EndGameGUI endGame;
        private GameObject fade;

        private SwapAnimationController swapAnimationController;
        private PlayerController player_1, player_2;
        private PlayerType attacker;

        private PlayerController Defender { get { return attacker == PlayerType.I ? player_2 : player_1; } }
        private PlayerController Attacker { get { return attacker == PlayerType.I ? player_1 : player_2; } }

        /// <summary>
        /// _isLocked marks a defender locked after its dodge count ran out, _dodge and _attack
        /// record presses inside the current timing window, and _defenderNoMove keeps the defender
        /// in place after it has been hit.
        /// </summary>
        private bool _isLocked, _dodge, _attack, _defenderNoMove;

        #endregion

        #region scene methods
        /// <summary>
        /// Each named child must exist, or the chained GetComponent call throws; ObjectShakers are
        /// collected two levels up, inactive ones included.
        /// </summary>
        public void FindObjects()
        {
            player_1 = transform.Find("I").GetComponent<PlayerController>();
            player_2 = transform.Find("Opponent").GetComponent<PlayerController>();
            endGame = transform.Find("EndGamePanel").GetComponent<EndGameGUI>();
            objectsToShake = transform.parent.parent.GetComponentsInChildren<ObjectShaker>(true);
            swapAnimationController = GetComponentInChildren<SwapAnimationController>();
            swapAnimationController.Setup(transform.parent.Find("Line"));
            fade = transform.Find("Fade").gameObject;
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
        #endregion

        #region public methods
        /// <summary>
        /// StartGame subscribes the event handlers, and Restart does not subscribe them again, so
        /// replays go through Restart.
        /// </summary>
        public void SetupAndStart(PairHand hands)
        {
            player_1.SetHand (hands.MyHand);
            player_2.SetHand (hands.OpponentHand);
            StartGame();
        }

        public void SetupAndStart(PairHand hands, PairBackground colors)
        {
            player_1.SetHand(hands.MyHand);
            player_1.SetBackground(colors.MyBackground);
            player_2.SetHand(hands.OpponentHand);
            player_2.SetBackground(colors.OpponentBackground);
            StartGame();
        }

        /// <summary>
        /// Clears the round flags and restores the starting roles with player_1 attacking,
        /// re-enables both players and hides the end panel, keeping the event subscriptions from
        /// StartGame.
        /// </summary>
        public void Restart()
        {
            swap = false;
            _isLocked = false;
            _attack = false;
            _dodge = false;

            Reset();
            attacker = PlayerType.I;
            player_1.UnlockHand();
            player_2.UnlockHand();
            player_1.EnableButtons();
            player_2.EnableButtons();
            player_1.SetAsAttacker();
            player_2.SetAsDefender();
            player_1.EnableGameObject();
            player_2.EnableGameObject();
            transform.GetComponentInParent<GameGUIController>().ShowPauseButton();
            endGame.Hide();
        }

        public void Win(PlayerController controller)
        {
            // isEnd makes NextRound ignore round ends still queued, and StopAllCoroutines cancels
            // pending timers before the end-screen coroutine starts.
            isEnd = true;
            StopAllCoroutines();
            StartCoroutine(WinCoroutine(controller));
        }
        #endregion

        #region private methods


        IEnumerator WinCoroutine(PlayerController controller)
        {
            // Waits for the current scream clip to finish before hiding the players and showing
            // the panel.
            yield return new WaitForSeconds(RedHandsAudioManager.Instance.GetCurrentScreamLenght());
            if (PlatformUtils.IsEditor())
            {
                player_1.DisableGameObject();
                player_2.DisableGameObject();
                // The panel is flipped when the winner's CanvasResizer is on the top side.
                endGame.Show(controller.GetComponent<CanvasResizer>().type == CanvasResizer.Type.Top);
                transform.GetComponentInParent<GameGUIController>().HideActionButtons();
                isEnd = false;
            }
            else
            {
                player_1.DisableGameObject();
                player_2.DisableGameObject();
                player_1.DisableGameObject();
                player_2.DisableGameObject();
                endGame.Show(controller.GetComponent<CanvasResizer>().type == CanvasResizer.Type.Top);
                transform.GetComponentInParent<GameGUIController>().HideActionButtons();
                isEnd = false;
            }
        }

        void StartGame()
        {
            Reset();
            player_1.SetAsAttacker();
            player_2.SetAsDefender();
            attacker = PlayerType.I;
            AddEvents();
        }

        void Reset()
        {
            player_1.Reset();
            player_2.Reset();
        }

        void AddEvents()
        {
            player_1.Attack += Attack;
            player_1.Dodge += Dodge;

            player_2.Attack += Attack;
            player_2.Dodge += Dodge;
        }

        void ShakeObjects()
        {
            foreach (var item in objectsToShake)
            {
                item.Shake();
            }
        }

        void StopShake()
        {
            foreach (var item in objectsToShake)
            {
                item.StopShake();
            }
        }

        /// <summary>
        /// Locks the attacker's buttons and opens a window lasting the attack animation; a dodge
        /// flagged inside it turns the hit into a role swap.
        /// </summary>
        void Attack()
        {
            _attack = true;
            Attacker.DisableButtons();
            StartCoroutine(WaitForDefend());
        }

        /// <summary>
        /// Opens a 0.5 s window (2 s in the editor); an attack inside it ends the round with a
        /// swap, otherwise the dodge costs one dodge count.
        /// </summary>
        void Dodge()
        {
            _dodge = true;
            Defender.DisableButtons();
            StartCoroutine(WaitForAttack());
        }

        /// <summary>
        /// Coroutines are started by name so the string form of StopCoroutine can cancel an earlier
        /// pending instance first, leaving only one delay running. A true result locks the defender
        /// after it returns home; otherwise its buttons come back after 0.2 s.
        /// </summary>
        void DecreaseDodgeCount()
        {
            if (Defender.DecreaseDodgeCount())
            {
                _isLocked = true;
                StopCoroutine("ReturnDefenderWithDelay");
                StartCoroutine("ReturnDefenderWithDelay");
            }
            else
            {
                StopCoroutine("EnableDefenderButtonWithDelay");
                StartCoroutine("EnableDefenderButtonWithDelay");
            }
        }

        void NextRound()
        {
            if (isEnd)
            {
                return;
            }
            // Stopping every coroutine cancels other pending windows and delays, so a single
            // NextRoundCoroutine resolves the round.
            StopAllCoroutines();
            StartCoroutine("NextRoundCoroutine");
        }

        /// <summary>
        /// Clears the window flags, refills the defender's dodges and unlocks it if it was locked;
        /// roles swap only when swap was set, otherwise both hands drift home and the buttons
        /// return.
        /// </summary>
        void PrepareForNextRound()
        {
            _dodge = false;
            _attack = false;
            Defender.ResetDodgeCount();
            if (_isLocked)
            {
                Defender.UnlockHand();
                _isLocked = false;
            }

            if (swap)
            {
                StopCoroutine("SwapPlayers");
                StartCoroutine("SwapPlayers");
                swap = false;
            }
            else
            {
                Attacker.MoveSlowlyToDefaultPosition(true);
                if (!_defenderNoMove)
                {
                    Defender.MoveSlowlyToDefaultPosition(false);
                }
                Defender.EnableButtons();
                Attacker.EnableButtons();
            }
        }
        #endregion

        #region coroutine methods

        /// <summary>
        /// SwapPlayers receives the role held before the toggle; after the 0.9 s wait the toggle
        /// makes the properties resolve to the other players, so SetAsAttacker and SetAsDefender
        /// reach the new roles.
        /// </summary>
        IEnumerator SwapPlayers()
        {
            StopShake();
            Defender.PlayHideAnimation();
            Attacker.PlayHideAnimation();
            yield return new WaitForSeconds(Constants.HIDE_HAND_ANIMAITION_DURATION);
            swapAnimationController.SwapPlayers(attacker == PlayerType.I);
            yield return new WaitForSeconds(0.9f);
            attacker = attacker == PlayerType.I ? PlayerType.Opponent : PlayerType.I;
            Attacker.SetAsAttacker();
            Defender.SetAsDefender();
            Defender.EnableButtons();
            Attacker.EnableButtons();
            Attacker.PlayShowAnimation();
            Defender.PlayShowAnimation();
        }

        IEnumerator DisableFade()
        {
            yield return new WaitForSeconds(3);
            fade.SetActive(false);
        }

        IEnumerator WaitForAttack()
        {
            if (PlatformUtils.IsEditor())
            {
                yield return new WaitForSeconds(2f);
            }
            else
            {
                yield return new WaitForSeconds(.5f);
            }
            // An attack during the dodge window swaps roles; with none, the attacker's attack
            // stays disabled until the dodge count is handled.
            if (_attack)
            {
                swap = true;
                NextRound();
            }
            else
            {
                Attacker.EnableAttack(false);
                DecreaseDodgeCount();
            }
            _dodge = false;
        }

        IEnumerator WaitForDefend()
        {
            yield return new WaitForSeconds(HandAnimationController.ANIMATION_LENGHT);
            Defender.DisableButtons();
            // A dodge flagged during the attack animation counts as evaded and swaps roles;
            // otherwise the hit plays impact and scream audio, shakes the scene and scores for the
            // attacker.
            if (_dodge)
            {
                swap = true;
            }
            else
            {
                RedHandsAudioManager.Instance.PlayRandomImpact();
                RedHandsAudioManager.Instance.PlayRandomScream();
                ShakeObjects();
                _defenderNoMove = true;
                Attacker.IncreaseScore();
            }
            NextRound();
            _attack = false;
        }

        IEnumerator EnableDefenderButtonWithDelay()
        {
            yield return new WaitForSeconds(.2f);
            Defender.EnableButtons();
            _dodge = false;
            _attack = false;
            Attacker.EnableAttack(true);
            Defender.MoveSlowlyToDefaultPosition(false);
        }

        IEnumerator ReturnDefenderWithDelay()
        {
            yield return new WaitForSeconds(.2f);
            Defender.MoveSlowlyToDefaultPosition(false);
            // Waits twice the return-from-dodge length before re-enabling the attack and locking
            // the defender's hand.
            yield return new WaitForSeconds(HandAnimationController.RETURN_FROM_DODGE_LENGHT * 2);
            Attacker.EnableAttack(true);
            Defender.LockHand();
        }

        /// <summary>
        /// Delays the reset of positions and roles by 0.3 s after the round is decided.
        /// </summary>
        IEnumerator NextRoundCoroutine()
        {
            yield return new WaitForSeconds(.3f);
            PrepareForNextRound();
        }
        #endregion
    }
}
