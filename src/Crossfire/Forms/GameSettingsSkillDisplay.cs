/*
 * Holds the skill window's toolbar options as the "General" page under the "Skill Window" group:
 * whether the toolbar is shown, whether it shows icons, text or both, and where it sits. Each
 * setter stores through UpdateSetting, and each DefaultValue matches its field initialiser so the
 * grid can reset a changed value.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;

using Common.Settings;
using Common.WinForms;
using Crossfire.GameSettings;

namespace Crossfire.Forms
{
  [DefaultProperty("DisplayStyle")]
  public class GameSettingsSkillDisplay : SettingsPage
  {
    public override string SettingsDefaultGroupName
    {
      get
      {
        return "Skill Window";
      }
    }

    public override string SettingsDefaultDisplayName
    {
      get
      {
        return "General";
      }
    }

    /// <summary>
    /// Determines if the window should display its ToolBar
    /// </summary>
    private bool _ShowToolBar = true;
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
    /// Determines the Image/Text display of the ToolBar
    /// </summary>
    private ToolBarStyles _DisplayStyle = ToolBarStyles.ImageAndText;
    /// <summary>
    /// Values are listed in the grid through EnumDescriptionConverter; the default is icons with
    /// text.
    /// </summary>
    [DefaultValue(ToolBarStyles.ImageAndText)]
    [TypeConverter(typeof(EnumDescriptionConverter))]
    [DisplayName("Display Style")]
    [Description("Icon and Text Display Style")]
    [SortedCategory("ToolBar Display", 7)]
    public ToolBarStyles DisplayStyle
    {
      get { return _DisplayStyle; }
      set { UpdateSetting(ref _DisplayStyle, value); }
    }

    /// <summary>
    /// Determines the location of the ToolBar
    /// </summary>
    private ToolBarLocations _Location = ToolBarLocations.Top;
    /// <summary>
    /// All three properties share the ToolBar Display category, so the grid shows them together.
    /// </summary>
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
