namespace SimbaClient.Core.Constant
{
    /// <summary>
    /// Names of the Prism regions that the shell defines.
    /// </summary>
    public static class RegionNames
    {
        public const string ContentRegion = "ContentRegion";
    }
}
