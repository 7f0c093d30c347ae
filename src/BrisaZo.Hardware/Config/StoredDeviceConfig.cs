/*
 * Saved configuration document as a mutable tree: device settings with a list of buttons, each
 * button with a list of per-tier press actions. DeepClone works top-down, each level copying its
 * own values and cloning its children, so a clone shares no list with the original.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace BrisaZo.Hardware.Config;

#nullable disable

public class StoredDeviceConfig : IDeepCloneable<StoredDeviceConfig>
{
    public const string DocumentId = "https://vendor.example/brisazo/storedconfig.v1.schema.json";

    /// <summary>
    /// Serialized under the JSON name "$id".
    /// </summary>
    [JsonPropertyName("$id")]
    public string Id { get; set; }

    public string AndonNetId { get; set; }
    public RadioRegion RadioRegion { get; set; }
    public byte RadioChannelNo { get; set; }
    public List<StoredButtonConfig> Buttons { get; set; }

    public StoredDeviceConfig DeepClone()
    {
        var clone = (StoredDeviceConfig)MemberwiseClone();
        // A null Buttons list stays null in the clone.
        clone.Buttons = Buttons?.Select(x => x.DeepClone()).ToList();
        return clone;
    }
}

public class StoredButtonConfig : IDeepCloneable<StoredButtonConfig>
{
    public int ButtonNo { get; set; }
    public ButtonBatteryBehavior BatteryBehavior { get; set; }
    public ButtonExternalPowerBehavior ExternalPowerBehavior { get; set; }
    public ButtonColor Color { get; set; }
    public List<StoredTierAction> Actions { get; set; }

    public StoredButtonConfig DeepClone()
    {
        var clone = (StoredButtonConfig)MemberwiseClone();
        clone.Actions = Actions?.Select(x => x.DeepClone()).ToList();
        return clone;
    }
}

public class StoredTierAction : IDeepCloneable<StoredTierAction>
{
    public int TierNo { get; set; }
    public ButtonSwitchAction ShortPressSwitchAction { get; set; }
    public ButtonSwitchAction LongPressSwitchAction { get; set; }

    public StoredTierAction DeepClone()
    {
        // All members are value types, so a shallow copy is already complete.
        return (StoredTierAction)MemberwiseClone();
    }
}
