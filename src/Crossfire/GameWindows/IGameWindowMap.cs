namespace Crossfire.GameWindows
{
    /// <summary>
    /// A map window that takes the focus back after a command is sent.
    /// </summary>
    public interface IGameWindowMap
    {
        bool Focus();
    }
}
