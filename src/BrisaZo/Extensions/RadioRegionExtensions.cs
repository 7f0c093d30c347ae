/*
 * Maps a RadioRegion value to its localized band label for display.
 */
using BrisaZo.Hardware;
using BrisaZo.Properties;

namespace BrisaZo.Extensions
{
    public static class RadioRegionExtensions
    {
        public static string RadioBandText(this RadioRegion radioRegion)
        {
            // Any value besides eu and us throws NotImplementedException naming that value, so a
            // new region needs a case added here.
            return radioRegion switch
            {
                RadioRegion.eu => Resources.RadioBandEU,
                RadioRegion.us => Resources.RadioBandUS,
                _ => throw new System.NotImplementedException($"Unexpected value of {nameof(radioRegion)} {radioRegion}"),
            };
        }
    }
}
