/*
 * Turns a bool into the localized Yes or No text for display.
 */
using A = BrisaZo.Properties.Resources;

namespace BrisaZo.Extensions
{
    public static class BoolExtensions
    {
        public static string YesNoText(this bool value)
        {
            return value ? A.Yes : A.No;
        }
    }
}
