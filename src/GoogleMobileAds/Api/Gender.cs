namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender defines the set of allowed gender specific targeting constants.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
