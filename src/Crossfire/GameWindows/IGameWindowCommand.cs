namespace Crossfire.GameWindows
{
    /// <summary>
    /// A window with a command line that edit-mode key bindings write into.
    /// </summary>
    public interface IGameWindowCommand
    {
        void SetCommandText(string text, bool append);
    }
}
