/*
 * Holds per-tier receiver actions with deep cloning, plus a record of a tier's short and long
 * press actions.
 */
using System.Linq;

namespace BrisaZo.Hardware;

#nullable disable

public class ReceiverTierConfig : IDeepCloneable<ReceiverTierConfig>
{
    public ReceiverTierAction[] TierActions { get; set; }
  
    public ReceiverTierConfig DeepClone()
    {
        var clone = (ReceiverTierConfig)MemberwiseClone();
        // Copying the array keeps edits to the clone from reaching the original; null stays null.
        clone.TierActions = TierActions?.ToArray();
        return clone;
    }
}

public record TierAction
{
    public int TierNo { get; init; }
    public ButtonSwitchAction ShortSwitchAction { get; init; }
    public ButtonSwitchAction LongSwitchAction { get; init; }
}
