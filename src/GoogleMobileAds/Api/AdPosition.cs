using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum used to specify the position of an  object.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Positions the banner at the top of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Positions the banner at the bottom of the screen.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Positions the banner in the top left of the screen.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        ///  Positions the banner in the top right of the screen.
        /// </summary>
        TopRight = 3,

        /// <summary>
        ///  Positions the banner in the bottom left of the screen.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Positions the banner in the bottom right of the screen.
        /// </summary>
        BottomRight = 5
    };
}
