/*
 * Holds two settings pages for the map window: a General page and an Experimental page. Each
 * property writes through UpdateSetting, so the base page can report every change. MapSize is not
 * serialized directly. XML_MapSize stands in for it in XML, as text written and read by the
 * invariant Size type converter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Xml.Serialization;

using Common;
using Common.WinForms;
using Common.Settings;
using Common.Utility;

using Crossfire.GameSettings;

namespace Crossfire.GameWindows.Map
{
	[DefaultProperty("MapSize")]
	public class GameSettingsMapWindow : SettingsPage
	{
		public override string SettingsDefaultGroupName => "Map Window";
		public override string SettingsDefaultDisplayName => "General";

		private bool _MouseWheelZoom;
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
		/// Marked XmlIgnore, so saving and loading go through XML_MapSize instead.
		/// </summary>
		private Size _MapSize = new Size(11, 11);
		[DefaultValue(typeof(Size), "11, 11")]
		[SortedCategory("Map Display", 1)]
		[DisplayName("Map Dimensions")]
		[Description("Size of map in tiles")]
		[XmlIgnore]
		public Size MapSize
		{
			get { return _MapSize; }
			set { UpdateSetting(ref _MapSize, value); }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("MapSize")]
		[System.ComponentModel.DefaultValue("11, 11")]
		public string XML_MapSize
		{
			// For an 11×11 size the converter gives "11, 11", which matches the declared default
			// text; the setter parses the text back and assigns it through MapSize, so
			// UpdateSetting still runs.
			get { return TypeDescriptor.GetConverter(typeof(Size)).ConvertToInvariantString(this.MapSize); }
			set { this.MapSize = (Size)TypeDescriptor.GetConverter(typeof(Size)).ConvertFromInvariantString(value); }
		}

		private bool _FogOfWar = true;
		[DefaultValue(true)]
		[SortedCategory("Map Display", 1)]
		[DisplayName("Fog of War")]
		[Description("Show explored map areas as greyed out when area is not visible")]
		public bool FogOfWar
		{
			get { return _FogOfWar; }
			set { UpdateSetting(ref _FogOfWar, value); }
		}

		private int _TileSize = 32;
		[DefaultValue(32)]
		[SortedCategory("Map Display", 1)]
		[DisplayName("Map Tile Size")]
		[Description("Tile Size in pixels. Used when FitMapToWindow=false")]
		public int TileSize
		{
			get { return _TileSize; }
			// Values below 1 are clamped, so 0 or -5 are stored as 1.
			set { UpdateSetting(ref _TileSize, Math.Max(1, value)); }
		}

		/// <summary>
		/// The field name differs from the property, but only the public property name is shown in
		/// the grid and written to XML.
		/// </summary>
		private bool _ScaleToMapToWindow = true;
		[DefaultValue(true)]
		[SortedCategory("Map Display", 1)]
		[DisplayName("Fit Map To Window")]
		[Description("Scales the map to fit the window (maintaining aspect ratio) if true, or uses the TileSize if false")]
		public bool ScaleMapToWindow
		{
			get { return _ScaleToMapToWindow; }
			set { UpdateSetting(ref _ScaleToMapToWindow, value); }
		}

		public enum ScaleQualities
		{
			Low,
			High
		}

		private ScaleQualities _ScaleQuality = ScaleQualities.High;
		[DefaultValue(ScaleQualities.High)]
		[SortedCategory("Map Display", 1)]
		[DisplayName("Scale Quality")]
		[Description("Quality of the graphics scaling")]
		public ScaleQualities ScaleQuality
		{
			get { return _ScaleQuality; }
			set { UpdateSetting(ref _ScaleQuality, value); }
		}

		private bool _ShowPlayerStats;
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
		/// Defaults to ImageAndText, unlike the knowledge window, whose default is Image.
		/// </summary>
		private ToolBarStyles _DisplayStyle = ToolBarStyles.ImageAndText;
		[System.ComponentModel.TypeConverter(typeof(EnumDescriptionConverter))]
		[DefaultValue(ToolBarStyles.ImageAndText)]
		[SortedCategory("ToolBar Display", 7)]
		[DisplayName("Display Style")]
		[Description("Icon and Text Display Style")]
		public ToolBarStyles DisplayStyle
		{
			get { return _DisplayStyle; }
			set { UpdateSetting(ref _DisplayStyle, value); }
		}

		private bool _ShowToolBar = true;
		[DefaultValue(true)]
		[SortedCategory("ToolBar Display", 7)]
		[DisplayName("Show Tool Bar")]
		[Description("Shows a toolbar for the window")]
		public bool ShowToolBar
		{
			get { return _ShowToolBar; }
			set { UpdateSetting(ref _ShowToolBar, value); }
		}

		private ToolBarLocations _Location = ToolBarLocations.Top;
		[DefaultValue(ToolBarLocations.Top)]
		[SortedCategory("ToolBar Display", 7)]
		[DisplayName("Location")]
		[Description("Toolbar Location")]
		public ToolBarLocations Location
		{
			get { return _Location; }
			set { UpdateSetting(ref _Location, value); }
		}
	}

	[DefaultProperty("Smoothing")]
	public class GameSettingsMapWindowExperimental : SettingsPage
	{
		public override string SettingsDefaultGroupName => "Map Window";
		public override string SettingsDefaultDisplayName => "Experimental";

		private bool _Smoothing;
		[DefaultValue(false)]
		[SortedCategory("Display", 1)]
		[DisplayName("Smoothing")]
		[Description("Use smoothing information for tile transitions")]
		public bool Smoothing
		{
			get { return _Smoothing; }
			set { UpdateSetting(ref _Smoothing, value); }
		}

		/// <summary>
		/// Declared as uint so the count cannot be negative; it defaults to 0 extra tiles.
		/// </summary>
		private uint _ExtraFOWTiles;
		[DefaultValue(typeof(uint), "0")]
		[SortedCategory("Map Display", 1)]
		[DisplayName("Extra FOW Tiles")]
		[Description("Number of extra Fog Of War tiles to border the map with")]
		public uint ExtraFOWTiles
		{
			get { return _ExtraFOWTiles; }
			set { UpdateSetting(ref _ExtraFOWTiles, value); }
		}
	}
}
