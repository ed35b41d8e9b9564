using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Linq;

namespace Common.Settings
{
    /// <summary>
    /// This is the manager class for a number of SettingsPage instances. See also UI.SettingsPanel.
    /// </summary>
    public class SettingsManager
    {
        // Logging instance
        static Logger _Logger = new Logger("SettingsManager", Logger.Levels.Info);

        // XML Namespace for type interpretation.
        static XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";

        // The hierarchy of SettingPages
        private SettingsContainer _Settings = new SettingsContainer();

        // Display information and grouping for settings in the UI
        private Dictionary<string, SettingsPageDisplay> _SettingInfo = new Dictionary<string, SettingsPageDisplay>();

        // XML Serializers
        private static XmlSerializer _GroupSerializer, _RootSerializer;

        // XML Settings filename
        private string SettingsFilename;

        
        // Loaded XML Root Element
        private XElement SettingsRootElement = null;

        /// <summary>
        /// Create a new SettingsManager instance, which will be able to load and save SettingsPage instances.
        /// </summary>
        /// <param name="Filename">Settings filename to save and load</param>
        public SettingsManager(string Filename = "Settings.xml")
        {
            SettingsFilename = Filename;
            // A missing or malformed file leaves SettingsRootElement null, and every page is then
            // created fresh.
            LoadSettings();
        }

        /// <summary>
        /// Returns a list of settings, each of which contains every requested SettingPage.
        /// </summary>
        public IEnumerable<SettingsPageDisplay> SettingsDisplay => _SettingInfo.Values;

        /// <summary>
        /// Loads all SettingsPage information from disk.
        /// </summary>
        private void LoadSettings()
        {
            if (!File.Exists(SettingsFilename))
            {
                return;
            }

            try
            {
                // Only the raw XML is kept; pages are deserialized one at a time when requested,
                // so types never requested are never read.
                SettingsRootElement = XElement.Load(SettingsFilename);
                _Logger.Info("Loaded settings file {0}", SettingsFilename);
            }
            catch (Exception e)
            {
                _Logger.Critical("Invalid or malformed settings file {0}", SettingsFilename);
                _Logger.Debug("{0}", e.Message);
            }
        }

