using UnityEngine;

namespace AppodealAds.Unity.Common
{
    /// <summary>
    /// Describes a listener, that receives notifications from banner ad.
    /// </summary>
    public interface IBannerAdListener
    {
        /// <summary>
        /// Callbacks from the Appodeal banner ad, one for each banner event.
        /// </summary>
        void onBannerLoaded();
        void onBannerFailedToLoad();
        void onBannerShown();
        void onBannerClicked();
    }
}
