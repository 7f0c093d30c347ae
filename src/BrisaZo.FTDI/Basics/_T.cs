/*
 * Markers around string literals: C marks text that must stay as written (protocol names, formats,
 * patterns), NT marks text that is not translated (developer messages). Both hand the text back
 * unchanged; they are usable as _T.C("...") and as "...".C().
 */
namespace BrisaZo.Basics;

public static class _T
{
    public static string C(this string text) => text;

    public static string NT(this string text) => text;
}
