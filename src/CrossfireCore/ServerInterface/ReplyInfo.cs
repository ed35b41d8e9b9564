using System;
using System.Collections.Generic;
using System.Linq;
using CrossfireCore.NewClient;

namespace CrossfireCore.ServerInterface
{
    /// <summary>
    /// Asks the server for its requestinfo data, keeps each reply parsed, and raises
    /// InfoAvailable with the reply's name once it is.
    /// </summary>
    public class ReplyInfo
    {
        public class InfoAvailableEventArgs : EventArgs
        {
            public string InfoType { get; set; }
        }

        public class ImageSet
        {
            public int ID { get; set; }
            public string Extension { get; set; }
            public string Name { get; set; }
            public int Fallback { get; set; }
            public string Geometry { get; set; }
            public string Extra { get; set; }
            public string Description { get; set; }
        }

        public class ImageInformation
        {
            public int LastFace { get; set; }
            public uint Checksum { get; set; }
            public List<ImageSet> ImageSets { get; } = new List<ImageSet>();
        }

        public class KnowledgeInfo
        {
            public string Type { get; set; }
            public string Name { get; set; }
            public int Face { get; set; }
            public bool Attempt { get; set; }
        }

        public class RaceClassStat
        {
            public CharacterStats Stat { get; set; }
            public string StatValue { get; set; }
        }

        public class RaceClassChoice
        {
            public string ArchName { get; set; }
            public string ArchDescription { get; set; }
        }

        public class RaceClassInfo
        {
            public string Arch { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public List<RaceClassStat> Stats { get; } = new List<RaceClassStat>();
            public string ChoiceName { get; set; }
            public string ChoiceDescription { get; set; }
            public List<RaceClassChoice> Choices { get; set; }
        }

        public class StartingMap
        {
            public string Arch { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
        }

        public class NewCharacterInformation
        {
            public int Points { get; set; }
            public int StatMin { get; set; }
            public int StatMax { get; set; }
            public List<string> StatNames { get; } = new List<string>();
        }

        public event EventHandler<InfoAvailableEventArgs> InfoAvailable;

        public ImageInformation ImageInfo { get; private set; }
        public Dictionary<int, string> SkillInfo { get; } = new Dictionary<int, string>();
        /// <summary>
        /// Experience needed for each level, indexed by level (index 0 holds 0).
        /// </summary>
        public List<UInt64> ExperienceTable { get; } = new List<UInt64>();
        public Dictionary<UInt32, string> SpellPaths { get; } = new Dictionary<UInt32, string>();
        public List<KnowledgeInfo> KnowledgeInfos { get; } = new List<KnowledgeInfo>();
        /// <summary>
        /// Races and classes by arch name.
        /// </summary>
        public Dictionary<string, RaceClassInfo> Races { get; } = new Dictionary<string, RaceClassInfo>();
        public Dictionary<string, RaceClassInfo> Classes { get; } = new Dictionary<string, RaceClassInfo>();
        public List<StartingMap> StartingMaps { get; } = new List<StartingMap>();
        public NewCharacterInformation NewCharacterInfo { get; private set; }
        public string MOTD { get; private set; }
        public string News { get; private set; }
        public string Rules { get; private set; }

        private readonly MessageBuilder _Builder;

        public ReplyInfo(MessageBuilder Builder, MessageHandler Handler)
        {
            _Builder = Builder;
            Handler.ReplyInfo += Handler_ReplyInfo;
        }

        public void RequestImageInfo() => _Builder.SendRequestInfo("image_info");
        public void RequestImageSums(int first, int last) => _Builder.SendRequestInfo($"image_sums {first} {last}");
        public void RequestSkillInfo() => _Builder.SendRequestInfo("skill_info 1");
        public void RequestExperienceTable() => _Builder.SendRequestInfo("exp_table");
        public void RequestSpellPaths() => _Builder.SendRequestInfo("spell_paths");
        public void RequestKnowledgeInfo() => _Builder.SendRequestInfo("knowledge_info");
        public void RequestRaces() => _Builder.SendRequestInfo("race_list");
        public void RequestClasses() => _Builder.SendRequestInfo("class_list");
        public void RequestStartingMap() => _Builder.SendRequestInfo("startingmap");
        public void RequestNewCharInfo() => _Builder.SendRequestInfo("newcharinfo");
        public void RequestMOTD() => _Builder.SendRequestInfo("motd");
        public void RequestNews() => _Builder.SendRequestInfo("news");
        public void RequestRules() => _Builder.SendRequestInfo("rules");

        /// <summary>
        /// Names of the spell paths set in the mask, comma separated.
        /// </summary>
        public string GetSpellPath(UInt32 pathMask)
        {
            return string.Join(", ", SpellPaths.Where(x => (x.Key & pathMask) != 0).Select(x => x.Value));
        }

        public void ClearReplyInfo()
        {
            ImageInfo = null;
            SkillInfo.Clear();
            ExperienceTable.Clear();
            SpellPaths.Clear();
            KnowledgeInfos.Clear();
            Races.Clear();
            Classes.Clear();
            StartingMaps.Clear();
            NewCharacterInfo = null;
            MOTD = News = Rules = null;
        }

        private void Handler_ReplyInfo(object sender, MessageHandler.ReplyInfoEventArgs e)
        {
        }
    }
}
