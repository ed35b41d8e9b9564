/*
 * Turns each server command that the MessageParser base decodes into a public .NET event. The base
 * calls the protected Handle overrides, and each override packs its arguments into one of the
 * nested EventArgs classes and raises the matching event. Begin and End events with no payload, or
 * with only a tag, mark where the parser starts and stops a group of item, stat or map calls.
 * ParseBuffer is wrapped by BeginParseBuffer and EndParseBuffer, which share one args object
 * around the base parse. The class keeps no state of its own beyond the subscriber delegates, so a
 * handler that is not attached when a command is parsed never sees it.
 */
using System;
using System.IO;

namespace CrossfireCore.ServerInterface
{
    /// <summary>
    /// Every override here only forwards its values, at most widening a number, turning a number
    /// into a string or storing a value under a property with a different name. Subscribers
    /// therefore see the values as the base parser passed them.
    /// </summary>
    public class MessageHandler : MessageParser
    {
        /// <summary>
        /// Filled by HandleAddKnowledge; all four values are stored unchanged, with the parameter
        /// names matching the property names one for one.
        /// </summary>
        public class AddKnowledgeEventArgs : MultiCommandEventArgs
        {
            public UInt32 ID
            {
                get;
                set;
            }

            public String Type
            {
                get;
                set;
            }

            public String Title
            {
                get;
                set;
            }

            public Int32 Face
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Raised once per HandleAddKnowledge call. Like every event in this class, its handlers
        /// run synchronously inside the Handle call, and an exception from a handler propagates
        /// back into the caller of that Handle method.
        /// </summary>
        public event EventHandler<AddKnowledgeEventArgs> AddKnowledge;

        protected override void HandleAddKnowledge(UInt32 ID, String Type, String Title, Int32 Face)
        {
            // The null-conditional call reads the delegate once and skips the call when there are
            // no subscribers. It also skips building the args object. Every raise in this class
            // uses this pattern, so unsubscribed commands cost only the null check.
            this.AddKnowledge?.Invoke(this, new AddKnowledgeEventArgs { ID = ID, Type = Type, Title = Title, Face = Face });
        }

        /// <summary>
        /// Carries the request string together with the raw reply bytes exactly as HandleReplyInfo
        /// received them.
        /// </summary>
        public class ReplyInfoEventArgs : SingleCommandEventArgs
        {
            public String Request
            {
                get;
                set;
            }

            public Byte[] Reply
            {
                get;
                set;
            }
        }

        public event EventHandler<ReplyInfoEventArgs> ReplyInfo;

        /// <summary>
        /// The reply array reference is stored as received and this method makes no copy. If one
        /// subscriber changes its bytes, any later subscriber to ReplyInfo sees the changed bytes.
        /// </summary>
        protected override void HandleReplyInfo(string request, byte[] reply)
        {
            ReplyInfo?.Invoke(this, new ReplyInfoEventArgs { Request = request, Reply = reply });
        }

        /// <summary>
        /// Both the numeric FaceNumber and the string Face are kept, because HandleAccountPlayer
        /// receives both and maps each to its own property.
        /// </summary>
        public class AccountPlayerEventArgs : MultiCommandEventArgs
        {
            public Int32 PlayerCount
            {
                get;
                set;
            }

            public Int32 PlayerNumber
            {
                get;
                set;
            }

            public UInt16 Level
            {
                get;
                set;
            }

            public UInt16 FaceNumber
            {
                get;
                set;
            }

            public String Name
            {
                get;
                set;
            }

            public String Class
            {
                get;
                set;
            }

            public String Race
            {
                get;
                set;
            }

            public String Face
            {
                get;
                set;
            }

            public String Party
            {
                get;
                set;
            }

            public String Map
            {
                get;
                set;
            }
        }

        public event EventHandler<AccountPlayerEventArgs> AccountPlayer;

        /// <summary>
        /// Maps its ten parameters to the properties with the same names. PlayerCount and
        /// PlayerNumber are forwarded as given; nothing here checks that PlayerNumber is less than
        /// PlayerCount.
        /// </summary>
        protected override void HandleAccountPlayer(int PlayerCount, int PlayerNumber, ushort Level, ushort FaceNumber, string Name, string Class, string Race, string Face, string Party, string Map)
        {
            AccountPlayer?.Invoke(this, new AccountPlayerEventArgs { PlayerCount = PlayerCount, PlayerNumber = PlayerNumber, Level = Level, FaceNumber = FaceNumber, Name = Name, Class = Class, Race = Race, Face = Face, Party = Party, Map = Map });
        }

        public class MusicEventArgs : SingleCommandEventArgs
        {
            public String Song
            {
                get;
                set;
            }
        }

        public event EventHandler<MusicEventArgs> Music;

        /// <summary>
        /// All positional and volume values are single bytes as delivered by HandleSound2, so each
        /// lies in 0 to 255 with no conversion here.
        /// </summary>
        public class SoundEventArgs : SingleCommandEventArgs
        {
            public Byte RelativeX
            {
                get;
                set;
            }

            public Byte RelativeY
            {
                get;
                set;
            }

            public Byte Direction
            {
                get;
                set;
            }

            public Byte Volume
            {
                get;
                set;
            }

