/*
 * Toggle-style button: a click passes the button to the OnClick delegate, and SetActive stores the
 * on/off state that Active reports and swaps the Image sprite to match.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


namespace Torvotor.RedHands.UI
{
    public class SettingButton : UnityEngine.UI.Button
    {
        public System.Action<SettingButton> OnClick;

        public Sprite ActiveSprite;
        public Sprite InactiveSprite;

        private bool active;
        public bool Active {
            get {
                return active;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            this.onClick.AddListener(_onClick);
        }

        private void _onClick()
        {
            if(OnClick != null)
            {
                OnClick(this);
            }
        }

        /// <summary>
        /// Changes only the stored state and the sprite, not the GameObject's active state; it
        /// needs an Image on this object.
        /// </summary>
        public void SetActive(bool active) {
            this.active = active;
            GetComponent<Image>().sprite = active ? ActiveSprite : InactiveSprite;
        }
    }

}
