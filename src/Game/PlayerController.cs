/*
 * Drives one player's side of a match: the hand sprite and tattoo, the attack and dodge buttons,
 * the dodge counter, the score label and the hand animations. The Attack and Dodge events fire
 * from button clicks after the matching animation starts. Roles are switched through SetAsAttacker
 * and SetAsDefender. LockHand and UnlockHand swap the hand to its locked sprite and back, and
 * EnableButtons does nothing while the hand is locked. Reaching Constants.HIT_TO_WIN points calls
 * Win on the parent GameController.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Torvotor.RedHands.Game.Helpers;
using Torvotor.RedHands.Utils;

namespace Torvotor.RedHands.Game
{
    public class PlayerController : MonoBehaviour
    {
        #region Fields

        private Hand hand;

        private HandPanelResizer handPanel;
        private HandAnimationController animationController;
        private DodgeCounter counter;
        private TattooController tattoo;

        private GameObject attackButton;
        private GameObject dodgeButton;

        private Text scoreLabel;

        /// <summary>
        /// Counts dodges since the last reset, and DecreaseDodgeCount reports when the count
        /// reaches 3.
        /// </summary>
        private int dodgeCount;

        /// <summary>
        /// Set once the lock fade reaches full black and cleared by UnlockHand. While set, it stops
        /// EnableButtons from re-enabling either button.
        /// </summary>
        private bool isLocked;
        /// <summary>
        /// Checked in AttackClick, and while it is false an attack click does nothing, not even the
        /// animation.
        /// </summary>
        private bool attackAllowed = true;

        /// <summary>
        /// Can drop below zero through DecreaseScore, but the label never shows less than 0.
        /// </summary>
        private int score;

        /// <summary>
        /// Invoked when click on attack button.
        /// </summary>
        public event PlayerAction Attack;

        /// <summary>
        /// Invoked when click on dodge button.
        /// </summary>
        public event PlayerAction Dodge;

        #endregion
        #region UnityMethods

        public void Awake()
        {
            handPanel = GetComponentInChildren<HandPanelResizer>();
            animationController = GetComponentInChildren<HandAnimationController>();
            tattoo = GetComponentInChildren<TattooController>(true);
            tattoo.FindObjects();
            attackButton = transform.Find("AttackButton").gameObject;
            dodgeButton = transform.Find("DodgeButton").gameObject;
            scoreLabel = transform.Find("Score").GetComponent<Text>();
            counter = GetComponentInChildren<DodgeCounter>();

            AddEvents();
        }

        #endregion
        #region Public

        public void Reset()
        {
            score = 0;
            SetScore(score);
            dodgeCount = 0;
            counter.Reset();
            animationController.MoveToDefaultPosition();
        }

        public void SetHand(Hand hand)
        {
            this.hand = hand;
            handPanel.SetHandSprite(this.hand.Sprite);
            if (hand.IsTattoo)
            {
                tattoo.SetString(hand.TattooString);
                tattoo.Show();
            }
            else
                tattoo.Hide();
            handPanel.SetZ(0);
        }

        public void SetBackground(Sprite sprite)
        {
            transform.Find("Background").GetComponent<Image>().sprite = sprite;
        }

        public void SetAsAttacker()
        {
            attackButton.SetActive(true);
            dodgeButton.SetActive(false);
            animationController.EnableOverrideSorting();
            counter.Hide();
        }

        public void SetAsDefender()
        {
            attackButton.SetActive(false);
            dodgeButton.SetActive(true);
            counter.Show();
            animationController.DisableOverrideSorting();
        }

        public bool DecreaseDodgeCount()
        {
            // The counter shows the value from before the increment. The first call sets 0 and
            // returns false, while the third sets 2, makes dodgeCount 3 and returns true.
            counter.SetCount(dodgeCount);
            dodgeCount++;
            return dodgeCount == 3;
        }

        public void ResetDodgeCount()
        {
            dodgeCount = 0;
            counter.Reset();
        }

        public void LockHand()
        {
            // The coroutine is started by name so it can also be stopped by name, which restarts
            // the fade from the beginning if a lock is already running.
            this.StopCoroutine("LockHandCoroutine");
            StartCoroutine("LockHandCoroutine");
        }

        public void UnlockHand()
        {
            // Re-enables only the dodge button, because LockHandCoroutine disables only that one.
            handPanel.SetHandSprite(hand.Sprite);
            EnableButton(dodgeButton);
            isLocked = false;
        }

        public void DisableButtons()
        {
            DisableButton(dodgeButton);
            DisableButton(attackButton);            
        }

        public void EnableButtons()
        {
            if (!isLocked)
            {
                EnableButton(dodgeButton);
                EnableButton(attackButton);
            }
        }

        public void EnableAttack(bool enable)
        {
            attackAllowed = enable;
        }

        public void IncreaseScore()
        {
            score++;
            SetScore(score);
            // The check uses >=, so a score already past the limit triggers Win again on every
            // later increase.
            if (score >= Constants.HIT_TO_WIN)
            {
                transform.GetComponentInParent<GameController>().Win(this);
            }
        }

        public void DecreaseScore()
        {
            score--;
            SetScore(score);
        }

        public void MoveToDefaultPosition()
        {
            animationController.MoveToDefaultPosition();
        }

        public void MoveSlowlyToDefaultPosition(bool isAttacker = false)
        {
            animationController.ReturnToDefaultPosition(isAttacker);
        }

        public void EnableGameObject()
        {
            gameObject.SetActive(true);
        }

        public void DisableGameObject()
        {
            gameObject.SetActive(false);
        }

        public void PlayShowAnimation()
        {
            animationController.Show();
            ShowButtons();           
        }

        public void PlayHideAnimation()
        {
            animationController.Hide();
            counter.Hide();
            HideButtons();
        }

        #endregion
        #region Private

        private void AddEvents()
        {
            transform.Find("AttackButton").GetComponent<Button>().onClick.AddListener(AttackClick);
            transform.Find("DodgeButton").GetComponent<Button>().onClick.AddListener(DodgeClick);
        }

        private void SetScore(int score)
        {
            // Only the displayed text is clamped and the field keeps its value. For example, at 0
            // a DecreaseScore makes the field -1 while the label reads 0, and the next
            // IncreaseScore brings it back to 0.
            if (score < 0)
                score = 0;            
            scoreLabel.text = score.ToString();
        }

        private void AttackClick()
        {
            if (!attackAllowed) return;
            animationController.Attack();
            Attack.Invoke();   
        }

        private void DodgeClick()
        {
            animationController.Dodge();
            Dodge.Invoke();
        }

        private void DisableButton(GameObject button)
        {
            button.GetComponent<Button>().interactable = false;
            button.transform.Find("Fade").gameObject.SetActive(true);
        }

        private void EnableButton(GameObject button)
        {
            button.GetComponent<Button>().interactable = true;
            button.transform.Find("Fade").gameObject.SetActive(false);
        }

        private void HideButtons()
        {
            // Moves are relative to the current local position, so Hide and Show must alternate,
            // and two Hides in a row would push the buttons 120 units down.
            StartCoroutine(Move(attackButton.transform, -60));
            StartCoroutine(Move(dodgeButton.transform, -60));
        }

        private void ShowButtons()
        {
            StartCoroutine(Move(attackButton.transform, 60));
            StartCoroutine(Move(dodgeButton.transform, 60));
        }

        private IEnumerator Move(Transform _transform, float yDistance)
        {
            // Assigning a Vector2 back to localPosition sets the local z to 0.
            Vector2 from = _transform.localPosition;
            Vector2 to = new Vector2(from.x, from.y + yDistance);

            float t = 0;
            while (t < .4f)
            {
                t += Time.deltaTime;
                // SmoothStep clamps its input to 0–1, so the last frame lands exactly on the
                // target even when t overshoots 0.4 s.
                _transform.localPosition = Vector2.Lerp(from, to, Mathf.SmoothStep(0, 1, t / .4f));
                yield return null;
            }
        }

        private IEnumerator LockHandCoroutine()
        {
            float fadeIn = .3f;
            float fadeOut = .2f;
            Image img = handPanel.Image;
           
            float time = 0;
            while (time < fadeIn)
            {
                time += Time.deltaTime;
                // Darkens the hand image to black over 0.3 s, which covers the sprite swap that
                // follows.
                img.color = Color.Lerp(Color.white, Color.black, time / fadeIn);
                yield return null;
            }
            // At full black the sprite becomes the hand's locked one and the dodge button is
            // disabled, and then the colour returns to white over 0.2 s.
            handPanel.SetHandSprite(hand.Locked);
            DisableButton(dodgeButton);
            isLocked = true;
            time = 0;
            while (time < fadeOut)
            {
                time += Time.deltaTime;
                img.color = Color.Lerp(Color.black, Color.white, time / fadeOut);
                yield return null;
            }
        }             
        #endregion
        #region Delegate

        /// <summary>
        /// The signature for Attack and Dodge, which takes no arguments and returns nothing.
        /// </summary>
        public delegate void PlayerAction();

        #endregion
    }
}
