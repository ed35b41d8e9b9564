using System.IO;

namespace Crossfire
{
    /// <summary>
    /// Build stamp shown by Help > About: the assembly version and the time the assembly was built.
    /// </summary>
    public static class BuildInfo
    {
        private static readonly System.DateTime BuildStamp = File.GetLastWriteTime(typeof(BuildInfo).Assembly.Location);

        public static string BuildVersion => typeof(BuildInfo).Assembly.GetName().Version.ToString();
        public static string BuildDate => BuildStamp.ToString("yyyy-MM-dd");
        public static string BuildTime => BuildStamp.ToString("HH:mm");
        public static string BuildBranch => "main";
    }
}
