/*
 * Shared game-wide values: UI colors, the PlayerPrefs key for settings, product IDs, store and
 * studio links, scene and animation names, durations and gameplay counts.
 */
using UnityEngine;

namespace Torvotor.RedHands.Utils
{
    public class Constants
    {
        /// <summary>
        /// Color channels range from 0 to 1, so each value is divided by 255; an alpha of 104/255
        /// is about 0.41.
        /// </summary>
        private static Color _counterColor = new Color(255f / 255, 255f / 255, 255f / 255, 104f / 255);
        /// <summary>
        /// Color is a struct, so the getter returns a copy and callers cannot change the stored
        /// color.
        /// </summary>
        public static Color COUNTER_COLOR { get { return _counterColor; } }
        /// <summary>
        /// Both fades use an alpha of 55/255, about 0.22.
        /// </summary>
        private static Color _greenFade = new Color(0, 255f / 255f, 0, 55f / 255f);
        public static Color GREEN { get { return _greenFade; } }
        private static Color _redFade = new Color(255f / 255, 0, 0, 55f / 255f);
        public static Color RED { get { return _redFade; } }

        /// <summary>
        /// Settings reads and writes its saved data under this PlayerPrefs key.
        /// </summary>
        public const string SETTINGS_SERIALIZE_KEY = "SettingsKey";
        public const string NO_ADS_ANDROID_ID = "YOUR_NO_ADS_PRODUCT_ID";
        public const string NO_ADS_IOS_ID = "YOUR_NO_ADS_PRODUCT_ID";
        public const string NO_ADS_LOCAL_ID = "NoAds";
        public const string MORE_APP_URL = "https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID";
        public const string APP_URL = "https://play.google.com/store/apps/details?id=YOUR_APP_ID";
        public const string TORVOTOR_URL = "http://www.gamestudio.example";
        public const string MENU_SCENE_NAME = "MenuScene";
        public const string GAME_SCENE_NAME = "GameScene";
        public const string TUTORIAL_SCENE_NAME = "TutorialScene";

        public const string ATTACK_ANIMATION_NAME = "HandAttackAnimation";
        public const string DODGE_ANIMATION_NAME = "HandDodgeAnimation";
        public const string MOVE_TO_DEFAULT_POSITION_ANIMATION_NAME = "HandDodgeAnimation";

        public const float SWAP_DURATION = 0.7f;
        public const float FADE_DURATION = 0.1f;
        public const float HIDE_HAND_ANIMAITION_DURATION = 0.4f;

        public const int HIT_TO_WIN = 10;
        /// <summary>
        /// LineGenerator adds this gap between neighbouring dots.
        /// </summary>
        public const int DOT_SPACE = 10;
    }
}
