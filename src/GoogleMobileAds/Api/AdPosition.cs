namespace GoogleMobileAds.Api
{
    // Native ad templates.
    public enum NativeAdType
    {
        /// <summary>
        /// The only native ad kind here. Such ads load through IAdLoaderClient and are read through
        /// ICustomNativeTemplateClient.
        /// </summary>
        CustomTemplate
    }

    // The gender of the user.
    public enum Gender
    {
        // Gender is not specified.
        Unknown = 0,
        // Male gender.
        Male,
        // Female gender.
        Female,
    }

    // The Enum for position of the Ad
    public enum AdPosition
    {
        // Constant representing the top of the screen.
        Top = 0,

        // Constant representing the bottom of the screen.
        Bottom = 1,

        // Constant representing the top left of the screen.
        TopLeft = 2,

        // Constant representing the top right of the screen.
        TopRight = 3,

        // Constant representing the bottom left of the screen.
        BottomLeft = 4,

        // Constant representing the bottom right of the screen.
        BottomRight = 5,

        // Constant representing the center of the screen.
        Center = 6
    }
}
