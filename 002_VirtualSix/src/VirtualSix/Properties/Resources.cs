namespace VirtualSix.Properties
{
    /// <summary>
    /// The console model names, shown in the title bar and in the console chooser.
    /// </summary>
    internal static class Resources
    {
        internal const string Si1Name = "Si1";
        internal const string Si2Name = "Si2";
        internal const string Si3Name = "Si3";
        internal const string SiCompact16Name = "ZenleLix16";
        internal const string SiCompact24Name = "ZenleLix24";
        internal const string SiCompact32Name = "ZenleLix32";
    }
}
