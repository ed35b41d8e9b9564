/*
 * Holds the user-editable map window options shown as the "General" page under the "Map Window"
 * group in a property grid. Every setter passes its backing field by reference to UpdateSetting
 * from SettingsPage, so edits from the grid and values loaded from XML take the same path. Each
 * DefaultValue attribute matches its field initialiser, which lets the grid offer a reset and lets
 * XmlSerializer leave default values out. MapSize itself is kept out of XML and is written through
 * the string property XML_MapSize instead.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using System.Drawing;

using Common.Settings;
using Common.WinForms;

namespace Crossfire.Forms
{
  [DefaultProperty("MapSize")]
  public class GameSettingsMapWindow : SettingsPage
  {
    /// <summary>
    /// Choices offered in the grid for how the map graphics are scaled; the default set below is
    /// High.
    /// </summary>
    public enum ScaleQualities
    {
      Low,
      High
    };

    private bool _MouseWheelZoom = false;
    private System.Drawing.Size _MapSize = new System.Drawing.Size(11, 11);
    private int _TileSize = 32;
    private bool _ScaleToMapToWindow = true;
    private ScaleQualities _ScaleQuality = ScaleQualities.High;
    private bool _ShowPlayerStats = false;

    public override string SettingsDefaultGroupName
    {
      get
      {
        return "Map Window";
      }
    }

    public override string SettingsDefaultDisplayName
    {
      get
      {
        return "General";
      }
    }

    [DefaultValue(false)]
    [SortedCategory("Mouse Behaviour", 0)]
    [DisplayName("Mouse Wheel Zoom")]
    [Description("Allow holding Control and moving Mouse Wheel to change the map size")]
    public bool MouseWheelZoom
    {
      get { return _MouseWheelZoom; }
      set { UpdateSetting(ref _MouseWheelZoom, value); }
    }


    /// <summary>
    /// XmlIgnore keeps XmlSerializer from writing the Size struct directly; its text form in
    /// XML_MapSize is written instead.
    /// </summary>
    [DefaultValue(typeof(System.Drawing.Size), "11, 11")]
    [SortedCategory("Map Display", 1)]    
    [DisplayName("Map Dimensions")]
    [Description("Size of map in tiles")]
    [XmlIgnore]
    public System.Drawing.Size MapSize
    {
      get { return _MapSize; }
      set { UpdateSetting(ref _MapSize, value); }
    }
    /// <summary>
    /// Text form of MapSize, hidden from the grid and the code editor. The converter uses the
    /// invariant culture, so Size(11, 11) becomes "11, 11" on any locale, and because that equals
    /// the DefaultValue here, a default map size is not written to XML.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [XmlElement("MapSize")]
    [DefaultValue("11, 11")]
    public string XML_MapSize
    {
      get { return TypeDescriptor.GetConverter(typeof(System.Drawing.Size)).ConvertToInvariantString(MapSize); }
      // Assigns through MapSize so a loaded value goes through the same UpdateSetting path as a
      // grid edit.
      set { MapSize = (System.Drawing.Size)TypeDescriptor.GetConverter(typeof(System.Drawing.Size)).ConvertFromInvariantString(value); }
    }

    [DefaultValue(32)]
    [SortedCategory("Map Display", 1)]
    [DisplayName("Map Tile Size")]
    [Description("Tile Size in pixels. Used when FitMapToWindow=false")]
    public int TileSize
    {
      get { return _TileSize; }
      // Clamped before storing, so 0 or -5 are stored as 1 and the tile size stays positive.
      set { UpdateSetting(ref _TileSize, Math.Max(1, value)); }
    }

    [DefaultValue(true)]
    [SortedCategory("Map Display", 1)]
    [DisplayName("Fit Map To Window")]
    [Description("Scales the map to fit the window (maintaining aspect ratio) if true, or uses the TileSize if false")]
    public bool ScaleMapToWindow
    {
      get { return _ScaleToMapToWindow; }
      set { UpdateSetting(ref _ScaleToMapToWindow, value); }
    }

    [DefaultValue(ScaleQualities.High)]
    [SortedCategory("Map Display", 1)]
    [DisplayName("Scale Quality")]
    [Description("Quality of the graphics scaling")]
    public ScaleQualities ScaleQuality
    {
      get { return _ScaleQuality; }
      set { UpdateSetting(ref _ScaleQuality, value); }
    }

    [DefaultValue(false)]
    [SortedCategory("Additional Display", 2)]
    [DisplayName("Show Player Stat Block")]
    [Description("Show player stats (health, mana, grace, food) at the top of the map window")]
    public bool ShowPlayerStats
    {
      get { return _ShowPlayerStats; }
      set { UpdateSetting(ref _ShowPlayerStats, value); }
    }

    /// <summary>
    /// Determines the Image/Text display of the ToolBar
    /// </summary>
    private ToolBarStyles _DisplayStyle = ToolBarStyles.ImageAndText;
    /// <summary>
    /// The grid lists the values through EnumDescriptionConverter rather than the default enum
    /// converter.
    /// </summary>
    [DefaultValue(ToolBarStyles.ImageAndText)]
    [TypeConverter(typeof(EnumDescriptionConverter))]
    [DisplayName("Display Style")]
    [Description("Icon and Text Display Style")]
    [SortedCategory("ToolBar Display", 3)]
    public ToolBarStyles DisplayStyle
    {
      get { return _DisplayStyle; }
      set { UpdateSetting(ref _DisplayStyle, value); }
    }

    /// <summary>
    /// Determines if the window should display its ToolBar
    /// </summary>
    private bool _ShowToolBar = true;
    /// <summary>
    /// The three ToolBar Display properties have the same names and defaults as those on the skill
    /// window's settings page.
    /// </summary>
    [DefaultValue(true)]
    [DisplayName("Show Tool Bar")]
    [Description("Shows a toolbar for the window")]
    [SortedCategory("ToolBar Display", 7)]
    public bool ShowToolBar
    {
      get { return _ShowToolBar; }
      set { UpdateSetting(ref _ShowToolBar, value); }
    }


    /// <summary>
    /// Determines the location of the ToolBar
    /// </summary>
    private ToolBarLocations _Location = ToolBarLocations.Top;
    [DefaultValue(ToolBarLocations.Top)]
    [DisplayName("Location")]
    [Description("Toolbar Location")]
    [SortedCategory("ToolBar Display", 7)]
    public ToolBarLocations Location
    {
      get { return _Location; }
      set { UpdateSetting(ref _Location, value); }
    }


  }
}
