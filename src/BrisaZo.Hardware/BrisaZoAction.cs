/*
 * Pairs a 1-based button number with that button's short and long press actions for each tier, as
 * read and written by the button box.
 */
namespace BrisaZo.Hardware
{    
    public record BrisaZoAction
    {
        private readonly int _buttonNo;
        private readonly TierAction[] _tierActions;

        public int ButtonNo
        {
            get => _buttonNo;
            init => _buttonNo = value;
        }

        public TierAction[] TierActions
        {
            get => _tierActions;
            init => _tierActions = value;
        }
    }
}
