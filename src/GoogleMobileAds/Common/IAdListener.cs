namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This interface describes the set of callbacks IAdListener implementors would need to
    /// implement to provide customized responses to various ad events.
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Called when an ad request has successfully loaded an ad.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad request failed to load.
        /// </summary>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called just before presenting the user a full screen view, such as a browser, in
        /// response to clicking on an ad. Use this opportunity to stop animations, time sensitive
        /// interactions, etc.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Called just before dismissing a full screen view.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when the user is about to return to the application after clicking on an ad.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called when the ad click caused the user to leave the application. Note that apps can
        /// listen for this event and forgo opening another app when the ad is clicked.
        /// </summary>
        void FireAdLeftApplication();
    }
}
