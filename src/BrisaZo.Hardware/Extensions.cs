/*
 * Maps receiver tier actions, button switch actions and button colours to display text from the
 * generated Resources class, so the text follows the current UI culture unless Resources.Culture
 * is set. Each mapping is a switch expression with one arm per named enum member.
 */
using BrisaZo.Hardware.Properties;
using System;

namespace BrisaZo.Hardware;

#nullable disable

public static class Extensions
{
    /// <summary>
    /// A value with no arm, such as an integer cast to the enum, falls to the default arm and
    /// throws a plain Exception instead of returning text.
    /// </summary>
    public static string GetDescription(this ReceiverTierAction action) => action switch
    {
        ReceiverTierAction.ShowTierState1 => Resources.ReceiverTierAction_ShowTierState1,
        ReceiverTierAction.ShowTierState2 => Resources.ReceiverTierAction_ShowTierState2,
        ReceiverTierAction.ShowTierState3 => Resources.ReceiverTierAction_ShowTierState3,
        ReceiverTierAction.ShowTierState4 => Resources.ReceiverTierAction_ShowTierState4,
        ReceiverTierAction.ShowTierState5 => Resources.ReceiverTierAction_ShowTierState5,
        ReceiverTierAction.PermanentOff => Resources.ReceiverTierAction_PermanentOff,
        ReceiverTierAction.PermanentOn => Resources.ReceiverTierAction_PermanentOn,
        ReceiverTierAction.PassInput => Resources.ReceiverTierAction_PassInput,
        _ => throw new Exception(_T.NT("Invalid enum value"))
    };
    /// <summary>
    /// A new ButtonSwitchAction member needs its own arm and resource string here, or
    /// GetDescription throws for it.
    /// </summary>
    public static string GetDescription(this ButtonSwitchAction action) => action switch
    {
        ButtonSwitchAction.Off => Resources.ButtonSwitchAction_Off,
        ButtonSwitchAction.On => Resources.ButtonSwitchAction_On,
        ButtonSwitchAction.Blink => Resources.ButtonSwitchAction_Blink,
        ButtonSwitchAction.Flash => Resources.ButtonSwitchAction_Flash,
        ButtonSwitchAction.ToggleOffOn => Resources.ButtonSwitchAction_ToggleOffOn,
        ButtonSwitchAction.ToggleBlinkOff => Resources.ButtonSwitchAction_ToggleBlinkOff,
        ButtonSwitchAction.ToggleFlashOff => Resources.ButtonSwitchAction_ToggleFlashOff,
        ButtonSwitchAction.ToggleOnBlink => Resources.ButtonSwitchAction_ToggleOnBlink,
        ButtonSwitchAction.SamsAsShortPress => Resources.ButtonSwitchAction_SamsAsShortPress,
        ButtonSwitchAction.KeepState => Resources.ButtonSwitchAction_KeepState,
        _ => throw new Exception(_T.NT("Invalid enum value"))
    };
    /// <summary>
    /// Colour codes such as 5 or 6 have no member, so they reach the default arm and throw.
    /// </summary>
    public static string GetDescription(this ButtonColor action) => action switch
    {
        ButtonColor.Blue => Resources.ButtonColor_Blue,
        ButtonColor.Green => Resources.ButtonColor_Green,
        ButtonColor.Red => Resources.ButtonColor_Red,
        ButtonColor.White => Resources.ButtonColor_White,
        ButtonColor.Yellow => Resources.ButtonColor_Yellow,
        ButtonColor.LightsOff => Resources.ButtonColor_LightsOff,
        _ => throw new Exception(_T.NT("Invalid enum value"))
    };


}
