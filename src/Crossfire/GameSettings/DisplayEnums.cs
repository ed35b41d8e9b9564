using System.ComponentModel;

namespace Crossfire.GameSettings
{
    /// <summary>
    /// Cast straight to ToolStripItemDisplayStyle, so the values are its values.
    /// </summary>
    public enum ToolBarStyles
    {
        None = 0,
        Text = 1,
        Image = 2,
        [Description("Image and Text")]
        ImageAndText = 3
    }

    /// <summary>
    /// Cast straight to DockStyle, so the values are its values.
    /// </summary>
    public enum ToolBarLocations
    {
        Top = 1,
        Bottom = 2,
        Left = 3,
        Right = 4
    }

    /// <summary>
    /// The value is the row height in pixels.
    /// </summary>
    public enum RowDisplayHeights
    {
        Tiny = 16,
        Small = 24,
        Medium = 32,
        Large = 48,
        Huge = 64
    }

    /// <summary>
    /// Members with a Description attribute show that text in the property grid through
    /// EnumDescriptionConverter; Disabled has none and shows its member name.
    /// </summary>
    public enum MouseScrollWheelAmounts
    {
        [Description("Windows Default")]
        Default,
        Disabled,
        [Description("Single Page")]
        SinglePage,
        [Description("Half Page")]
        HalfPage,
        [Description("Third Page")]
        ThirdPage,
        [Description("Quarter Page")]
        QuarterPage
    }
}
