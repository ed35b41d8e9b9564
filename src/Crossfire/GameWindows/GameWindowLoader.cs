using System.Collections.Generic;
using System.ComponentModel.Composition;
using Common.Plugins;

namespace Crossfire.GameWindows
{
    /// <summary>
    /// Creates every window exported as [Export(typeof(GameWindowBase))] from the plug-in locations
    /// registered in Common.Plugins.GlobalSettings.
    /// </summary>
    public class GameWindowLoader : PluginLoader
    {
        [ImportMany(typeof(GameWindowBase))]
        public IEnumerable<GameWindowBase> GameWindows { get; set; }
    }
}
