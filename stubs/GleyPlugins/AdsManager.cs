// Stand-in for the ads plug-in (not the plug-in itself): an ad service is not rebuilt here, so it shows no
// ad and calls the caller back at once.
using System;

namespace GleyPlugins.Torvotor
{
    public class AdsManager
    {
        private static AdsManager instance;

        public static AdsManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new AdsManager();
                return instance;
            }
        }

        public void SplashScreenInit(Action onDone, float delay, bool showAd, float maxWait)
        {
            onDone();
        }

        public void TryShowFullScreenAd(Action onDone, bool showAd)
        {
            onDone();
        }
    }
}
