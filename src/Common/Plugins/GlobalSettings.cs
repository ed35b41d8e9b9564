/*
 * Keeps one process-wide MEF catalog that collects plugin parts from the directories and
 * assemblies added to it; PluginLoader composes against it by default.
 */
using System.ComponentModel.Composition.Hosting;
using System.Reflection;

namespace Common.Plugins
{
    public static class GlobalSettings
    {
        public static AggregateCatalog Catalog { get; } = new AggregateCatalog();

        public static void AddPluginLocation(string path)
        {
            Catalog.Catalogs.Add(new DirectoryCatalog(path));
        }

        public static void AddPluginLocation(Assembly assembly)
        {
            Catalog.Catalogs.Add(new AssemblyCatalog(assembly));
        }

    }

}
