namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender values inform the ad network of a user's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so a default Gender value means unknown.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2,
    }
}
