namespace Crossfire.GameSettings
{
    /// <summary>
    /// The "interface" page: window colours, font and dock theme, as GameSettingsThemeWindow holds
    /// them, under a name of its own so both pages can be serialized side by side.
    /// </summary>
    public class GameSettingsInterface : GameSettingsThemeWindow
    {
    }
}
