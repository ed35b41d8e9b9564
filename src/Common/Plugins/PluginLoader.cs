/*
 * Base class whose constructor composes the derived instance with MEF, filling its imports from
 * GlobalSettings.Catalog or from a given catalog.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;

namespace Common.Plugins
{
    public abstract class PluginLoader
    {
        CompositionContainer _container;

        public PluginLoader()
        {
            _container = new CompositionContainer(GlobalSettings.Catalog);
            // This runs before the derived constructor body, so imports are already set when that
            // body starts.
            _container.ComposeParts(this);
        }

        public PluginLoader(ComposablePartCatalog catalog = null)
        {
            _container = new CompositionContainer(catalog);
            _container.ComposeParts(this);
        }
    }
}
