namespace AntiplagiarismApp
{
    /// <summary>
    /// The edition chosen when building: the demo by default, the full one with -p:Flavor=Full.
    /// </summary>
    public static class BuildConfig
    {
#if FULL_VERSION
        private const bool IS_FULL_VERSION = true;
#else
        private const bool IS_FULL_VERSION = false;
#endif

        public static bool IsFullVersionFlavor()
        {
            return IS_FULL_VERSION;
        }

        public static bool IsDemoVersionFlavor()
        {
            return !IS_FULL_VERSION;
        }
    }
}
