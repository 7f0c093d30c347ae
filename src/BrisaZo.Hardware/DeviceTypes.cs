/*
 * The values that the devices report and store: factory and user device types, radio region,
 * production test state, button power behaviour and the switch and tier actions. The bit widths
 * come from the packing in BrisaZoButtonBox and BrisaZoReceiver.
 */
namespace BrisaZo.Hardware;

public enum FactoryDeviceType
{
    WeAssistTransceiver = 1,
    WeAssistDashButton2T = 2,
    WeAssistDashButton5T = 3,
}

public enum UserDeviceType
{
    Receiver = 1,
    BrisaZoBox2T = 2,
    BrisaZoBox5T = 3,
}

public enum RadioRegion
{
    eu = 0,
    us = 1,
}

/// <summary>
/// The two low bits of the hardware info flag byte.
/// </summary>
public enum ProductionTestState
{
    NotPerformed = 0,
    Failed = 1,
    Passed = 2,
    Sealed = 3,
}

/// <summary>
/// Three bits of the button config byte.
/// </summary>
public enum ButtonExternalPowerBehavior
{
    SameAsBattery = 0,
    ShowTier1 = 1,
    ShowTier2 = 2,
    ShowTier3 = 3,
    ShowTier4 = 4,
    ShowTier5 = 5,
}

/// <summary>
/// One nibble of a tier action byte; KeepState leaves the tier as it is.
/// </summary>
public enum ButtonSwitchAction
{
    KeepState = 0,
    Off = 1,
    On = 2,
    Blink = 3,
    Flash = 4,
    ToggleOffOn = 5,
    ToggleBlinkOff = 6,
    ToggleFlashOff = 7,
    ToggleOnBlink = 8,
    SamsAsShortPress = 9,
}

/// <summary>
/// Three bits of a receiver tier byte.
/// </summary>
public enum ReceiverTierAction
{
    ShowTierState1 = 0,
    ShowTierState2 = 1,
    ShowTierState3 = 2,
    ShowTierState4 = 3,
    ShowTierState5 = 4,
    PermanentOff = 5,
    PermanentOn = 6,
    PassInput = 7,
}

public interface IDeepCloneable<T>
{
    T DeepClone();
}