            public Byte SoundType
            {
                get;
                set;
            }

            public String SubType
            {
                get;
                set;
            }

            public String Name
            {
                get;
                set;
            }
        }

        public event EventHandler<SoundEventArgs> Sound;

        /// <summary>
        /// The song string goes into MusicEventArgs.Song unchanged.
        /// </summary>
        protected override void HandleMusic(string Song)
        {
            Music?.Invoke(this, new MusicEventArgs { Song = Song });
        }

        /// <summary>
        /// This overrides HandleSound2 but raises the event named Sound. All seven values,
        /// including SubType and Name, are forwarded without conversion.
        /// </summary>
        protected override void HandleSound2(byte RelativeX, byte RelativeY, byte Direction, byte Volume, byte SoundType, string SubType, string Name)
        {
            Sound?.Invoke(this, new SoundEventArgs { RelativeX = RelativeX, RelativeY = RelativeY, Direction = Direction, Volume = Volume, SoundType = SoundType, SubType = SubType, Name = Name });
        }

        /// <summary>
        /// The NewDrawInfo value is stored in a property called Color, which is the name
        /// HandleDrawInfo gives its parameter.
        /// </summary>
        public class DrawInfoEventArgs : SingleCommandEventArgs
        {
            public NewClient.NewDrawInfo Color
            {
                get;
                set;
            }

            public String Message
            {
                get;
                set;
            }
        }

        public event EventHandler<DrawInfoEventArgs> DrawInfo;

        /// <summary>
        /// DrawExtInfo keeps the NewDrawInfo value as Flags, next to the message type and a signed
        /// integer subtype.
        /// </summary>
        public class DrawExtInfoEventArgs : SingleCommandEventArgs
        {
            public NewClient.NewDrawInfo Flags
            {
                get;
                set;
            }

            public NewClient.MsgTypes MessageType
            {
                get;
                set;
            }

            public Int32 SubType
            {
                get;
                set;
            }

            public String Message
            {
                get;
                set;
            }
        }

        public event EventHandler<DrawExtInfoEventArgs> DrawExtInfo;

        public class FailureEventArgs : SingleCommandEventArgs
        {
            public String ProtocolCommand
            {
                get;
                set;
            }

            public String FailureString
            {
                get;
                set;
            }
        }

        public event EventHandler<FailureEventArgs> Failure;

        /// <summary>
        /// Raises DrawInfo with the value and the text exactly as passed in.
        /// </summary>
        protected override void HandleDrawInfo(NewClient.NewDrawInfo Color, String Message)
        {
            DrawInfo?.Invoke(this, new DrawInfoEventArgs { Color = Color, Message = Message });
        }

        /// <summary>
        /// Raises DrawExtInfo; SubType stays a plain Int32 and is not converted to any enum here.
        /// </summary>
        protected override void HandleDrawExtInfo(NewClient.NewDrawInfo Flags, NewClient.MsgTypes MessageType, Int32 SubType, String Message)
        {
            DrawExtInfo?.Invoke(this, new DrawExtInfoEventArgs { Flags = Flags, MessageType = MessageType, SubType = SubType, Message = Message });
        }

        /// <summary>
        /// Forwards the command name and the failure text as two separate strings, so a subscriber
        /// can tell which protocol command failed.
        /// </summary>
        protected override void HandleFailure(string ProtocolCommand, string FailureString)
        {
            Failure?.Invoke(this, new FailureEventArgs { ProtocolCommand = ProtocolCommand, FailureString = FailureString });
        }

        public class PickupEventArgs : SingleCommandEventArgs
        {
            public UInt32 Flags
            {
                get;
                set;
            }
        }

        public event EventHandler<PickupEventArgs> Pickup;

        public class TickEventArgs : SingleCommandEventArgs
        {
            public UInt32 TickCount
            {
                get;
                set;
            }
        }

        public event EventHandler<TickEventArgs> Tick;

        /// <summary>
        /// The parameter PickupFlags is stored in the property Flags; the unsigned 32-bit value is
        /// not interpreted here.
        /// </summary>
        protected override void HandlePickup(uint PickupFlags)
        {
            Pickup?.Invoke(this, new PickupEventArgs { Flags = PickupFlags });
        }

        /// <summary>
        /// Raises Tick once per HandleTick call, carrying the unsigned counter unchanged.
        /// </summary>
        protected override void HandleTick(uint TickCount)
        {
            Tick?.Invoke(this, new TickEventArgs { TickCount = TickCount });
        }

        /// <summary>
        /// Property names follow the lower-case item_ names of HandleItem2's parameters one for
        /// one, and every value is copied across with no widening.
        /// </summary>
        public class Item2EventArgs : MultiCommandEventArgs
        {
            public UInt32 item_location
            {
                get;
                set;
            }

            public UInt32 item_tag
            {
                get;
                set;
            }

            public UInt32 item_flags
            {
                get;
                set;
            }

            public UInt32 item_weight
            {
                get;
                set;
            }

            public UInt32 item_face
            {
                get;
                set;
            }

            public String item_name
            {
                get;
                set;
            }

            public String item_name_plural
            {
                get;
                set;
            }

            public UInt16 item_anim
            {
                get;
                set;
            }

