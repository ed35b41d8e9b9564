using System;
using System.Collections.Generic;
using CrossfireCore.ManagedObjects;
using CrossfireCore.ServerInterface;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// Keeps the map the server sends (newmap, map2) as a MapObject in world coordinates: a cell
    /// of the view is at the view's origin plus its view position, and map2 scrolls move the
    /// origin. A cell that leaves the view or is cleared keeps its faces but is no longer Visible;
    /// a cleared cell that gets faces again drops its old ones. newmap (and a disconnect) puts a
    /// new MapObject in place, between BeforeMapClear and AfterNewMap; the end of each map2
    /// raises AfterMapUpdated.
    /// </summary>
    public class MapDataManager : DataObjectManager<MapObject>
    {
        public event EventHandler<EventArgs> BeforeMapClear;
        public event EventHandler<DataUpdatedEventArgs> AfterNewMap;
        public event EventHandler<EventArgs> AfterMapUpdated;

        public MapObject MapObject { get; private set; } = new MapObject();

        /// <summary>
        /// The smoothing face of each face the smooth command names.
        /// </summary>
        public Dictionary<int, int> SmoothFaces { get; } = new Dictionary<int, int>();

        private int _OriginX, _OriginY;
        private int _ViewWidth = ServerConfig.Config.MAP_CLIENT_X_DEFAULT, _ViewHeight = ServerConfig.Config.MAP_CLIENT_Y_DEFAULT;
        private bool _Cleared;

        public MapDataManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
            : base(Connection, Builder, Handler)
        {
            Handler.Setup += Handler_Setup;
            Handler.NewMap += (s, e) => NewMap();
            Handler.MapEnd += (s, e) => AfterMapUpdated?.Invoke(this, EventArgs.Empty);
            Handler.MapScroll += Handler_MapScroll;
            Handler.MapBeginLocation += (s, e) => _Cleared = false;
            Handler.MapClear += Handler_MapClear;
            Handler.MapClearLayer += (s, e) => SetLayer(e.X, e.Y, e.Layer, new MapLayer());
            Handler.MapFace += (s, e) => SetLayer(e.X, e.Y, e.Layer, new MapLayer { Face = e.Face, SmoothLevel = e.Smooth });
            Handler.MapAnimation += (s, e) => SetLayer(e.X, e.Y, e.Layer, new MapLayer { Face = e.Animation, IsAnimation = true,
                AnimationType = (AnimationTypes)e.AnimationType, AnimationSpeed = e.AnimationSpeed, SmoothLevel = e.Smooth });
            Handler.MapDarkness += (s, e) => GetViewCell(e.X, e.Y).Darkness = e.Darkness;
            Handler.Smooth += (s, e) => SmoothFaces[e.Smooth] = (int)e.SmoothFace;
            Connection.OnStatusChanged += (s, e) =>
            {
                if (e.Status == ConnectionStatuses.Disconnected)
                {
                    SmoothFaces.Clear();
                    NewMap();
                }
            };
        }

        private void Handler_Setup(object sender, MessageHandler.SetupEventArgs e)
        {
            string[] size = e.SetupValue.Split('x');
            if (e.SetupCommand == "mapsize" && size.Length == 2 && int.TryParse(size[0], out int width) && int.TryParse(size[1], out int height))
            {
                _ViewWidth = width;
                _ViewHeight = height;
            }
        }

        private void NewMap()
        {
            BeforeMapClear?.Invoke(this, EventArgs.Empty);
            MapObject = new MapObject();
            _OriginX = _OriginY = 0;
            AfterNewMap?.Invoke(this, new DataUpdatedEventArgs { Data = MapObject });
        }

        private void Handler_MapScroll(object sender, MessageHandler.MapLocationEventArgs e)
        {
            _OriginX += e.X;
            _OriginY += e.Y;
            foreach (MapCell cell in MapObject.Cells)
            {
                if (cell.WorldX < _OriginX || cell.WorldX >= _OriginX + _ViewWidth || cell.WorldY < _OriginY || cell.WorldY >= _OriginY + _ViewHeight)
                    cell.Visible = false;
            }
        }

        private void Handler_MapClear(object sender, MessageHandler.MapLocationEventArgs e)
        {
            MapCell cell = MapObject.GetCell(_OriginX + e.X, _OriginY + e.Y);
            if (cell != null)
                cell.Visible = false;
            _Cleared = true;
        }

        private MapCell GetViewCell(int x, int y)
        {
            MapCell cell = MapObject.GetCell(_OriginX + x, _OriginY + y);
            if (cell == null)
                MapObject.SetCell(cell = new MapCell { WorldX = _OriginX + x, WorldY = _OriginY + y });
            return cell;
        }

        private void SetLayer(int x, int y, int layer, MapLayer data)
        {
            MapCell cell = GetViewCell(x, y);
            if (_Cleared)
            {
                for (int i = 0; i < cell.Layers.Length; i++)
                    cell.Layers[i] = new MapLayer();
                _Cleared = false;
            }
            cell.Layers[layer] = data;
            cell.Visible = true;
        }
    }
}
