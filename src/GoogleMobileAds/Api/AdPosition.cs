namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad position defines the allowed banner positions on the screen.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
