namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the ad positions supported for banners.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Explicit values keep each position's number fixed even if the members are reordered.
        /// </summary>
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6
    }
}
