/*
 * Plain data holder pairing a locale with its display name and menu text.
 */
namespace BrisaZo.Models
{
    public class DisplayLanguageInfo
    {
        public string DisplayName { get; set; }
        public string Locale { get; set; }
        public string MenuText { get; set; }
    }
}
