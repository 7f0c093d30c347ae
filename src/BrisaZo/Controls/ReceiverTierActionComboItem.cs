/*
 * Tier action combo entry whose display text is the action's description, as returned by
 * GetDescription on the enum value.
 */
using BrisaZo.Hardware;

namespace BrisaZo.Controls;

public class ReceiverTierActionComboItem
{
    public ReceiverTierActionComboItem(ReceiverTierAction receiverTierAction)
    {
        ReceiverTierAction = receiverTierAction;
    }

    public ReceiverTierAction ReceiverTierAction { get; }

    public override string ToString()
    {
        return ReceiverTierAction.GetDescription();
    }

}
