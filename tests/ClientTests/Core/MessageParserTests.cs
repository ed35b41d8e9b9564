/*
 * Drives MessageHandler.ParseBuffer with framed packets built by Packet, recording each raised
 * event as a string so a fact can compare the decoded fields in order. Handler keeps the bytes
 * left over from one Feed for the next. This lets the first fact split a frame across calls and
 * join several frames in one call. The remaining facts each feed one packet and check how its
 * fields are decoded and in which widths.
 */
using System.Collections.Generic;
using System.Linq;
using CrossfireCore.NewClient;
using CrossfireCore.ServerInterface;
using StandInServer;
using Xunit;

namespace ClientTests.Core
{
    public class MessageParserTests
    {
        /// <summary>
        /// Feeds bytes to the handler as the connection's reader does, keeping the carry-over.
        /// </summary>
        private class Handler : MessageHandler
        {
            /// <summary>
            /// Holds a trailing partial frame between Feed calls. It starts as null.
            /// </summary>
            private byte[] _Saved;

            public Handler() : base(new SocketConnection()) { }

            public int Feed(byte[] data)
            {
                // The out count is the number of complete messages handled in this call. The bytes
                // of an incomplete frame stay in _Saved.
                ParseBuffer(ref _Saved, data, out _, out int messages);
                return messages;
            }
        }

        [Fact]
        public void FramesSplitAndJoinedMessages()
        {
            Handler handler = new Handler();
            List<string> seen = new List<string>();
            handler.DrawInfo += (s, e) => seen.Add($"{e.Color}:{e.Message}");
            handler.CompletedCommand += (s, e) => seen.Add($"comc:{e.Packet}:{e.Time}");

            byte[] first = new Packet("drawinfo").Text("3 Hello there").ToFrame();
            // Seven bytes are the two length bytes plus part of the command name. Nothing is
            // handled yet and no event fires.
            Assert.Equal(0, handler.Feed(first.Take(7).ToArray()));
            Assert.Empty(seen);
            Assert.Equal(1, handler.Feed(first.Skip(7).ToArray()));

            // Two whole frames plus the first four bytes of a third give two messages. Those four
            // bytes are carried into the next Feed, which completes the third.
            byte[] joined = new Packet("comc").U16(7).U32(12).ToFrame()
                .Concat(new Packet("drawinfo").Text("1 Two").ToFrame())
                .Concat(new Packet("drawinfo").Text("0 Three").ToFrame().Take(4)).ToArray();
            Assert.Equal(2, handler.Feed(joined));
            Assert.Equal(1, handler.Feed(new Packet("drawinfo").Text("0 Three").ToFrame().Skip(4).ToArray()));

            // The leading number of a drawinfo text picks the colour: 3 gives Red, 1 gives White
            // and 0 gives Black.
            Assert.Equal(new[] { "Red:Hello there", "comc:7:12", "White:Two", "Black:Three" }, seen);
        }

        [Fact]
        public void DecodesItem2()
        {
            Handler handler = new Handler();
            List<string> seen = new List<string>();
            handler.BeginItem2 += (s, e) => seen.Add("begin");
            handler.EndItem2 += (s, e) => seen.Add("end");
            handler.Item2 += (s, e) => seen.Add($"{e.item_location} {e.item_tag} {e.item_flags:x} {e.item_weight} {e.item_face} {e.item_name}/{e.item_name_plural} {e.item_anim} {e.item_animspeed} {e.item_nrof} {e.item_type}");

            // After the location (1000), each item is laid out as follows: tag, flags, weight and
            // face as 32-bit values; a length-prefixed name holding singular and plural split at a
            // zero byte; a 16-bit animation; an 8-bit speed; a 32-bit count; and a 16-bit type.
            handler.Feed(new Packet("item2").U32(1000)
                .U32(1003).U32(0x8003).U32(200).U32(7).Len8("bread\0breads").U16(0).U8(0).U32(3).U16(601)
                .U32(1021).U32(0).U32(500).U32(18).Len8("torch\0torches").U16(1).U8(4).U32(1).U16(700).ToFrame());

            Assert.Equal(new[] { "begin", "1000 1003 8003 200 7 bread/breads 0 0 3 601", "1000 1021 0 500 18 torch/torches 1 4 1 700", "end" }, seen);
        }

