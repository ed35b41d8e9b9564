using System;
using System.ComponentModel;

namespace Crossfire.GameWindows.Messages
{
    /// <summary>
    /// Where a message is shown; tested as flags, so Both shows it in the window and as a popup.
    /// </summary>
    [Flags]
    public enum MessageLocations
    {
        [Description("Messages Window")]
        MessagesWindow = 1 << 0,
        [Description("Popup Message")]
        PopupMessage = 1 << 1,
        [Description("Messages Window and Popup")]
        Both = MessagesWindow | PopupMessage
    }
}
