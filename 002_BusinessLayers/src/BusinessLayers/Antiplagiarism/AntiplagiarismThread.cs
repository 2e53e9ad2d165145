using BusinessLayers.Configs;
using System.Threading.Tasks;

namespace BusinessLayers.Antiplagiarism
{
    /// <summary>
    /// A flag that one part of the program clears and sets again while another waits for it.
    /// It is enabled when created.
    /// </summary>
    public class AntiplagiarismThread
    {
        private volatile bool _enabled = true;

        public void Enabled()
        {
            _enabled = true;
        }

        public void Disabled()
        {
            _enabled = false;
        }

        public bool IsEnabled()
        {
            return _enabled;
        }

        public async Task WaitUntilEnabledThread()
        {
            while (!_enabled)
            {
                await Task.Delay(AntiplagiarismParametersConfig.DelayMillisecondUiThread);
            }
        }
    }
}
