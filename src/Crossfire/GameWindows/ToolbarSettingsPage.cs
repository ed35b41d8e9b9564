/*
 * Base settings page for window toolbars: visibility, grips, location, and a display style for
 * each of the View, Settings, Command and Help toolbars. Derived pages add per-window toolbar
 * styles under the protected category constants. The class implements ICustomTypeDescriptor so the
 * property grid sees a filtered property list. Public flags, set per instance, remove a common
 * toolbar's style property from that list. Because the filter reflects over the runtime type,
 * derived pages' properties pass through it too.
 */
using Common.Settings;
using Common.Utility;
using Common.WinForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Crossfire.GameWindows
{
    /// <summary>
    /// Every descriptor call except GetProperties and GetPropertyOwner forwards to TypeDescriptor
    /// unchanged.
    /// </summary>
    [DefaultProperty("ShowToolbars")]
    public class ToolbarSettingsPage : SettingsPage, ICustomTypeDescriptor
    {
        public override string SettingsDefaultDisplayName { get { return "Toolbars"; } }
        public override string SettingsDefaultGroupName { get { return "Window"; } }

        private bool _ShowToolbars = true;
        [DefaultValue(true)]
        [SortedCategory(CategoryAllName, CategoryAll)]
        [DisplayName("Show Toolbars")]
        [Description("Shows a toolbar for the window")]
        public virtual bool ShowToolbars { get { return _ShowToolbars; } set { UpdateSetting(ref _ShowToolbars, value); } }

        private bool _ShowGrips = true;
        [DefaultValue(true)]
        [SortedCategory(CategoryAllName, CategoryAll)]
        [DisplayName("Show Grips")]
        [Description("Shows toolbar grips to separate individual toolbars")]
        public virtual bool ShowGrips { get { return _ShowGrips; } set { UpdateSetting(ref _ShowGrips, value); } }

        /// <summary>
        /// No initializer, so the field starts at TabAlignment.Top (value 0), which matches the
        /// DefaultValue attribute.
        /// </summary>
        private TabAlignment _ToolbarLocation;
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(TabAlignment.Top)]
        [SortedCategory(CategoryAllName, CategoryAll)]
        [DisplayName("Toolbar Location")]
        [Description("Location of toolbars for the window")]
        public virtual TabAlignment ToolbarLocation { get { return _ToolbarLocation; } set { UpdateSetting(ref _ToolbarLocation, value); } }

        /// <summary>
        /// Hidden is first, so it is the value any uninitialized style field holds. The Description
        /// texts are what the EnumDescriptionConverter on each property shows instead of the member
        /// names.
        /// </summary>
        public enum ToolbarDisplayStyles
        {
            Hidden,
            [Description("Text Only")]
            Text,
            [Description("Image Only")]
            Image,
            [Description("Both Image and Text")]
            Both
        }

        /// <summary>
        /// Each PropertyGridShow flag is a plain field, kept out of XML and the grid, and read only
        /// by FilterProperties. False hides the matching style property. View starts hidden and the
        /// other three start shown.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlIgnore]
        public bool PropertyGridShowViewToolbar = false;

        private ToolbarDisplayStyles _ViewToolbar = ToolbarDisplayStyles.Both;
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(ToolbarDisplayStyles.Both)]
        [SortedCategory(CategoryDisplayName, CategoryDisplay)]
        [DisplayName("View Toolbar")]
        [Description("Display style of View toolbar buttons")]
        public ToolbarDisplayStyles ViewToolbar { get { return _ViewToolbar; } set { UpdateSetting(ref _ViewToolbar, value); } }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlIgnore]
        public bool PropertyGridShowSettingsToolbar = true;

        private ToolbarDisplayStyles _SettingsToolbar = ToolbarDisplayStyles.Image;
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(ToolbarDisplayStyles.Image)]
        [SortedCategory(CategoryCommonName, CategoryCommon)]
        [DisplayName("Settings Toolbar")]
        [Description("Display style of settings toolbar buttons")]
        public ToolbarDisplayStyles SettingsToolbar { get { return _SettingsToolbar; } set { UpdateSetting(ref _SettingsToolbar, value); } }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlIgnore]
        public bool PropertyGridShowCommandsToolbar = true;

        private ToolbarDisplayStyles _CommandsToolbar = ToolbarDisplayStyles.Image;
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(ToolbarDisplayStyles.Image)]
        [SortedCategory(CategoryCommonName, CategoryCommon)]
        [DisplayName("Command Toolbar")]
        [Description("Display style of command toolbar buttons")]
        public ToolbarDisplayStyles CommandsToolbar { get { return _CommandsToolbar; } set { UpdateSetting(ref _CommandsToolbar, value); } }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlIgnore]
        public bool PropertyGridShowHelpToolbar = true;

        private ToolbarDisplayStyles _HelpToolbar = ToolbarDisplayStyles.Image;
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(ToolbarDisplayStyles.Image)]
        [SortedCategory(CategoryCommonName, CategoryCommon)]
        [DisplayName("Help Toolbar")]
        [Description("Display style of Help toolbar buttons")]
        public ToolbarDisplayStyles HelpToolbar { get { return _HelpToolbar; } set { UpdateSetting(ref _HelpToolbar, value); } }

        /// <summary>
        /// Each number is paired with its name in SortedCategory, giving the category position in
        /// the grid: All 1, Common 3, Display 5, Game Window 7.
        /// </summary>
        protected const int CategoryAll = 1;
        protected const string CategoryAllName = "All Toolbars";

        protected const int CategoryCommon = 3;
        protected const string CategoryCommonName = "Common Toolbars";

        protected const int CategoryDisplay = 5;
        protected const string CategoryDisplayName = "Display Toolbars";

        protected const int CategoryGameWindow = 7;
        protected const string CategoryGameWindowName = "Game Window Toolbars";

        /// <summary>
        /// Passing true as noCustomTypeDesc makes TypeDescriptor read reflected metadata instead of
        /// calling back into this ICustomTypeDescriptor, which would otherwise recurse. The
        /// forwarding methods below rely on the same flag.
        /// </summary>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// A null or empty collection is returned as is; anything else goes through
        /// FilterProperties.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this, true);
            if (properties == null || properties.Count == 0) return properties;

            return FilterProperties(properties);
        }

        /// <summary>
        /// Same as the overload above, but the property grid's attribute filter, such as Browsable,
        /// is applied by TypeDescriptor before the flag filter.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this, attributes, true);
            if (properties == null || properties.Count == 0) return properties;

            return FilterProperties(properties);
        }

        /// <summary>
        /// Copies the descriptors into a list, removes by exact property name, and wraps the rest
        /// in a new collection. With the default flags, only ViewToolbar is removed and the other
        /// three style properties remain. Renaming a property without changing these strings stops
        /// its flag from having any effect.
        /// </summary>
        private PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection properties)
        {
            List<PropertyDescriptor> items = properties
                    .OfType<PropertyDescriptor>()
                    .ToList();

            // The four removals are independent, so their order does not affect the result.
            if (!PropertyGridShowSettingsToolbar) items.RemoveAll(x => x.Name == "SettingsToolbar");
            if (!PropertyGridShowCommandsToolbar) items.RemoveAll(x => x.Name == "CommandsToolbar");
            if (!PropertyGridShowHelpToolbar) items.RemoveAll(x => x.Name == "HelpToolbar");
            if (!PropertyGridShowViewToolbar) items.RemoveAll(x => x.Name == "ViewToolbar");

            // Create a new collection object PropertyDescriptorCollection
            return new PropertyDescriptorCollection(items.ToArray());
        }

        /// <summary>
        /// Returns this page, so the grid's descriptors read and write values on this instance.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
    }
}
