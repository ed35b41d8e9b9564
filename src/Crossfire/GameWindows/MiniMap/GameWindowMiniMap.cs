/*
 * Shows the game's map in a dockable window alongside a list of map snapshots, and lets the player
 * save, load, rename, delete or merge them. Index 0 of the list is the live entry, whose Map stays
 * null so painting and list drawing fall back to the game's current map; saved snapshots follow
 * it, newest first. When the map manager is about to clear the map, the live entry is frozen into
 * a snapshot and a fresh live entry is inserted above it. The list is then trimmed so it holds the
 * live entry plus at most SavedMapCount snapshots. Map-manager, setup and settings subscriptions
 * are attached and detached as the game instance and settings manager are added or removed.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Common.WinForms.ActionMenuHelper;

using Common.Utility;

using Crossfire;
using Crossfire.GameSettings;
using Crossfire.Properties;
using Crossfire.Utility;
using Crossfire.Utility.Controls;
using Crossfire.Utility.Forms;

using CrossfireCore.ServerInterface;
using CrossfireCore.ManagedObjects;
using System.ComponentModel.Composition;
using Common.Settings;
using Common.WinForms;
using Common.Drawing;
using IxriTo.WinForms.Controls;
using IxriTo.System.Extensions;
using CrossfireCore.ServerConfig;
using System.IO;
using System.Text.RegularExpressions;
using CrossfireCore.Managers;

#endregion

namespace Crossfire.GameWindows.MiniMap;

[Export(typeof(GameWindowBase))]
public partial class GameWindowMiniMap : GameWindow, IGameWindowMap {
    #region Action Menus

    /// <summary>
    /// Context menu for the map area; its selection callbacks always report the map control itself
    /// as selected, so the menu is available wherever the user clicks on the map.
    /// </summary>
    private GenericActionMenuHelper<SelectableControl, object> _controlActionHelper;
    /// <summary>
    /// Context menu for the snapshot list; the actions added in SetupActions act on the selected
    /// MiniMapEntry.
    /// </summary>
    private ListBoxActionMenuHelper<MiniMapEntry> _listBoxActionHelper;

    #endregion

    /// <summary>
    /// Assigned when a settings manager is added and reset to null on removal, so settings-driven
    /// trimming and the list toggle only work while a settings manager is attached.
    /// </summary>
    private GameSettingsMiniMapDisplay gsMiniMapDisplay = null;

    /// <summary>
    /// Pixel margin removed from each side of the map control before drawing; a 414x361 display
    /// rectangle becomes 408x355 starting at (3,3).
    /// </summary>
    public const int MapControlOffset = 3;

    public GameWindowMiniMap() {
        InitializeComponent();

        GameInstanceChanged += GameWindow_GameInstanceChanged;
        SettingsManagerChanged += GameWindow_SettingsManagerChanged;

        #region Setup Action Menu

        _controlActionHelper = new GenericActionMenuHelper<SelectableControl, object>( mapControl1 );

        _controlActionHelper.GetIsItemSelected += delegate ( object s, GenericActionMenuHelper<SelectableControl, object>.IsItemSelectedEventArgs e ) {
            e.IsItemSelected = true;
        };
        _controlActionHelper.GetSelectedItem += delegate ( object s, GenericActionMenuHelper<SelectableControl, object>.SelectedItemEventArgs e ) {
            e.SelectedItem = mapControl1;
        };

        _listBoxActionHelper = new ListBoxActionMenuHelper<MiniMapEntry>( lbSavedMaps );

        // Must run after both helpers exist, because the actions are added to the list helper.
        SetupActions();

        #endregion

        RegisterToolbar( tsMiniMap, true, "MiniMapToolbar" );
    }

    #region Tooltip Overrides

    public override Image ToolMenuImage => Resources.AnalyzeTrace_16x;

    #endregion

    #region Toolbar

    public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.Image;

    #endregion

    #region Setting Overrides

    protected override IEnumerable<SettingsPage> SettingsPages => [ gsMiniMapDisplay ];

    #endregion

    #region Custom Settings Pages

    protected override ToolbarSettingsPage CustomToolbarSettingsPage => new MiniMapToolbarSettingsPage();

    #endregion

    #region Apply Theme Overrides

    /// <summary>
    /// The theme overrides add the map control, the list, the toolbar and both context menus to
    /// what the base class already themes.
    /// </summary>
    protected override IEnumerable<Control> ApplyThemeBackgroundColour => base.ApplyThemeBackgroundColour.Concat( [
        mapControl1, lbSavedMaps
    ] );
    protected override IEnumerable<Control> ApplyThemeForegroundColour => base.ApplyThemeForegroundColour.Concat( [
        mapControl1, lbSavedMaps
    ] );
    protected override IEnumerable<Control> ApplyThemeFont => base.ApplyThemeFont.Concat( [
        mapControl1, lbSavedMaps
    ] );
    protected override IEnumerable<ToolStrip> ApplyThemeToolStrip => base.ApplyThemeToolStrip
        .Concat( tsMiniMap )
        .Concat( _controlActionHelper.ActionMenu )
        .Concat( _listBoxActionHelper.ActionMenu );

    #endregion

    #region  Events

    #region Game Window

    private void GameWindow_GameInstanceChanged( object sender, InstanceChangedEventArgs<GameInstance> e ) {
        switch( e.Type ) {
            case ChangeTypes.Adding:
                e.Instance.MapManager.BeforeMapClear += MapManager_BeforeMapClear;
                e.Instance.MapManager.AfterNewMap += MapManager_AfterNewMap;
                e.Instance.MapManager.AfterMapUpdated += MapManager_AfterMapUpdated;
                e.Instance.ServerToClient.Setup += ServerToClient_Setup;
                // Only claims the instance's map window slot if no other window holds it, and the
                // removal branch only releases it if this window is the holder.
                if( e.Instance.MapWindow == null ) {
                    e.Instance.MapWindow = this;
                }

                // Seeds the list with the live entry so index 0 exists before any snapshot is
                // added.
                if( lbSavedMaps.Items.Count == 0 ) {
                    AddCurrentMap();
                    lbSavedMaps.SelectedIndex = 0;
                }

                break;
            case ChangeTypes.Removing:
                e.Instance.MapManager.BeforeMapClear -= MapManager_BeforeMapClear;
                e.Instance.MapManager.AfterNewMap -= MapManager_AfterNewMap;
                e.Instance.MapManager.AfterMapUpdated -= MapManager_AfterMapUpdated;
                e.Instance.ServerToClient.Setup -= ServerToClient_Setup;
                if( e.Instance.MapWindow == this ) {
                    e.Instance.MapWindow = null;
                }

                break;
        }
    }
    private void GameWindow_SettingsManagerChanged( object sender, InstanceChangedEventArgs<SettingsManager> e ) {
        switch( e.Type ) {
            case ChangeTypes.Adding:
                // Binds the toolbar toggle's Checked state to ShowSavedMaps, so clicking the
                // button changes the setting and SettingChanged then shows or hides the list.
                gsMiniMapDisplay = e.Instance.RequestSettingsPage<GameSettingsMiniMapDisplay>( "minimapdisplay" );
                gsMiniMapDisplay.SettingChanged += Settings_SettingsChanged;

                gsMiniMapDisplay.BindSetting( tsbToggleMapList, nameof( tsbToggleMapList.Checked ), nameof( GameSettingsMiniMapDisplay.ShowSavedMaps ) );
                break;
            case ChangeTypes.Removing:
                gsMiniMapDisplay.UnbindSetting( tsbToggleMapList, nameof( tsbToggleMapList.Checked ), nameof( GameSettingsMiniMapDisplay.ShowSavedMaps ) );

                gsMiniMapDisplay.SettingChanged -= Settings_SettingsChanged;
                gsMiniMapDisplay = null;
                break;
        }
    }

    private void Settings_SettingsChanged( object sender, SettingChangedEventArgs e ) {
        if( sender == gsMiniMapDisplay ) {
            switch( e.SettingName ) {
                case nameof( GameSettingsMiniMapDisplay.SavedMapCount ): {
                    // Removes entries from the end while the last index exceeds SavedMapCount;
                    // with 7 entries and SavedMapCount 4, indexes 6 and 5 go, leaving the live
                    // entry plus 4 snapshots. The i > 0 bound means the live entry always
                    // survives, even at a count of 0.
                    for( int i = lbSavedMaps.Items.Count - 1; i > gsMiniMapDisplay.SavedMapCount && i > 0; i-- ) {
                        lbSavedMaps.Items.RemoveAt( i );
                    }
                    break;
                }
                case nameof( GameSettingsMiniMapDisplay.ShowSavedMaps ): {
                    // The map control fills the remaining space, so it is repainted when the list
                    // appears or disappears.
                    lbSavedMaps.Visible = gsMiniMapDisplay.ShowSavedMaps;
                    mapControl1.Invalidate();
                    break;
                }
            }
        }
    }

    protected override void ClearGameWindow( ClearTypeFlags ClearTypes ) {
        mapControl1.Invalidate();

        // Only a server-level clear discards the snapshots; other clear types just repaint.
        if( ClearTypes.HasFlag( ClearTypeFlags.Server ) ) {
            ClearSavedMaps();
        }
    }

    #endregion

    #region Map Manager

    private void MapManager_AfterMapUpdated( object sender, EventArgs e ) {
        mapControl1.Invalidate();
    }

    #endregion

    #region Server to Client

    private void ServerToClient_Setup( object sender, MessageHandler.SetupEventArgs e ) {
        // Only the faceset setup reply changes the tile size used for drawing; the value is the
        // numeric ID of an image set listed in the server's image info.
        if( e.SetupCommand == "faceset" ) {
            if( !int.TryParse( e.SetupValue, out int facesetID ) ) {
                return;
            }

            ReplyInfo.ImageSet imageSet = gameInstance?.Info?.ImageInfo?.ImageSets?.FirstOrDefault( x => x.ID == facesetID );
            if (imageSet == null) {
                return;
            }

            // Accepts a geometry such as "32x32" or " 32 X 32 "; group 1 becomes the tile width
            // and group 2 the tile height. Any other format, an unknown ID or a non-numeric value
            // leaves the current tile size unchanged.
            Match geometryMatch = Regex.Match( imageSet.Geometry, @"^\s*(\d+)\s*[xX]\s*(\d+)\s*$" );
            if( !geometryMatch.Success ) {
                return;
            }

            // These are static, so the new size applies to every drawing done through
            // MapObjectDrawer, not just this window.
            MapObjectDrawer.SingleTileWidth = int.Parse( geometryMatch.Groups[1].Value );
            MapObjectDrawer.SingleTileHeight = int.Parse( geometryMatch.Groups[2].Value );
            mapControl1.Invalidate();
        }
    }

    #endregion

    #endregion

    #region Private Methods

    #region Events

    #region Window Events

    private void GameWindowMap_SizeChanged( object sender, EventArgs e ) {
        mapControl1.Invalidate();
    }

    #endregion

    #region Map Objects

    private void mapControl_Paint( object sender, PaintEventArgs e ) {
        MapObject mapObject = null;

        // A selected snapshot is drawn as stored; the live entry has a null Map, so it falls
        // through to the game's current map, as does having nothing selected.
        if( lbSavedMaps.SelectedIndex != -1 ) {
            if( lbSavedMaps.SelectedItem is MiniMapEntry entry ) {
                mapObject = entry.Map;
            }
        }
        if( mapObject == null ) {
            mapObject = gameInstance.MapManager.MapObject;
        }
        if( mapObject.IsEmpty ) {
            return;
        }

        Rectangle size = mapControl1.DisplayRectangle;
        size.Inflate( -MapControlOffset, -MapControlOffset );
        // The callback passed to Draw invalidates the control, requesting another paint whenever
        // the drawer calls it.
        MapObjectDrawer.Draw( e.Graphics, e.ClipRectangle, size, gameInstance.FaceManager, gameInstance.AnimationManager, mapObject, i => {
            mapControl1.Invalidate();
        } );
    }

    private void MapManager_BeforeMapClear( object sender, EventArgs e ) {
        // Runs before the clear, so the map still holds the content that is about to be lost; an
        // empty map produces no snapshot.
        MapObject map = gameInstance.MapManager.MapObject;
        if( map.IsEmpty ) {
            return;
        }

        // The list is only touched through UIThread because the map manager may raise this event
        // off the UI thread.
        lbSavedMaps.UIThread( delegate () {
            if( lbSavedMaps.Items.Count == 0 ) {
                AddCurrentMap();
                lbSavedMaps.SelectedIndex = 0;
            }
            var entry = lbSavedMaps.Items[0] as MiniMapEntry;
            // Setting Name always marks ModifiedName, so after this stamp the entry counts as
            // named and is never restamped.
            if( !entry.ModifiedName ) {
                entry.Name = DateTime.Now.ToString( "MM-dd H-mm-ss" );
            }
            // The live entry becomes a snapshot by getting its own saved copy of the map instead
            // of the null that tracks the current map.
            entry.Map = map.SaveMap();

            // Inserts a fresh live entry at index 0, pushing the new snapshot to index 1, then
            // trims to the configured count.
            AddCurrentMap();
            lbSavedMaps.SelectedIndex = 0;
            mapControl1.Invalidate();

            for( int i = lbSavedMaps.Items.Count - 1; i > gsMiniMapDisplay.SavedMapCount && i > 0; i-- ) {
                lbSavedMaps.Items.RemoveAt( i );
            }

        } );

    }
    private void MapManager_AfterNewMap( object sender, DataObjectManager<MapObject>.DataUpdatedEventArgs e ) {
    }

    private bool MergeMapToCurrentMap( MiniMapEntry entry ) {
        if( entry == null || entry.Map == null ) {
            return false;
        }

        int offsetX;
        int offsetY;

        MapObject currentMap = gameInstance.MapManager.MapObject;
        // CompareMaps must find an alignment first; its offsets are then shifted by the difference
        // in minimum coordinates before merging. With offsetX 5, entry.Map.MinX -2 and
        // currentMap.MinX 3, the merge offset is 5 + 2 + 3 = 10.
        if( !MapObjectMerger.CompareMaps( currentMap, entry.Map, out offsetX, out offsetY ) ) {
            return false;
        }

        if( !MapObjectMerger.MergeMap( currentMap, entry.Map, offsetX - entry.Map.MinX + currentMap.MinX, offsetY - entry.Map.MinY + currentMap.MinY ) ) {
            return false;
        }

        gameInstance.MessageManager.AddClientMessage( "Recalled saved map " + entry.Name, CrossfireCore.NewClient.MsgSubTypeClient.Notice );

        // The live entry takes the snapshot's name only while it still has its default name;
        // snapshots made by BeforeMapClear or loaded from file already count as named.
        MiniMapEntry dstEntry = lbSavedMaps.Items[0] as MiniMapEntry;
        if( !dstEntry.ModifiedName && entry.ModifiedName ) {
            dstEntry.Name = entry.Name;
        }

        lbSavedMaps.UIThread( delegate () {
            // A merged snapshot is removed because its content now lives in the current map.
            lbSavedMaps.Items.Remove( entry );
        } );

        return true;
    }

    /// <summary>
    /// New entries start with Map null and the name "Current Map", which is what makes index 0
    /// track the live map.
    /// </summary>
    private void AddCurrentMap() {
        lbSavedMaps.UIThread( delegate () {
            lbSavedMaps.Items.Insert( 0, new MiniMapEntry() );
        } );
    }

    private void ClearSavedMaps() {
        lbSavedMaps.UIThread( delegate () {
            lbSavedMaps.BeginUpdate();

            // Stops at index 1, so the live entry is kept and only snapshots are removed;
            // BeginUpdate and EndUpdate wrap the removals so the list redraws once.
            for( int i = lbSavedMaps.Items.Count - 1; i > 0; i-- ) {
                lbSavedMaps.Items.RemoveAt( i );
            }

            lbSavedMaps.EndUpdate();
        } );
    }

    #endregion

    #region Control

    private void lbMaps_SelectedIndexChanged( object sender, EventArgs e ) {
        mapControl1?.Invalidate();
    }

    private void lbSavedMaps_DrawItem( object sender, DrawItemEventArgs e ) {
        if( e.Index == -1 ) {
            return;
        }

        ListBox list = sender as ListBox;
        if( list == null ) {
            return;
        }

        MiniMapEntry entry = list.Items[e.Index] as MiniMapEntry;
        if( entry == null ) {
            return;
        }

        MapObject map = entry.Map;
        // The live entry has no stored map, so its row describes the current map.
        if( map == null ) {
            map = gameInstance.MapManager.MapObject;
        }

        // The name is drawn in the top 60 percent of the 40-pixel row and the map size in the
        // remainder.
        Rectangle primaryBounds = e.Bounds.SliceTopPercent( 0.6f, out Rectangle secondaryBounds );

        string name = entry.Name ?? "";
        string size = $"{map.Width}x{map.Height}";

        gsThemeWindow.DrawThemedBackground( list, e );
        Color foreColour = gsThemeWindow.GetThemedForegroundColour( list, e );

        using( var sf = new StringFormat() {
            Alignment = StringAlignment.Near,
            LineAlignment = StringAlignment.Center
        } ) {
            e.DrawString( name, primaryBounds, foreColor: foreColour, stringFormat: sf );
            // The size line is only drawn for snapshots, never for the live entry at index 0.
            if( e.Index > 0 ) {
                e.DrawString( size, secondaryBounds, foreColor: gsThemeWindow.SecondaryForegroundColour, stringFormat: sf );
            }
        }
    }

    #region Action Menu

    private void SetupActions() {

        _listBoxActionHelper.AddAction( "Rename Map",
            Resources.Rename_16x,
            delegate ( MiniMapEntry map ) {
                // Renames from the context menu or a double-click; a blank or unchanged result
                // leaves the name as is, and the stored name is trimmed.
                string newName = FormPromptString.PromptString( this, "Rename Map", map.Name );
                if( string.IsNullOrWhiteSpace( newName ) ) {
                    return;
                }
                if( newName == map.Name ) {
                    return;
                }

                map.Name = newName.Trim();
                lbSavedMaps.Invalidate();
            },
            ActionShortcuts.DoubleLeftClick
        );

        _listBoxActionHelper.AddSeparator();

        _listBoxActionHelper.AddAction( "Merge Map (SLOW)",
            Resources.Merge_16x,
            delegate ( MiniMapEntry map ) {
                // The merge and delete actions check the list's selected index rather than the
                // entry passed in, and both refuse index 0, the live map.
                if( lbSavedMaps.SelectedIndex == 0 ) {
                    MessageBox.Show( this, "Unable to merge current map", "Crossfire DockWindow Client", MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return;
                }

                if( lbSavedMaps.Items[lbSavedMaps.SelectedIndex] is MiniMapEntry entry ) {
                    if( !MergeMapToCurrentMap( entry ) ) {
                        MessageBox.Show( this, "Unable to merge " + entry.Name + " into current map", "Crossfire DockWindow Client", MessageBoxButtons.OK, MessageBoxIcon.Error );
                        return;
                    }
                }
            }
        );

        _listBoxActionHelper.AddSeparator();

        _listBoxActionHelper.AddAction( "Delete Map",
            Resources.Cancel_16x,
            delegate ( MiniMapEntry map ) {
                if( lbSavedMaps.SelectedIndex == 0 ) {
                    MessageBox.Show( this, "Unable to delete current map", "Crossfire DockWindow Client", MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return;
                }

                lbSavedMaps.Items.RemoveAt( lbSavedMaps.SelectedIndex );
            }
        );

        _listBoxActionHelper.AddAction( "Clear All Saved Maps",
            Resources.DeleteAllRows_16x,
            delegate ( MiniMapEntry map ) {
                // Removes every snapshot but keeps the live entry, the same as the toolbar button.
                ClearSavedMaps();
            }
        );
    }

    #endregion

    #endregion

    #endregion

    #region Tool Strip

    private void tsbClearSavedMaps_Click( object sender, EventArgs e ) {
        ClearSavedMaps();
    }

    private void tsbRenameMap_Click( object sender, EventArgs e ) {
        if( lbSavedMaps.SelectedIndex == -1
         || lbSavedMaps.SelectedItem is not MiniMapEntry entry ) {
            MessageBox.Show( this, "No map selected", "Crossfire DockWindow Client", MessageBoxButtons.OK, MessageBoxIcon.Error );
            return;
        }

        string newName = FormPromptString.PromptString( this, "Rename Map", entry.Name );
        if( string.IsNullOrWhiteSpace( newName ) ) {
            return;
        }
        // The comparison is made before trimming, so a name that differs only by surrounding
        // spaces is still assigned, in trimmed form.
        if( newName == entry.Name ) {
            return;
        }

        entry.Name = newName.Trim();
        lbSavedMaps.Invalidate();
    }

    private void tsbLoadMap_Click( object sender, EventArgs e ) {
        using( OpenFileDialog dlg = new OpenFileDialog() {
            Filter = "maps (*.cfmap)|*.cfmap",
            Multiselect = true
        } ) {
            if( dlg.ShowDialog() != DialogResult.OK ) {
                return;
            }

            // Each file is loaded independently; a file that fails to deserialize shows an error
            // and the loop moves on to the next one.
            foreach( string file in dlg.FileNames ) {
                try {
                    MiniMapEntry entry = new MiniMapEntry {
                        Name = Path.GetFileNameWithoutExtension( file ),
                        Map = XmlHelper.XmlToObject<MapObject>( file )
                    };

                    // Guarantees a live entry at index 0 so the loaded map can go at index 1,
                    // directly below it and above older snapshots.
                    if( lbSavedMaps.Items.Count == 0 ) {
                        AddCurrentMap();
                    }
                    if( lbSavedMaps.Items.Count == 1 ) {
                        lbSavedMaps.Items.Add( entry );
                    }
                    else {
                        lbSavedMaps.Items.Insert( 1, entry );
                    }

                    // Selects and paints the newly loaded map, then trims the oldest snapshots
                    // beyond SavedMapCount.
                    lbSavedMaps.SelectedIndex = 1;
                    mapControl1.Invalidate();

                    for( int i = lbSavedMaps.Items.Count - 1; i > gsMiniMapDisplay.SavedMapCount && i > 0; i-- ) {
                        lbSavedMaps.Items.RemoveAt( i );
                    }
                }
                catch( Exception ex ) {
                    string error = ex.Message;
                    MessageBox.Show( this, "Failed to load map", "Crossfire DockWindow Client", MessageBoxButtons.OK, MessageBoxIcon.Error );
                }
            }
        }
    }

    private void tsbSaveMap_Click( object sender, EventArgs e ) {
        if( lbSavedMaps.SelectedIndex == -1
         || lbSavedMaps.SelectedItem is not MiniMapEntry entry ) {
            MessageBox.Show( this, "No map selected", "Crossfire DockWindow Client", MessageBoxButtons.OK, MessageBoxIcon.Error );
            return;
        }

        // Saving the live entry writes the game's current map, since that entry stores no map of
        // its own.
        MapObject map = entry.Map ?? gameInstance.MapManager.MapObject;

        using( SaveFileDialog dlg = new SaveFileDialog() {
            Filter = "maps (*.cfmap)|*.cfmap",
            FileName = entry.Name + ".cfmap"
        } ) {
            if( dlg.ShowDialog() != DialogResult.OK ) {
                return;
            }

            try {
                XmlHelper.ObjectToXml<MapObject>( map, dlg.FileName );
            }
            catch( Exception ex ) {
                string error = ex.Message;
                MessageBox.Show( this, "Failed to save map", "Crossfire DockWindow Client", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }
    }

    private void tsbDeleteMap_Click( object sender, EventArgs e ) {
        if( lbSavedMaps.SelectedIndex == -1
         || lbSavedMaps.SelectedIndex == 0 ) {
            MessageBox.Show( this, "Unable to delete current map", "Crossfire DockWindow Client", MessageBoxButtons.OK, MessageBoxIcon.Error );
            return;
        }

        lbSavedMaps.Items.RemoveAt( lbSavedMaps.SelectedIndex );
    }

    private void tsbMerge_Click( object sender, EventArgs e ) {
        if( lbSavedMaps.SelectedIndex == -1
         || lbSavedMaps.SelectedIndex == 0 ) {
            MessageBox.Show( this, "Unable to merge current map", "Crossfire DockWindow Client", MessageBoxButtons.OK, MessageBoxIcon.Error );
            return;
        }

        // MergeMapToCurrentMap returns false for a missing map, no matching alignment or a failed
        // merge; all three give the same error message.
        if( lbSavedMaps.Items[lbSavedMaps.SelectedIndex] is MiniMapEntry entry ) {
            if( !MergeMapToCurrentMap( entry ) ) {
                MessageBox.Show( this, "Unable to merge " + entry.Name + " into current map", "Crossfire DockWindow Client", MessageBoxButtons.OK, MessageBoxIcon.Error );
                return;
            }
        }
    }

    #endregion

    #endregion

    #region IGameWindowMap

    /// <summary>
    /// Explicit implementation that forwards to the control's own Focus, so callers holding the
    /// interface get the focus result.
    /// </summary>
    bool IGameWindowMap.Focus() {
        return Focus();
    }

    #endregion

    #region MiniMapEntry

    /// <summary>
    /// One row in the snapshot list: a display name plus an optional stored map, where a null Map
    /// means the entry follows the live game map.
    /// </summary>
    private class MiniMapEntry {
        private string _Name = "Current Map";

        public string Name {
            get => _Name;
            set {
                _Name = value;
                // Any assignment, even of the same text, marks the name as chosen, which stops
                // BeforeMapClear from replacing it with a timestamp.
                ModifiedName = true;
            }
        }

        public bool ModifiedName { get; private set; } = false;
        public MapObject Map { get; set; } = null;

        public override string ToString() {
            // Returns the name, used by the list as the entry's text wherever it needs one.
            return Name;
        }

    }

    #endregion
}
