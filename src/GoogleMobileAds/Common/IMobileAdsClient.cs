namespace GoogleMobileAds.Common
{
    // IMobileAdsClient provides an interface for MobileAds' internal
    // implementation.
    public interface IMobileAdsClient
    {
        // Initialize this client with the app ID
        void Initialize(string appId);

        /// <summary>
        /// Passes the app's own volume and mute state to the ad client.
        /// </summary>
        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);

        /// <summary>
        /// As the name says, this applies only on iOS.
        /// </summary>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
