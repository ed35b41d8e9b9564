/*
 * Holds the quest window's settings as a SettingsPage under "Quest Window", page "General": row
 * size, toolbar options and the colour used for quest descriptions. XmlIgnore keeps the Color
 * property out of XML serialization. A hidden string property, written under the same element
 * name, carries the colour instead and converts it with ColorTranslator in both directions.
 * Setters go through the inherited UpdateSetting with the backing field by reference and the
 * property name.
 */
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using Common.Settings;
using Common.WinForms;

namespace Crossfire.Forms
{
    [DefaultProperty("DisplaySize")]
    public class GameSettingsQuestDisplay : SettingsPage
    {
        public override string SettingsDefaultGroupName { get { return "Quest Window"; } }
        public override string SettingsDefaultDisplayName { get { return "General"; } }

        #region Properties

        private RowDisplayHeights _DisplaySize = RowDisplayHeights.Large;
        [DefaultValue(RowDisplayHeights.Large)]
        [SortedCategory("Display", 1)]
        [DisplayName("Display Size")]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        public RowDisplayHeights DisplaySize
        {
            get { return _DisplaySize; }
            set { UpdateSetting(ref _DisplaySize, value, "DisplaySize"); }
        }

        private bool _ShowToolBar = true;
        [DefaultValue(true)]
        [SortedCategory("ToolBar Display", 7)]
        [DisplayName("Show Tool Bar")]
        [Description("Shows a toolbar for the window")]
        public bool ShowToolBar
        {
            get { return _ShowToolBar; }
            set { UpdateSetting(ref _ShowToolBar, value, "ShowToolBar"); }
        }

        private ToolBarStyles _DisplayStyle = ToolBarStyles.Image;
        [DefaultValue(ToolBarStyles.Image)]
        [SortedCategory("ToolBar Display", 7)]
        [DisplayName("Display Style")]
        [Description("Icon and Text Display Style")]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        public ToolBarStyles DisplayStyle
        {
            get { return _DisplayStyle; }
            set { UpdateSetting(ref _DisplayStyle, value, "DisplayStyle"); }
        }

        private ToolBarLocations _Location = ToolBarLocations.Top;
        [DefaultValue(ToolBarLocations.Top)]
        [SortedCategory("ToolBar Display", 7)]
        [DisplayName("Location")]
        [Description("Toolbar Location")]
        public ToolBarLocations Location
        {
            get { return _Location; }
            set { UpdateSetting(ref _Location, value, "Location"); }
        }

        private Color _DescriptionColor = Color.LightGray;
        /// <summary>
        /// The Color default is given as a type plus a string, which the attribute converts to the
        /// named colour LightGray, matching the field initializer.
        /// </summary>
        [DefaultValue(typeof (Color), "LightGray")]
        [SortedCategory("Colours", 2)]
        [DisplayName("Description Color")]
        [Description("Colour of Quest Description")]        
        [XmlIgnore]
        public Color DescriptionColor
        {
            get { return _DescriptionColor; }
            set { UpdateSetting(ref _DescriptionColor, value, "DescriptionColor"); }
        }

        /// <summary>
        /// Hidden from the property grid and from code completion so that only the XML serializer
        /// uses it. XmlElement gives it the element name DescriptionColor, the name the ignored
        /// Color property would have had.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("DescriptionColor")]
        [DefaultValue("LightGrey")]
        public string XML_DescriptionColor
        {
            // ToHtml writes a known colour by its name, so the default comes out as LightGray.
            // Other colours come out as #RRGGBB; for example, red 255, green 0, blue 0 gives
            // #FF0000.
            get { return ColorTranslator.ToHtml(DescriptionColor); }
            // Assigns through DescriptionColor rather than the field, so a value loaded from XML
            // also passes through UpdateSetting.
            set { DescriptionColor = ColorTranslator.FromHtml(value); }
        }        
        #endregion
    }
}
