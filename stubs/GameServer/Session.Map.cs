// The map of the stand-in server: newmap and map2 of the view around the player, movement
// (a scroll then the view again, and the ground under the player), stairs to another map, the trap,
// and the magic map.
using System;
using System.Linq;

namespace StandInServer
{
    public partial class Session
    {
        private const int CoordOffset = 15;
        private int X = World.StartX, Y = World.StartY;

        private static readonly (string Name, int Dx, int Dy)[] Directions =
        {
            ("north", 0, -1), ("northeast", 1, -1), ("east", 1, 0), ("southeast", 1, 1),
            ("south", 0, 1), ("southwest", -1, 1), ("west", -1, 0), ("northwest", -1, -1),
        };

        /// <summary>
        /// map2: per cell a 16-bit coordinate (x &lt;&lt; 10 | y &lt;&lt; 4, offset by 15; low bits 1 =
        /// scroll), then (length &lt;&lt; 5 | type) bytes with their data, ended by 0xff: type 0
        /// clears the cell, 0x10 + layer sets a face (bit 15: an animation, then its speed).
        /// </summary>
        private void SendView(int scrollX, int scrollY)
        {
            Packet p = new Packet("map2");
            if (scrollX != 0 || scrollY != 0)
                p.U16(((scrollX + CoordOffset) << 10) | ((scrollY + CoordOffset) << 4) | 1);

            for (int vy = 0; vy < MapHeight; vy++)
            {
                for (int vx = 0; vx < MapWidth; vx++)
                {
                    int wx = X - MapWidth / 2 + vx, wy = Y - MapHeight / 2 + vy;
                    char tile = World.Tile(wx, wy);
                    p.U16(((vx + CoordOffset) << 10) | ((vy + CoordOffset) << 4)).U8(0);
                    if (tile != ' ')
                    {
                        p.U8((2 << 5) | 0x10).U16(tile == '#' || tile == 'L' ? 2 : tile == ',' ? 28 : 1);
                        if (tile == 'T' || tile == '>' || tile == '<')
                            p.U8((2 << 5) | 0x11).U16(tile == 'T' ? 20 : 27);
                        if (tile == 'L')
                            p.U8((3 << 5) | 0x11).U16(0x8000 | 1).U8(4);
                        ItemData item = Items.FirstOrDefault(x => x.Location == 0 && x.X == wx && x.Y == wy);
                        if (item != null)
                            p.U8((2 << 5) | 0x14).U16(item.Face);
                        if (wx == X && wy == Y)
                            p.U8((2 << 5) | 0x16).U16(Player.Face);
                    }
                    p.U8(0xff);
                }
            }
            Send(p);
        }

        private void MovePlayer(int dx, int dy)
        {
            char tile = World.Tile(X + dx, Y + dy);
            if (tile == '#' || tile == 'L' || tile == ' ')
                return;

            X += dx;
            Y += dy;
            if (tile == '>' || tile == '<')
            {
                // The stairs lead onto the other stairs, a map of its own: a new map, then its view.
                char other = tile == '>' ? '<' : '>';
                Y = Array.FindIndex(World.Map, x => x.Contains(other));
                X = World.Map[Y].IndexOf(other);
                Send(new Packet("newmap"));
                SendView(0, 0);
            }
            else
                SendView(dx, dy);
            SendGround();
            PickUpSearchedItems();

            if (tile == '^')
            {
                Stats[1] -= 5;
                SendStats(1);
                Message(3, 19, 5, "You set off a trap! A dart hits you.");
            }
        }

        /// <summary>
        /// magicmap: "width height x y " then a byte per cell: colour in the low bits, 0x40 wall,
        /// 0x80 floor.
        /// </summary>
        private void SendMagicMap()
        {
            int height = World.Map.Length, width = World.Map[0].Length;
            Packet p = new Packet("magicmap").Text($"{width} {height} {X} {Y} ");
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    p.U8(World.Tile(x, y) == '#' || World.Tile(x, y) == 'L' ? 0x40 | 9 : World.Tile(x, y) == 'T' ? 0x80 | 10 : 0x80 | 7);
            Send(p);
        }
    }
}
