namespace BusinessLayers.Configs
{
    public static class AntiplagiarismParametersConfig
    {
        /// <summary>
        /// Pause that lets the UI thread draw (such as the progress ring) before heavy work.
        /// </summary>
        public const int DelayMillisecondUiThread = 100;
    }
}
