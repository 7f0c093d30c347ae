/*
 * Immutable per-button settings record, with the battery lighting choices and the numeric colour
 * codes it uses.
 */
namespace BrisaZo.Hardware;

#nullable disable

public record ButtonConfig
{
    public int ButtonNo { get; init; }
    public ButtonBatteryBehavior BatteryBehavior { get; init; }
    public ButtonExternalPowerBehavior ExternalPowerBehavior { get; init; }
    public ButtonColor Color { get; init; }
}

public enum ButtonBatteryBehavior
{
    Off          = 0,
    OnWhenPressed = 1
}

public enum ButtonColor
{
    LightsOff = 0,
    Red   = 1,
    Green = 2,
    Yellow = 3,
    Blue  = 4,
    /// <summary>
    /// Colour codes skip 5 and 6.
    /// </summary>
    White = 7
}
