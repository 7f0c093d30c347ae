/*
 * Turns a bool into the localized Yes or No text for display.
 */
using BrisaZo.Properties;

namespace BrisaZo.Extensions
{
    public static class BoolExtensions
    {
        public static string YesNoText(this bool value)
        {
            return value ? Resources.Yes : Resources.No;
        }
    }
}
