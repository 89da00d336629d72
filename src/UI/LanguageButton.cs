/*
 * Button whose clicks are passed, with the button itself, to the single OnClick delegate that
 * SettingsGUI assigns; with no delegate set, a click does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Torvotor.RedHands.UI
{
    public class LanguageButton : UnityEngine.UI.Button
    {
        public System.Action<LanguageButton> OnClick;

        protected override void Awake()
        {
            base.Awake();
            this.onClick.AddListener(_onClick);
        }

        private void _onClick()
        {
            if (OnClick != null)
            {
                OnClick(this);
            }
        }
    }
}
