using System;
using CrossfireCore.NewClient;

namespace CrossfireCore.ServerInterface
{
    /// <summary>
    /// Splits the bytes the connection receives into server messages (2-byte big-endian length,
    /// command word, space, payload) and decodes each one into a call of its Handle* method.
    /// </summary>
    public abstract class MessageParser
    {
        protected SocketConnection Connection { get; }
        private byte[] _SavedBuffer;

        protected MessageParser(SocketConnection Connection)
        {
            this.Connection = Connection;
        }

        /// <summary>
        /// Parses the complete messages in the saved bytes followed by Buffer; the bytes of an
        /// incomplete last message are left in SavedBuffer for the next call.
        /// </summary>
        protected virtual void ParseBuffer(ref byte[] SavedBuffer, byte[] Buffer, out int ByteCount, out int MessageCount)
        {
            ByteCount = 0;
            MessageCount = 0;
        }

        protected virtual void HandleAddKnowledge(UInt32 ID, string Type, string Title, Int32 Face) { }
        protected virtual void HandleReplyInfo(string request, byte[] reply) { }
        protected virtual void HandleAccountPlayer(int PlayerCount, int PlayerNumber, UInt16 Level, UInt16 FaceNumber, string Name, string Class, string Race, string Face, string Party, string Map) { }
        protected virtual void HandleMusic(string Song) { }
        protected virtual void HandleSound2(byte RelativeX, byte RelativeY, byte Direction, byte Volume, byte SoundType, string SubType, string Name) { }
        protected virtual void HandleDrawInfo(NewDrawInfo Color, string Message) { }
        protected virtual void HandleDrawExtInfo(NewDrawInfo Flags, MsgTypes MessageType, int SubType, string Message) { }
        protected virtual void HandleFailure(string ProtocolCommand, string FailureString) { }
        protected virtual void HandlePickup(UInt32 PickupFlags) { }
        protected virtual void HandleTick(UInt32 TickCount) { }
        protected virtual void HandleItem2(UInt32 item_location, UInt32 item_tag, UInt32 item_flags, UInt32 item_weight, UInt32 item_face, string item_name, string item_name_plural, UInt16 item_anim, byte item_animspeed, UInt32 item_nrof, UInt16 item_type) { }
        protected virtual void HandleBeginItem2() { }
        protected virtual void HandleEndItem2() { }
        protected virtual void HandleUpdateItem(UInt32 ObjectTag, UpdateTypes UpdateType, Int64 UpdateValue) { }
        protected virtual void HandleUpdateItem(UInt32 ObjectTag, UpdateTypes UpdateType, string UpdateValue, string UpdateValuePlural) { }
        protected virtual void HandleBeginUpdateItem(UInt32 ObjectTag) { }
        protected virtual void HandleEndUpdateItem(UInt32 ObjectTag) { }
        protected virtual void HandleDeleteItem(UInt32 ObjectTag) { }
        protected virtual void HandleBeginDeleteItem() { }
        protected virtual void HandleEndDeleteItem() { }
        protected virtual void HandleDeleteInventory(int ObjectTag) { }
        protected virtual void HandleNewMap() { }
        protected virtual void HandleMap2Begin() { }
        protected virtual void HandleMap2End() { }
        protected virtual void HandleMap2BeginLocation(int x, int y) { }
        protected virtual void HandleMap2EndLocation(int x, int y) { }
        protected virtual void HandleMap2Animation(int x, int y, int layer, UInt16 animation, int animationtype, byte animationspeed, byte smooth) { }
        protected virtual void HandleMap2Clear(int x, int y) { }
        protected virtual void HandleMap2ClearLayer(int x, int y, int layer) { }
        protected virtual void HandleMap2Darkness(int x, int y, byte darkness) { }
        protected virtual void HandleMap2Face(int x, int y, int layer, UInt16 face, byte smooth) { }
        protected virtual void HandleMap2Scroll(int x, int y) { }
        protected virtual void HandleSmooth(UInt16 face, UInt16 smooth) { }
        protected virtual void HandlePlayer(UInt32 tag, UInt32 weight, UInt32 face, string Name) { }
        protected virtual void HandleSkill(int Skill, byte Level, UInt64 Value) { }
        protected virtual void HandleStat(CharacterStats Stat, Int64 Value) { }
        protected virtual void HandleStat(CharacterStats Stat, string Value) { }
        protected virtual void HandleStat(CharacterStats Stat, float Value) { }
        protected virtual void HandleBeginStats() { }
        protected virtual void HandleEndStats() { }
        protected virtual void HandleAnimation(UInt16 AnimationNumber, UInt16 AnimationFlags, UInt16[] AnimationFaces) { }
        protected virtual void HandleFace2(UInt16 face, byte faceset, UInt32 checksum, string filename) { }
        protected virtual void HandleImage2(UInt32 image_face, byte image_faceset, byte[] image_png) { }
        protected virtual void HandleMagicMap(int Width, int Height, int PlayerX, int PlayerY, byte[] MapData) { }
        protected virtual void HandleAddmeFailed() { }
        protected virtual void HandleAddmeSuccess() { }
        protected virtual void HandleGoodbye() { }
        protected virtual void HandleSetup(string SetupCommand, string SetupValue) { }
        protected virtual void HandleVersion(int csval, int scval, string verstring) { }
        protected virtual void HandleCompletedCommand(UInt16 comc_packet, UInt32 comc_time) { }
        protected virtual void HandleQuery(int Flags, string QueryText) { }
        protected virtual void HandleAddQuest(UInt32 Code, string Title, int Face, byte Replay, UInt32 Parent, byte End, string Step) { }
        protected virtual void HandleUpdateQuest(UInt32 Code, byte End, string Step) { }
        protected virtual void HandleAddSpell(UInt32 SpellTag, Int16 Level, Int16 CastingTime, Int16 Mana, Int16 Grace, Int16 Damage, byte Skill, UInt32 Path, Int32 Face, string Name, string Description, byte Usage, string Requirements) { }
        protected virtual void HandleUpdateSpell(UInt32 SpellTag, UpdateSpellTypes UpdateType, Int64 UpdateValue) { }
        protected virtual void HandleDeleteSpell(UInt32 SpellTag) { }
    }
}
