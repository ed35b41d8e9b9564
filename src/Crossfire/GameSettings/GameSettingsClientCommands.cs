namespace Crossfire.GameSettings
{
    /// <summary>
    /// The "clientcommands" page: the commands run after choosing a player and on a new map, as
    /// GameSettingsCommands holds them, under a name of its own so both pages can be serialized side
    /// by side.
    /// </summary>
    public class GameSettingsClientCommands : GameSettingsCommands
    {
    }
}
