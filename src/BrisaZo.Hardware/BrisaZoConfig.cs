/*
 * Holds the power, battery and colour settings of each button on a button box.
 */
namespace BrisaZo.Hardware
{
    public record BrisaZoConfig
    {
        public ButtonConfig[] ButtonConfigs { get; init; }
    }
}
