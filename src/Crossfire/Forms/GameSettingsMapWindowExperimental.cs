/*
 * Holds two experimental map window switches, Fog of War and Smoothing, as the "Experimental" page
 * under "Map Window"; both default to off and are stored through UpdateSetting like the other
 * settings pages.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;

using Common.Settings;
using Common.WinForms;

namespace Crossfire.Forms
{
  [DefaultProperty("FogOfWar")]
  public class GameSettingsMapWindowExperimental : SettingsPage
  {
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
        return "Experimental";
      }
    }

    /// <summary>
    /// The initial value must stay equal to the DefaultValue below for reset and serialization to
    /// treat off as the default.
    /// </summary>
    private bool _FogOfWar = false;

    [DefaultValue(false)]
    [SortedCategory("Display", 1)]
    [DisplayName("Fog of War")]
    public bool FogOfWar
    {
      get { return _FogOfWar; }
      set { UpdateSetting(ref _FogOfWar, value); }
    }

    private bool _Smoothing = false;

    [DefaultValue(false)]
    [SortedCategory("Display", 1)]
    [DisplayName("Smoothing")]
    public bool Smoothing
    {
      get { return _Smoothing; }
      set { UpdateSetting(ref _Smoothing, value); }
    }


  }
}