        /// <summary>
        /// Saves all loaded (requested) SettingsPage instances to disk.
        /// </summary>
        /// <returns></returns>
        public bool SaveSettings()
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(SettingsFilename))
                {
                    // The whole container is rewritten each time, so pages not requested in this
                    // session are dropped from the file.
                    GroupSerializer.Serialize(writer, _Settings);
                    _Logger.Info("Saved all settings to {0}", SettingsFilename);
                    return true;
                }
            }
            catch (Exception e)
            {
                _Logger.Critical("Failed to save settings to {0}", SettingsFilename);
                _Logger.Debug("{0}", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Search the SettingsContainer for a pre-loaded SettingPage matching type T, and SettingsID.
        /// Only useful after the container has been loaded.
        /// Overwritten when Requesting new SettingsPages (using Requests during runtime, rather than SettingsManager constructor time is acceptable).
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="SettingsID"></param>
        /// <returns></returns>
        private T LoadSettingsPage<T>(string SettingsID) where T : SettingsPage
        {
            if (string.IsNullOrEmpty(SettingsID))
            {
                throw new ArgumentNullException(nameof(SettingsID));
            }
            if (SettingsRootElement == null)
            {
                return null;
            }
            try
            {
                // Matching uses the short type name in xsi:type, which is how XmlSerializer tags
                // derived types; two page classes with the same name in different namespaces would
                // collide.
                XElement e = SettingsRootElement.Descendants("Setting")
                    .FirstOrDefault(x => (string)x.Attribute(xsi + "type") == typeof(T).Name
                        && (string)x.Attribute("SettingsID") == SettingsID);

                if (e == null)
                {
                    return null;
                }

                using (XmlReader reader = e.CreateReader())
                {
                    // The element is named Setting, which matches the root attribute given to
                    // RootSerializer.
                    if (!(RootSerializer.Deserialize(reader) is T p))
                    {
                        return null;
                    }

                    _Logger.Info("Loaded SettingPage '{0}'", SettingsID);
                    return p;
                }
            }
            catch (Exception e)
            {
                _Logger.Critical("Failed to load SettingPage '{0}'", SettingsID);
                _Logger.Debug("{0}", e.Message);
                return null;
            }
        }

        /// <summary>
        /// Search the SettingsContainer for a already loaded SettingPage matching type T, and SettingsID.
        /// Only useful to recheck a already loaded SettingPage (not load from disk, obviously).
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="SettingsID"></param>
        /// <returns></returns>
        private T GetSettingsPage<T>(string SettingsID) where T : SettingsPage
        {
            if (string.IsNullOrEmpty(SettingsID))
            {
                throw new ArgumentNullException(nameof(SettingsID));
            }

            // Lookup is by id only, so an id reused with another type throws below instead of
            // creating a second page.
            SettingsPage p = _Settings.SettingPages.FirstOrDefault(x => x.SettingsID == SettingsID);
            if (p == null)
            {
                return null;
            }
            if (!(p is T tp))
            {
                throw new InvalidCastException($"Requested SettingPage {SettingsID} with type {typeof(T).Name} but object is {p.GetType().Name}");
            }
            return tp;
        }

        /// <summary>
        /// Requests a new SettingsPage or an already active SettingsPage.
        /// </summary>
        /// <typeparam name="T">A SettingsPage type</typeparam>
        /// <param name="SettingsID">String identifier of which SettingsPage to request</param>
        /// <returns></returns>
        public T RequestSettingsPage<T>(string SettingsID, string SettingsGroupName = null, string SettingsDisplayName = null) where T : SettingsPage, new()
        {
            if (string.IsNullOrEmpty(SettingsID))
            {
                throw new ArgumentNullException(nameof(SettingsID));
            }

            // Check to see if it's already loaded.
            T p = GetSettingsPage<T>(SettingsID);
            if (p != null)
            {
                return p;
            }

            // Otherwise, try to load it from disk.
            p = LoadSettingsPage<T>(SettingsID);

            // Otherwise, create a new instance.
            if (p == null)
            {
                // The object initializer runs after the constructor, replacing its type-name
                // default id.
                p = new T { SettingsID = SettingsID };
                _Logger.Info("Created SettingPage '{0}'", SettingsID);
            }

            // Add the settings paginator, and hook the callback.
            _SettingInfo[SettingsID] = new SettingsPageDisplay { SettingsGroupName = SettingsGroupName ?? p.SettingsDefaultGroupName, SettingsDisplayName = SettingsDisplayName ?? p.SettingsDefaultDisplayName, SettingsPage = p };
            _Settings.SettingPages.Add(p);
            // The handler is attached after loading, so deserialization setters never trigger a
            // save.
            p.SettingChanged += Settings_SettingsChanged;

            return p;
        }

        /// <summary>
        /// At the end of initialization, resync for any missed setting changes.
        /// </summary>
        /// <param name="OnlyIfDifferent"></param>
        public void ManuallyTriggerSettingChanged(bool OnlyIfDifferent)
        {
            foreach (SettingsPage p in _Settings.SettingPages)
            {
                p.ManuallyTriggerSettingChanged(OnlyIfDifferent);
            }
        }

        /// <summary>
        /// Whenever a setting changes, save all changes to disk (the settings file contains all settingspages, not just this one.)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Settings_SettingsChanged(object sender, SettingChangedEventArgs e)
        {
            // Manual resyncs never save; only real value changes reach the disk.
            if (e.ManualTrigger)
            {
                return;
            }

            SettingsPage sp = sender as SettingsPage;
            _Logger.Info("Changed '{0}->{1}' from '{2}' to '{3}'", sp?.SettingsID, e.SettingName, e.OldValue, e.NewValue);
            SaveSettings();
        }

        /// <summary>
        /// Group serializer is the root XML Serializer. It contains a list of ALL setting pages.
        /// </summary>
        private static XmlSerializer GroupSerializer
        {
            get
            {
                if (_GroupSerializer == null)
                {
                    // Built lazily once; the page types are passed as extra types so derived pages
                    // in the list can be written with xsi:type.
                    _GroupSerializer = new XmlSerializer(typeof(SettingsContainer), GetSettingsTypes());
                }
                return _GroupSerializer;
            }
        }

        /// <summary>
        /// Root serializer is a type-specific serializer. It only deserialized one XML block, which should be of an element "Setting", of type T
        /// </summary>
        private static XmlSerializer RootSerializer
        {
            get
            {
                if (_RootSerializer == null)
                {
                    // Declared as the abstract base with a Setting root, so one serializer can
                    // read any derived page.
                    _RootSerializer = new XmlSerializer(typeof(SettingsPage), null, GetSettingsTypes(), new XmlRootAttribute("Setting"), null);
                }
                return _RootSerializer;
            }
        }

        /// <summary>
        /// Enumerate the full list of all known SettingPage types.
        /// </summary>
        /// <returns></returns>
        private static Type[] GetSettingsTypes()
        {
            Type baseType = typeof(SettingsPage);

            // Only assemblies loaded at first use are scanned; page types from assemblies loaded
            // later are not known to the serializers.
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(x => x
                    .GetTypes())
                .Where(x => x.IsClass && !x.IsAbstract && (baseType.IsAssignableFrom(x)))
                .OrderBy(x => x.FullName)
                .Distinct()
                .ToArray();
        }


    }

    /// <summary>
    /// Simple storage of settings pages as a list
    /// Supports XML Serialization to 'Settings'
    /// </summary>
    [XmlRoot("Settings")]
    public class SettingsContainer
    {
        public const string SettingsGroup = "Settings";
        public const string SettingsElement = "Setting";

        /// <summary>
        /// Each page becomes a repeated Setting element directly under Settings, which is what
        /// LoadSettingsPage searches for.
        /// </summary>
        [XmlElement("Setting")]
        public List<SettingsPage> SettingPages { get; } = new List<SettingsPage>();
    }

    /// <summary>
    /// Simple storage of settings pages for UI grouping.
    /// </summary>
    public class SettingsPageDisplay
    {
        public string SettingsGroupName { get; set; }
        public string SettingsDisplayName { get; set; }
        public SettingsPage SettingsPage { get; set; }
    }
}
