/*
 * Pairs a 1-based button number with that button's short and long press actions for each tier, as
 * read and written by the button box.
 */
namespace BrisaZo.Hardware
{    
    public record BrisaZoAction
    {
        public int ButtonNo { get; init; }

        public TierAction[] TierActions { get; init; }
    }
}
