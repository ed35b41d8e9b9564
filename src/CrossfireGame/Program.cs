using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("GameTests")]

namespace Crossfire
{
    /// <summary>
    /// Starts the game. Content is found beside the executable; SaveFile.xml goes in the working directory.
    /// </summary>
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            using (Game1 game = new Game1())
                game.Run();
        }
    }
}
