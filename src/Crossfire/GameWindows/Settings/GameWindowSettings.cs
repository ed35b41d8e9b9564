/*
 * Lets the user browse and edit all settings pages: a list on the left groups the pages by group
 * name, and picking one puts that page object into the property grid on the right. The list is
 * filled in OnShown, from SettingsDisplay or, when that is unset, from the settings manager. A
 * context menu resets the selected property to its default. The splitter position is saved and
 * restored with the window layout, and a loaded value is kept pending for when the window is too
 * narrow to apply it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using System.ComponentModel.Composition;

using Crossfire.GameSettings;
using Common.Settings;
using Common.WinForms;
using Crossfire.Properties;
using WeifenLuo.WinFormsUI.Docking;

namespace Crossfire.GameWindows.Settings
{
  [Export(typeof(GameWindowBase))]
  public partial class GameWindowSettings : GameWindowBase
  {
    /// <summary>
    /// Splitter position set by InitializeComponent, used by ResetCustomLayout.
    /// </summary>
    private int _defaultSplitterDistance;
    /// <summary>
    /// Splitter position from a loaded layout still waiting to be applied; 0 means nothing is
    /// pending.
    /// </summary>
    private int _layoutSplitterDistance;

    /// <summary>
    /// Display Setup
    /// </summary>
    public IEnumerable<SettingsPageDisplay> SettingsDisplay { get; set; }

    public GameWindowSettings()
    {
      InitializeComponent();
      _defaultSplitterDistance = splitContainer1.SplitterDistance;
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      // Modifiers are masked off, so Shift+Escape also matches. Escape closes the window only when
      // no game instance is attached; otherwise the key goes on to normal handling.
      if((keyData & Keys.KeyCode) ==Keys.Escape)
      {
        if (gameInstance == null)
        {
          Close();
          return true;
        }
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }
    
    public override Image ToolMenuImage => Resources.SettingsOutline_16x;

    public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.Image;

    public override MenuDisplayLocations MenuDisplayLocation => MenuDisplayLocations.Options;

    public override IEnumerable<Control> DefaultKeyboardHandling
    {
      get
      {
        return new Control[] { pgSettings };
      }
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      if (SettingsDisplay == null) SettingsDisplay = settingsManager?.SettingsDisplay;
      if (SettingsDisplay == null) return;

      // Distinct keeps first-seen order, so groups appear in the order their pages are listed;
      // each group's key and header are both its name.
      var LVGroups = (from p in SettingsDisplay select p.SettingsGroupName).Distinct().ToArray();

      foreach (var g in LVGroups)
      {
        lvSettings.Groups.Add(g, g);
      }

      foreach (var setting in SettingsDisplay)
      {
        ListViewItem item = lvSettings.Items.Add(setting.SettingsDisplayName);
        // The page object is kept in Tag so selecting the item can hand it straight to the grid.
        item.Tag = setting.SettingsPage;
        item.Group = lvSettings.Groups[setting.SettingsGroupName];
      }

      // Selecting the first item raises SelectedIndexChanged, which shows that page in the grid.
      lvSettings.Items[0].Selected = true;
    }

    protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
    {
      base.SetBoundsCore(x, y, width, height, specified);
      lvSettings.AutoResizeLastColumn();
    }

    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
      lvSettings.AutoResizeLastColumn();
      // A layout is read while the window is still docked narrow, which cuts the splitter down;
      // the distance it holds is set again once the window is wide enough.
      if (_layoutSplitterDistance > 0 && splitContainer1.Width - splitContainer1.SplitterWidth - splitContainer1.Panel2MinSize >= _layoutSplitterDistance)
      {
        // With the default 4-pixel splitter and 25-pixel Panel2MinSize, a width of 514 leaves 514
        // - 4 - 25 = 485, so a saved 300 is applied and the pending value cleared; at a width of
        // 250 only 221 is free and it keeps waiting.
        splitContainer1.SplitterDistance = _layoutSplitterDistance;
        _layoutSplitterDistance = 0;
      }
    }

    private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
    {
      lvSettings.AutoResizeLastColumn();
    }

    private void lvSettings_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The event also fires when the old item is deselected and nothing is selected yet; that
      // case is ignored so the grid keeps its current page.
      if (lvSettings.SelectedItems.Count == 0) return;
      pgSettings.SelectedObject = lvSettings.SelectedItems[0].Tag;
    }

    private bool CanReset()
    {
      var selected = pgSettings.SelectedGridItem;
      if (selected == null) return false;
      // Category rows and other non-property rows cannot be reset.
      if (selected.GridItemType != GridItemType.Property) return false;
      var context = selected as ITypeDescriptorContext;
      if (context == null) return false;
      // The descriptor decides; for properties carrying DefaultValue this is true when the current
      // value differs from the default.
      return selected.PropertyDescriptor.CanResetValue(context.Instance);
    }

    private void cmsReset_Opening(object sender, CancelEventArgs e)
    {
      // Cancelling keeps the menu from appearing at all when there is nothing to reset.
      if (!CanReset()) e.Cancel = true;
    }

    private void resetToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (CanReset()) pgSettings.ResetSelectedProperty();
    }

    private void pgSettings_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
      // Refresh re-reads every value, so a setter that stores something other than what was typed,
      // such as TileSize turning 0 into 1, is shown as stored.
      pgSettings.Refresh();
    }

    protected override void InterfaceSettingsChanged(GameSettingsInterface InterfaceSettings, SettingChangedEventArgs e)
    {
      // The base handler runs first; setting names not listed below are left to it alone.
      base.InterfaceSettingsChanged(InterfaceSettings, e);
      switch (e.SettingName)
      {
        case "BackgroundColour":
          lvSettings.BackColor = InterfaceSettings.BackgroundColour;
          // Grid lines are drawn 3% darker than the background so they stay visible.
          pgSettings.LineColor = ControlPaint.Dark(InterfaceSettings.BackgroundColour, 0.03f);
          pgSettings.HelpBackColor = InterfaceSettings.BackgroundColour;
          pgSettings.ViewBackColor = InterfaceSettings.BackgroundColour;
          break;
        case "ForegroundColour":
          lvSettings.ForeColor = InterfaceSettings.ForegroundColour;
          pgSettings.HelpForeColor = InterfaceSettings.ForegroundColour;
          pgSettings.ViewForeColor = InterfaceSettings.ForegroundColour;
          break;
        case "Font":
          lvSettings.Font = InterfaceSettings.Font;
          pgSettings.Font = InterfaceSettings.Font;
          break;
        case "Theme":
          DockPanel.Theme.ApplyTo(cmsReset);
          break;
      }
    }

    public override string SaveCustomLayout()
    {
      // The layout string is only the splitter distance as a decimal number, read back by
      // LoadCustomLayout.
      return splitContainer1.SplitterDistance.ToString();
    }

    public override void LoadCustomLayout(string layout)
    {
      int n;
      // Text that is not an integer is ignored and the current splitter position stays.
      if (int.TryParse(layout, out n))
      {
        // Also kept as pending, since the splitter can be cut down while the window is still
        // narrow; OnSizeChanged applies it again once there is room.
        splitContainer1.SplitterDistance = _layoutSplitterDistance = n;
      }
    }

    public override void ResetCustomLayout()
    {
      // Also overwrites any pending loaded value, so a later resize does not bring the loaded
      // position back.
      splitContainer1.SplitterDistance = _layoutSplitterDistance = _defaultSplitterDistance;
    }
  }
}
