/*
 * Holds the power, battery and colour settings of each button on a button box.
 */
namespace BrisaZo.Hardware
{
    public record BrisaZoConfig
    {
        private readonly ButtonConfig[] _buttonsConfig;

        public ButtonConfig[] ButtonConfigs
        {
            get => _buttonsConfig;
            init => _buttonsConfig = value;
        }
    }
}