            public Byte item_animspeed
            {
                get;
                set;
            }

            public UInt32 item_nrof
            {
                get;
                set;
            }

            public UInt16 item_type
            {
                get;
                set;
            }
        }

        public event EventHandler<Item2EventArgs> Item2;

        /// <summary>
        /// BeginItem2 and EndItem2 are raised with EventArgs.Empty and carry no data. A subscriber
        /// can only tell where an Item2 group starts and ends from the order in which the base
        /// calls the three handlers.
        /// </summary>
        public event EventHandler<EventArgs> BeginItem2;

        public event EventHandler<EventArgs> EndItem2;

        public class UpdateItemEventArgs : MultiCommandEventArgs
        {
            public UInt32 ObjectTag
            {
                get;
                set;
            }

            public NewClient.UpdateTypes UpdateType
            {
                get;
                set;
            }

            public Int64 UpdateValue
            {
                get;
                set;
            }

            public String UpdateString
            {
                get;
                set;
            }

            public String UpdateStringPlural
            {
                get;
                set;
            }
        }

        /// <summary>
        /// UpdateItem is raised by two overloads. The numeric one fills UpdateValue, and the string
        /// one fills UpdateString and UpdateStringPlural.
        /// </summary>
        public event EventHandler<UpdateItemEventArgs> UpdateItem;

        /// <summary>
        /// BeginUpdateItem and EndUpdateItem reuse UpdateItemEventArgs but set only ObjectTag.
        /// UpdateType stays at the enum's zero value, UpdateValue at 0 and both strings at null.
        /// </summary>
        public event EventHandler<UpdateItemEventArgs> BeginUpdateItem;

        public event EventHandler<UpdateItemEventArgs> EndUpdateItem;

        public class DeleteItemEventArgs : MultiCommandEventArgs
        {
            public UInt32 ObjectTag
            {
                get;
                set;
            }
        }

        public event EventHandler<DeleteItemEventArgs> DeleteItem;

        public event EventHandler<EventArgs> BeginDeleteItem;

        public event EventHandler<EventArgs> EndDeleteItem;

        /// <summary>
        /// Unlike the UInt32 tags of the item events, this ObjectTag is a signed Int32, matching
        /// the parameter of HandleDeleteInventory.
        /// </summary>
        public class DeleteInventoryEventArgs : SingleCommandEventArgs
        {
            public Int32 ObjectTag
            {
                get;
                set;
            }
        }

        public event EventHandler<DeleteInventoryEventArgs> DeleteInventory;

        /// <summary>
        /// Copies all eleven item values into one args object with no change of type.
        /// </summary>
        protected override void HandleItem2(uint item_location, uint item_tag, uint item_flags, uint item_weight, uint item_face, string item_name, string item_name_plural, ushort item_anim, byte item_animspeed, uint item_nrof, ushort item_type)
        {
            Item2?.Invoke(this, new Item2EventArgs { item_location = item_location, item_tag = item_tag, item_flags = item_flags, item_weight = item_weight, item_face = item_face, item_name = item_name, item_name_plural = item_name_plural, item_anim = item_anim, item_animspeed = item_animspeed, item_nrof = item_nrof, item_type = item_type });
        }

        protected override void HandleBeginItem2()
        {
            BeginItem2?.Invoke(this, EventArgs.Empty);
        }