        [Fact]
        public void DecodesStatsInTheirWidths()
        {
            Handler handler = new Handler();
            List<string> seen = new List<string>();
            handler.Stats += (s, e) => seen.Add($"{e.Stat}={e.Value}");
            handler.Skills += (s, e) => seen.Add($"skill {e.Skill} {e.Level} {e.Value}");
            handler.EndStats += (s, e) => seen.Add("end");

            // Each stat is an id byte followed by a value whose width depends on the id. Hp (1)
            // and ResCold (104, signed, here -10) take 16 bits, Exp (11) takes 32, Exp64 (28)
            // takes 64, and 20 and 56 take a length-prefixed string. Speed (17) arrives as 150000
            // and comes out as 1.5. Skill 141 is a level byte followed by a 64-bit value and is
            // raised through Skills.
            handler.Feed(new Packet("stats")
                .U8(1).U16(40).U8(104).U16(-10).U8(11).U32(3000000000).U8(17).U32(150000).U8(20).Len8("Range: bow")
                .U8(28).U64(5000000000).U8(25).U16(3).U8(141).U8(7).U64(12345).U8(56).Len8("the Sun").ToFrame());

            // The expected speed is interpolated with the current culture, just as the handler's
            // value is in the Stats lambda.
            Assert.Equal(new[] { "Hp=40", "ResCold=-10", "Exp=3000000000", $"Speed={1.5f}", "Range=Range: bow", "Exp64=5000000000", "Flags=3",
                "skill 141 7 12345", "GodName=the Sun", "end" }, seen);
        }

        [Fact]
        public void DecodesMap2Cells()
        {
            Handler handler = new Handler();
            List<string> seen = new List<string>();
            handler.MapScroll += (s, e) => seen.Add($"scroll {e.X},{e.Y}");
            handler.MapClear += (s, e) => seen.Add($"clear {e.X},{e.Y}");
            handler.MapDarkness += (s, e) => seen.Add($"dark {e.X},{e.Y} {e.Darkness}");
            handler.MapFace += (s, e) => seen.Add($"face {e.X},{e.Y} L{e.Layer} {e.Face} s{e.Smooth}");
            handler.MapAnimation += (s, e) => seen.Add($"anim {e.X},{e.Y} L{e.Layer} {e.Animation} t{e.AnimationType} v{e.AnimationSpeed}");
            handler.MapClearLayer += (s, e) => seen.Add($"clearlayer {e.X},{e.Y} L{e.Layer}");
            handler.MapEndLocation += (s, e) => seen.Add($"endcell {e.X},{e.Y}");

            // Packs a map2 coordinate: x+15 from bit 10 up, y+15 from bit 4 up, and a type in the
            // low four bits. For example, Coord(-1, 1, 1) is 14<<10 | 16<<4 | 1, which decodes as
            // a scroll by -1,1.
            int Coord(int x, int y, int type = 0) => ((x + 15) << 10) | ((y + 15) << 4) | type;
            // After a coordinate, each entry byte holds a length in its top three bits and a type
            // below it. A byte of 0 clears the cell, type 1 with length 1 is darkness, and 0x10
            // plus a layer is a face, with a length of 3 adding a smooth byte; 0xff ends the cell.
            // A face value with 0x8000 set is an animation instead, where 0x2000 gives type 1,
            // followed by a speed byte. A value of 0 clears the layer.
            handler.Feed(new Packet("map2")
                .U16(Coord(-1, 1, 1))
                .U16(Coord(0, 10)).U8(0).U8((1 << 5) | 1).U8(200).U8((2 << 5) | 0x10).U16(2).U8(0xff)
                .U16(Coord(5, 5)).U8((3 << 5) | 0x13).U16(20).U8(3).U8((3 << 5) | 0x11).U16(0x8000 | 0x2000 | 1).U8(4).U8((2 << 5) | 0x16).U16(0).U8(0xff)
                .ToFrame());

            Assert.Equal(new[] { "scroll -1,1", "clear 0,10", "dark 0,10 200", "face 0,10 L0 2 s0", "endcell 0,10",
                "face 5,5 L3 20 s3", "anim 5,5 L1 1 t1 v4", "clearlayer 5,5 L6", "endcell 5,5" }, seen);
        }

        [Fact]
        public void AccountPlayersStartWithAnEmptyEntryZero()
        {
            Handler handler = new Handler();
            List<string> seen = new List<string>();
            handler.AccountPlayer += (s, e) => seen.Add($"{e.PlayerCount} {e.PlayerNumber} {e.Name} {e.Level} {e.Race} {e.FaceNumber}");

            // The leading byte, 1, is the player count, and an empty entry 0 is raised before any
            // real player. Each field is a length byte that counts the type byte after it, then
            // the type and its value: 1 is the name, 4 a 16-bit level, 3 the race and 8 a 16-bit
            // face. A length of 0 ends the player.
            handler.Feed(new Packet("accountplayers").U8(1).U8(5).U8(1).Text("Hero").U8(3).U8(4).U16(5).U8(6).U8(3).Text("human").U8(3).U8(8).U16(3).U8(0).ToFrame());

            Assert.Equal(new[] { "1 0  0  0", "1 1 Hero 5 human 3" }, seen);
        }
    }
}
