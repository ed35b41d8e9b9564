using System;
using System.Drawing;
using System.IO;

namespace CrossfireResources
{
    /// <summary>
    /// Images for the game data, read from "Resources/&lt;name&gt;.png" beside the program. A name
    /// with no file there gives null, and callers fall back to the program's own resources.
    /// </summary>
    public static class GameResourceLoader
    {
        private static readonly string ResourceFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");

        public static Image GetImage(string name)
        {
            string file = Path.Combine(ResourceFolder, name + ".png");
            return File.Exists(file) ? new Bitmap(file) : null;
        }
    }
}