        protected override void HandleEndItem2()
        {
            EndItem2?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The numeric overload leaves UpdateString and UpdateStringPlural null. For example, tag
        /// 42 with a value of 7 arrives as ObjectTag 42, UpdateValue 7 and UpdateString null, so
        /// subscribers must choose the field by UpdateType or by a null check.
        /// </summary>
        protected override void HandleUpdateItem(uint ObjectTag, NewClient.UpdateTypes UpdateType, long UpdateValue)
        {
            UpdateItem?.Invoke(this, new UpdateItemEventArgs { ObjectTag = ObjectTag, UpdateType = UpdateType, UpdateValue = UpdateValue });
        }

        /// <summary>
        /// The string overload leaves UpdateValue at 0, so a value of 0 does not on its own show
        /// that a numeric update took place.
        /// </summary>
        protected override void HandleUpdateItem(uint ObjectTag, NewClient.UpdateTypes UpdateType, string UpdateValue, string UpdateValuePlural)
        {
            UpdateItem?.Invoke(this, new UpdateItemEventArgs { ObjectTag = ObjectTag, UpdateType = UpdateType, UpdateString = UpdateValue, UpdateStringPlural = UpdateValuePlural });
        }

        /// <summary>
        /// Only the tag is known here, so the args object carries just ObjectTag.
        /// </summary>
        protected override void HandleBeginUpdateItem(uint ObjectTag)
        {
            BeginUpdateItem?.Invoke(this, new UpdateItemEventArgs { ObjectTag = ObjectTag });
        }

        protected override void HandleEndUpdateItem(uint ObjectTag)
        {
            EndUpdateItem?.Invoke(this, new UpdateItemEventArgs { ObjectTag = ObjectTag });
        }

        /// <summary>
        /// Raises DeleteItem once per tag passed in.
        /// </summary>
        protected override void HandleDeleteItem(uint ObjectTag)
        {
            DeleteItem?.Invoke(this, new DeleteItemEventArgs { ObjectTag = ObjectTag });
        }

        /// <summary>
        /// Bracket events for delete groups; like the item brackets, they carry EventArgs.Empty.
        /// </summary>
        protected override void HandleBeginDeleteItem()
        {
            BeginDeleteItem?.Invoke(this, EventArgs.Empty);
        }

        protected override void HandleEndDeleteItem()
        {
            EndDeleteItem?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The signed tag is passed through as is; a negative value is not rejected or converted.
        /// </summary>
        protected override void HandleDeleteInventory(int ObjectTag)
        {
            DeleteInventory?.Invoke(this, new DeleteInventoryEventArgs { ObjectTag = ObjectTag });
        }

        /// <summary>
        /// NewMap, MapBegin and MapEnd carry no data. MapBegin and MapEnd are raised from
        /// HandleMap2Begin and HandleMap2End.
        /// </summary>
        public event EventHandler<EventArgs> NewMap;

        public event EventHandler<EventArgs> MapBegin;

        public event EventHandler<EventArgs> MapEnd;

        public class MapLocationEventArgs : SingleCommandEventArgs
        {
            public Int32 X
            {
                get;
                set;
            }

            public Int32 Y
            {
                get;
                set;
            }
        }

        /// <summary>
        /// MapLocationEventArgs is shared by MapBeginLocation, MapEndLocation, MapClear and
        /// MapScroll. Its X and Y are whatever the matching Handle method received.
        /// </summary>
        public event EventHandler<MapLocationEventArgs> MapBeginLocation;

        public event EventHandler<MapLocationEventArgs> MapEndLocation;

        public class MapFaceEventArgs : SingleCommandEventArgs
        {
            public Int32 X
            {
                get;
                set;
            }

            public Int32 Y
            {
                get;
                set;
            }
            /// <summary>
            /// Layer is a plain Int32 here, as in the animation and clear-layer args.
            /// </summary>
            public Int32 Layer
            {
                get;
                set;
            }

            public Int32 Face
            {
                get;
                set;
            }

            public Byte Smooth
            {
                get;
                set;
            }
        }

        public event EventHandler<MapFaceEventArgs> MapFace;

        public class MapAnimationEventArgs : SingleCommandEventArgs
        {
            public Int32 X
            {
                get;
                set;
            }

            public Int32 Y
            {
                get;
                set;
            }

            public Int32 Layer
            {
                get;
                set;
            }

            /// <summary>
            /// Animation stays a UInt16, while the face number in MapFaceEventArgs is held as an
            /// Int32.
            /// </summary>
            public UInt16 Animation
            {
                get;
                set;
            }

            public Int32 AnimationType
            {
                get;
                set;
            }

            public Byte AnimationSpeed
            {
                get;
                set;
            }

            public Byte Smooth
            {
                get;
                set;
            }
        }

        public event EventHandler<MapAnimationEventArgs> MapAnimation;

        public class MapDarknessEventArgs : SingleCommandEventArgs
        {
            public Int32 X
            {
                get;
                set;
            }

            public Int32 Y
            {
                get;
                set;
            }

            public Byte Darkness
            {
                get;
                set;
            }
        }

        public event EventHandler<MapDarknessEventArgs> MapDarkness;

        /// <summary>
        /// Used only by MapClearLayer, which needs the layer on top of the X and Y position.
        /// </summary>
        public class MapLocationLayerEventArgs : SingleCommandEventArgs
        {
            public Int32 X
            {
                get;
                set;
            }

            public Int32 Y
            {
                get;
                set;
            }

            public Int32 Layer
            {
                get;
                set;
            }
        }

        public event EventHandler<MapLocationEventArgs> MapClear;

        public event EventHandler<MapLocationLayerEventArgs> MapClearLayer;

        public event EventHandler<MapLocationEventArgs> MapScroll;

        /// <summary>
        /// Smooth is an Int32 and SmoothFace an Int64; both are filled from UInt16 values in
        /// HandleSmooth.
        /// </summary>
        public class SmoothEventArgs : SingleCommandEventArgs
        {
            public Int32 Smooth
            {
                get;
                set;
            }

            public Int64 SmoothFace
            {
                get;
                set;
            }
        }

        public event EventHandler<SmoothEventArgs> Smooth;

        /// <summary>
        /// Raises NewMap with no payload.
        /// </summary>
        protected override void HandleNewMap()
        {
            NewMap?.Invoke(this, EventArgs.Empty);
        }

        protected override void HandleMap2Begin()
        {
            MapBegin?.Invoke(this, EventArgs.Empty);
        }

        protected override void HandleMap2End()
        {
            MapEnd?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises MapBeginLocation with the cell position passed in; HandleMap2EndLocation below
        /// does the same for MapEndLocation.
        /// </summary>
        protected override void HandleMap2BeginLocation(Int32 x, Int32 y)
        {
            MapBeginLocation?.Invoke(this, new MapLocationEventArgs { X = x, Y = y });
        }

        protected override void HandleMap2EndLocation(Int32 x, Int32 y)
        {
            MapEndLocation?.Invoke(this, new MapLocationEventArgs { X = x, Y = y });
        }

        /// <summary>
        /// Forwards all seven animation values; the speed and smooth bytes are not scaled.
        /// </summary>
        protected override void HandleMap2Animation(Int32 x, Int32 y, Int32 layer, UInt16 animation, Int32 animationtype, Byte animationspeed, Byte smooth)
        {
            MapAnimation?.Invoke(this, new MapAnimationEventArgs { X = x, Y = y, Layer = layer, Animation = animation, AnimationType = animationtype, AnimationSpeed = animationspeed, Smooth = smooth });
        }

        /// <summary>
        /// Raises MapClear with only the position; HandleMap2ClearLayer below adds the layer for
        /// MapClearLayer.
        /// </summary>
        protected override void HandleMap2Clear(Int32 x, Int32 y)
        {
            MapClear?.Invoke(this, new MapLocationEventArgs { X = x, Y = y });
        }

        protected override void HandleMap2ClearLayer(Int32 x, Int32 y, Int32 layer)
        {
            MapClearLayer?.Invoke(this, new MapLocationLayerEventArgs { X = x, Y = y, Layer = layer });
        }

        /// <summary>
        /// The darkness byte is forwarded raw, in the range 0 to 255.
        /// </summary>
        protected override void HandleMap2Darkness(Int32 x, Int32 y, Byte darkness)
        {
            MapDarkness?.Invoke(this, new MapDarknessEventArgs { X = x, Y = y, Darkness = darkness });
        }

        /// <summary>
        /// The UInt16 face is widened into the Int32 Face property, so it always arrives in the
        /// range 0 to 65535.
        /// </summary>
        protected override void HandleMap2Face(Int32 x, Int32 y, Int32 layer, UInt16 face, Byte smooth)
        {
            MapFace?.Invoke(this, new MapFaceEventArgs { X = x, Y = y, Layer = layer, Face = face, Smooth = smooth });
        }

        /// <summary>
        /// Reuses MapLocationEventArgs, so for MapScroll the X and Y carry whatever values the base
        /// passed to HandleMap2Scroll.
        /// </summary>
        protected override void HandleMap2Scroll(Int32 x, Int32 y)
        {
            MapScroll?.Invoke(this, new MapLocationEventArgs { X = x, Y = y });
        }

        /// <summary>
        /// The first parameter, face, is stored in Smooth, and the second, smooth, is stored in
        /// SmoothFace. For example, face 12 with smooth 345 arrives as Smooth 12 and SmoothFace
        /// 345.
        /// </summary>
        protected override void HandleSmooth(UInt16 face, UInt16 smooth)
        {
            Smooth?.Invoke(this, new SmoothEventArgs { Smooth = face, SmoothFace = smooth });
        }

        /// <summary>
        /// The lower-case properties mirror HandlePlayer's parameters, but the name parameter is
        /// stored in PlayerName.
        /// </summary>
        public class PlayerEventArgs : SingleCommandEventArgs
        {
            public UInt32 tag
            {
                get;
                set;
            }

            public UInt32 weight
            {
                get;
                set;
            }

            public UInt32 face
            {
                get;
                set;
            }

            public String PlayerName
            {
                get;
                set;
            }
        }

        public event EventHandler<PlayerEventArgs> Player;

        public class SkillEventArgs : MultiCommandEventArgs
        {
            public Int32 Skill
            {
                get;
                set;
            }

            public Byte Level
            {
                get;
                set;
            }

            public UInt64 Value
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Raised once per HandleSkill call; the 64-bit Value is passed through unchanged.
        /// </summary>
        public event EventHandler<SkillEventArgs> Skills;

        /// <summary>
        /// Value is always a string here, because all three HandleStat overloads feed this one
        /// event.
        /// </summary>
        public class StatEventArgs : MultiCommandEventArgs
        {
            public NewClient.CharacterStats Stat
            {
                get;
                set;
            }

            public String Value
            {
                get;
                set;
            }
        }

        public event EventHandler<StatEventArgs> Stats;

        /// <summary>
        /// Bracket events for a group of stat updates; both carry EventArgs.Empty.
        /// </summary>
        public event EventHandler<EventArgs> BeginStats;

        public event EventHandler<EventArgs> EndStats;

        protected override void HandlePlayer(uint tag, uint weight, uint face, string Name)
        {
            Player?.Invoke(this, new PlayerEventArgs { tag = tag, weight = weight, face = face, PlayerName = Name });
        }

        protected override void HandleSkill(Int32 Skill, Byte Level, UInt64 Value)
        {
            Skills?.Invoke(this, new SkillEventArgs { Skill = Skill, Level = Level, Value = Value });
        }

        /// <summary>
        /// The Int64 overload formats the value with ToString(), which uses the current culture.
        /// For example, -5 becomes "-5" under cultures that use a plain hyphen for the negative
        /// sign.
        /// </summary>
        protected override void HandleStat(NewClient.CharacterStats Stat, Int64 Value)
        {
            Stats?.Invoke(this, new StatEventArgs { Stat = Stat, Value = Value.ToString() });
        }

        /// <summary>
        /// A string value is forwarded unchanged, so Value may hold text rather than a number.
        /// </summary>
        protected override void HandleStat(NewClient.CharacterStats Stat, String Value)
        {
            Stats?.Invoke(this, new StatEventArgs { Stat = Stat, Value = Value });
        }

        /// <summary>
        /// The Single overload formats with the current culture. For example, 1.5 becomes "1.5"
        /// under one culture but "1,5" where a comma is the decimal separator, so subscribers that
        /// parse Value back must use the same culture.
        /// </summary>
        protected override void HandleStat(NewClient.CharacterStats Stat, Single Value)
        {
            Stats?.Invoke(this, new StatEventArgs { Stat = Stat, Value = Value.ToString() });
        }

        protected override void HandleBeginStats()
        {
            BeginStats?.Invoke(this, EventArgs.Empty);
        }

        protected override void HandleEndStats()
        {
            EndStats?.Invoke(this, EventArgs.Empty);
        }

        public class AnimationEventArgs : SingleCommandEventArgs
        {
            public UInt16 AnimationNumber
            {
                get;
                set;
            }

            public UInt16 AnimationFlags
            {
                get;
                set;
            }

            /// <summary>
            /// The faces array is the one HandleAnimation received; its length is not checked
            /// against anything here.
            /// </summary>
            public UInt16[] AnimationFaces
            {
                get;
                set;
            }
        }

        public event EventHandler<AnimationEventArgs> Animation;

        public class Face2EventArgs : SingleCommandEventArgs
        {
            public UInt16 Face
            {
                get;
                set;
            }

            public Byte FaceSet
            {
                get;
                set;
            }

            public UInt32 Checksum
            {
                get;
                set;
            }

            public String FileName
            {
                get;
                set;
            }
        }

        public event EventHandler<Face2EventArgs> Face2;

        public class Image2EventArgs : SingleCommandEventArgs
        {
            public UInt32 ImageFace
            {
                get;
                set;
            }

            public Byte ImageFaceSet
            {
                get;
                set;
            }

            public Byte[] ImageData
            {
                get;
                set;
            }
        }

        public event EventHandler<Image2EventArgs> Image2;

        public class MagicMapEventArgs : SingleCommandEventArgs
        {
            public Int32 Width
            {
                get;
                set;
            }

            public Int32 Height
            {
                get;
                set;
            }

            public Int32 PlayerX
            {
                get;
                set;
            }

            public Int32 PlayerY
            {
                get;
                set;
            }

            public Byte[] MapData
            {
                get;
                set;
            }
        }

        public event EventHandler<MagicMapEventArgs> MagicMap;

        /// <summary>
        /// Stores the AnimationFaces array reference as received; this method makes no copy.
        /// </summary>
        protected override void HandleAnimation(ushort AnimationNumber, ushort AnimationFlags, ushort[] AnimationFaces)
        {
            Animation?.Invoke(this, new AnimationEventArgs { AnimationNumber = AnimationNumber, AnimationFlags = AnimationFlags, AnimationFaces = AnimationFaces });
        }

        /// <summary>
        /// Maps face, faceset, checksum and filename to the capitalised properties, with no change
        /// of type.
        /// </summary>
        protected override void HandleFace2(ushort face, byte faceset, uint checksum, string filename)
        {
            Face2?.Invoke(this, new Face2EventArgs { Face = face, FaceSet = faceset, Checksum = checksum, FileName = filename });
        }

        /// <summary>
        /// The image_png parameter is stored in ImageData. The byte array is passed on as received
        /// and is not decoded here.
        /// </summary>
        protected override void HandleImage2(uint image_face, byte image_faceset, byte[] image_png)
        {
            Image2?.Invoke(this, new Image2EventArgs { ImageFace = image_face, ImageFaceSet = image_faceset, ImageData = image_png });
        }

        /// <summary>
        /// The map bytes are forwarded together with their width, height and player position.
        /// Nothing here checks that MapData's length fits Width times Height.
        /// </summary>
        protected override void HandleMagicMap(int Width, int Height, int PlayerX, int PlayerY, byte[] MapData)
        {
            MagicMap?.Invoke(this, new MagicMapEventArgs { Width = Width, Height = Height, PlayerX = PlayerX, PlayerY = PlayerY, MapData = MapData });
        }

        /// <summary>
        /// These three events carry no data and are raised from the matching Handle methods.
        /// </summary>
        public event EventHandler<EventArgs> AddmeFailed;

        public event EventHandler<EventArgs> AddmeSuccess;

        public event EventHandler<EventArgs> Goodbye;

        public class SetupEventArgs : MultiCommandEventArgs
        {
            public String SetupCommand
            {
                get;
                set;
            }

            public String SetupValue
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Raised once per HandleSetup call, with the setup command and its value kept as separate
        /// strings.
        /// </summary>
        public event EventHandler<SetupEventArgs> Setup;

        public class VersionEventArgs : SingleCommandEventArgs
        {
            public Int32 ClientToServerProtocolVersion
            {
                get;
                set;
            }

            public Int32 ServerToClientProtocolVersion
            {
                get;
                set;
            }

            public String ClientVersionString
            {
                get;
                set;
            }
        }

        public event EventHandler<VersionEventArgs> Version;

        protected override void HandleAddmeFailed()
        {
            AddmeFailed?.Invoke(this, EventArgs.Empty);
        }

        protected override void HandleAddmeSuccess()
        {
            AddmeSuccess?.Invoke(this, EventArgs.Empty);
        }

        protected override void HandleGoodbye()
        {
            Goodbye?.Invoke(this, EventArgs.Empty);
        }

        protected override void HandleSetup(string SetupCommand, string SetupValue)
        {
            Setup?.Invoke(this, new SetupEventArgs { SetupCommand = SetupCommand, SetupValue = SetupValue });
        }

        /// <summary>
        /// csval becomes ClientToServerProtocolVersion and scval becomes
        /// ServerToClientProtocolVersion. Swapping the two assignments would silently invert the
        /// versions that subscribers compare.
        /// </summary>
        protected override void HandleVersion(int csval, int scval, string verstring)
        {
            Version?.Invoke(this, new VersionEventArgs { ClientToServerProtocolVersion = csval, ServerToClientProtocolVersion = scval, ClientVersionString = verstring });
        }

        public class CompletedCommandEventArgs : SingleCommandEventArgs
        {
            public UInt16 Packet
            {
                get;
                set;
            }

            public UInt32 Time
            {
                get;
                set;
            }
        }

        public event EventHandler<CompletedCommandEventArgs> CompletedCommand;

        public class QueryEventArgs : SingleCommandEventArgs
        {
            public Int32 Flags
            {
                get;
                set;
            }

            public String QueryText
            {
                get;
                set;
            }
        }

        public event EventHandler<QueryEventArgs> Query;

        /// <summary>
        /// comc_packet is stored as Packet and comc_time as Time; neither value is converted.
        /// </summary>
        protected override void HandleCompletedCommand(ushort comc_packet, uint comc_time)
        {
            CompletedCommand?.Invoke(this, new CompletedCommandEventArgs { Packet = comc_packet, Time = comc_time });
        }

        /// <summary>
        /// Forwards the flags as a signed Int32 together with the query text.
        /// </summary>
        protected override void HandleQuery(Int32 Flags, String QueryText)
        {
            Query?.Invoke(this, new QueryEventArgs { Flags = Flags, QueryText = QueryText });
        }

        public class AddQuestEventArgs : MultiCommandEventArgs
        {
            public UInt32 Code
            {
                get;
                set;
            }

            public String Title
            {
                get;
                set;
            }

            public Int32 Face
            {
                get;
                set;
            }

            public Byte Replay
            {
                get;
                set;
            }

            public UInt32 Parent
            {
                get;
                set;
            }

            public Byte End
            {
                get;
                set;
            }

            public String Step
            {
                get;
                set;
            }
        }

        public event EventHandler<AddQuestEventArgs> AddQuest;

        public class UpdateQuestEventArgs : SingleCommandEventArgs
        {
            public UInt32 Code
            {
                get;
                set;
            }

            public Byte End
            {
                get;
                set;
            }

            public String Step
            {
                get;
                set;
            }
        }

        public event EventHandler<UpdateQuestEventArgs> UpdateQuest;

        /// <summary>
        /// Copies all seven quest values. Parent and End are forwarded raw, and nothing here checks
        /// them against earlier quests.
        /// </summary>
        protected override void HandleAddQuest(uint Code, string Title, int Face, byte Replay, uint Parent, byte End, string Step)
        {
            AddQuest?.Invoke(this, new AddQuestEventArgs { Code = Code, Title = Title, Face = Face, Replay = Replay, Parent = Parent, End = End, Step = Step });
        }

        /// <summary>
        /// Carries only the code, End and Step, so a subscriber must match Code against quests it
        /// already holds.
        /// </summary>
        protected override void HandleUpdateQuest(uint Code, byte End, string Step)
        {
            UpdateQuest?.Invoke(this, new UpdateQuestEventArgs { Code = Code, End = End, Step = Step });
        }

        /// <summary>
        /// Holds all thirteen values from HandleAddSpell, with Int16 numbers for level, casting
        /// time, mana, grace and damage.
        /// </summary>
        public class AddSpellEventArgs : MultiCommandEventArgs
        {
            public UInt32 SpellTag
            {
                get;
                set;
            }

            public Int16 Level
            {
                get;
                set;
            }

            public Int16 CastingTime
            {
                get;
                set;
            }

            public Int16 Mana
            {
                get;
                set;
            }

            public Int16 Grace
            {
                get;
                set;
            }

            public Int16 Damage
            {
                get;
                set;
            }

            public Byte Skill
            {
                get;
                set;
            }

            public UInt32 Path
            {
                get;
                set;
            }

            public Int32 Face
            {
                get;
                set;
            }

            public String Name
            {
                get;
                set;
            }

            public String Description
            {
                get;
                set;
            }

            public Byte Usage
            {
                get;
                set;
            }

            public String Requirements
            {
                get;
                set;
            }
        }

        public event EventHandler<AddSpellEventArgs> AddSpell;
        
        public class UpdateSpellEventArgs : MultiCommandEventArgs
        {
            public UInt32 SpellTag
            {
                get;
                set;
            }

            public NewClient.UpdateSpellTypes UpdateType
            {
                get;
                set;
            }

            public Int64 UpdateValue
            {
                get;
                set;
            }
        }

        public event EventHandler<UpdateSpellEventArgs> UpdateSpell;

        public class DeleteSpellEventArgs : SingleCommandEventArgs
        {
            public UInt32 SpellTag
            {
                get;
                set;
            }
        }

        public event EventHandler<DeleteSpellEventArgs> DeleteSpell;

        /// <summary>
        /// Each parameter maps to the property with the same name, and no value is converted.
        /// </summary>
        protected override void HandleAddSpell(uint SpellTag, short Level, short CastingTime, short Mana, short Grace, short Damage, byte Skill, uint Path, int Face, string Name, string Description, byte Usage, string Requirements)
        {
            AddSpell?.Invoke(this, new AddSpellEventArgs { SpellTag = SpellTag, Level = Level, CastingTime = CastingTime, Mana = Mana, Grace = Grace, Damage = Damage, Skill = Skill, Path = Path, Face = Face, Name = Name, Description = Description, Usage = Usage, Requirements = Requirements });
        }

        /// <summary>
        /// Unlike the item updates, a spell update only has a numeric form, carried in UpdateValue.
        /// </summary>
        protected override void HandleUpdateSpell(uint SpellTag, NewClient.UpdateSpellTypes UpdateType, long UpdateValue)
        {
            UpdateSpell?.Invoke(this, new UpdateSpellEventArgs { SpellTag = SpellTag, UpdateType = UpdateType, UpdateValue = UpdateValue });
        }

        /// <summary>
        /// Raises DeleteSpell with only the tag.
        /// </summary>
        protected override void HandleDeleteSpell(uint SpellTag)
        {
            DeleteSpell?.Invoke(this, new DeleteSpellEventArgs { SpellTag = SpellTag });
        }

        /// <summary>
        /// One instance of this class is shared by BeginParseBuffer and EndParseBuffer for a single
        /// ParseBuffer call. ByteCount and MessageCount are still 0 while BeginParseBuffer runs.
        /// </summary>
        public class ParseBufferEventArgs : SingleCommandEventArgs
        {
            public Byte[] SavedBuffer
            {
                get;
                set;
            }

            public Byte[] Buffer
            {
                get;
                set;
            }

            public Int32 ByteCount
            {
                get;
                set;
            }

            public Int32 MessageCount
            {
                get;
                set;
            }

            /// <summary>
            /// Joins the saved bytes and the new bytes in that order. If both are null it returns
            /// null, because the first check returns Buffer.
            /// </summary>
            public Byte[] TotalBuffer
            {
                get
                {
                    // When only one array is present, that same array is returned without a copy,
                    // so writing into the result writes into it.
                    if (SavedBuffer == null)
                    {
                        return this.Buffer;
                    }

                    if (Buffer == null)
                    {
                        return this.SavedBuffer;
                    }

                    // When both arrays are present, every read allocates a new array. For example,
                    // 3 saved bytes and 5 new bytes give an 8-byte array, with the saved bytes at
                    // indexes 0 to 2 and the new bytes at 3 to 7.
                    Byte[] result = new Byte[SavedBuffer.Length + Buffer.Length];
                    Array.Copy(SavedBuffer, 0, result, 0, SavedBuffer.Length);
                    Array.Copy(Buffer, 0, result, SavedBuffer.Length, Buffer.Length);

                    return result;
                }
            }
        }

        public event EventHandler<ParseBufferEventArgs> BeginParseBuffer;
        
        public event EventHandler<ParseBufferEventArgs> EndParseBuffer;

        /// <summary>
        /// Only hands the connection to the MessageParser constructor; this class adds no setup of
        /// its own.
        /// </summary>
        public MessageHandler(SocketConnection Connection)
            : base(Connection)
        {
        }

        /// <summary>
        /// Brackets the base parse with two events. BeginParseBuffer runs before any Handle
        /// override for this buffer is reached through the base call, and EndParseBuffer runs after
        /// the base call returns.
        /// </summary>
        protected override void ParseBuffer(ref Byte[] SavedBuffer, Byte[] Buffer, out Int32 ByteCount, out Int32 MessageCount)
        {
            // The args capture the references held at entry. If the base assigns a new array to
            // SavedBuffer through ref, e.SavedBuffer still refers to the old one, so
            // EndParseBuffer reports the input buffers and not the new saved remainder.
            ParseBufferEventArgs e = new ParseBufferEventArgs { SavedBuffer = SavedBuffer, Buffer = Buffer };
            // If a Begin handler throws, the base parse is skipped and SavedBuffer is left as it
            // was. Handlers can replace e.SavedBuffer, but that does not change what is passed to
            // the base.
            this.BeginParseBuffer?.Invoke(this, e);
            // The base assigns both out values, and they must be set before this method returns
            // normally. If the base throws, EndParseBuffer is never raised.
            base.ParseBuffer(ref SavedBuffer, Buffer, out ByteCount, out MessageCount);
            // The counts are copied into the shared args only after the base returns, so only
            // EndParseBuffer subscribers see real values.
            e.ByteCount = ByteCount;
            e.MessageCount = MessageCount;
            this.EndParseBuffer?.Invoke(this, e);
        }
    }
}
