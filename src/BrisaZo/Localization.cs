/*
 * The display language: the neutral resources and each satellite resource assembly beside the
 * program are the languages on offer, and the user's choice is kept per user in a small text file.
 * A saved locale that is no longer on offer falls back to the neutral resources' language.
 */
using System.Globalization;
using BrisaZo.Models;
using BrisaZo.Properties;

namespace BrisaZo;

public static class Localization
{
    private static string UserLanguageFile => Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.ProductName, "language.txt");

    public static DisplayLanguageInfo GetUserLanguageInfo()
    {
        var languageInfos = GetDisplayLanguageInfos();
        var savedLocale = File.Exists(UserLanguageFile) ? File.ReadAllText(UserLanguageFile).Trim() : null;
        return languageInfos.FirstOrDefault(x => x.Locale == savedLocale) ?? languageInfos.First();
    }

    public static void SaveUserLanguageInfo(string locale)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(UserLanguageFile));
        File.WriteAllText(UserLanguageFile, locale);
    }

    /// <summary>
    /// The language of the resources in use for the current UI culture.
    /// </summary>
    public static string GetCurrentLanguageLocale() => Resources.CurrentLanguage;

    public static List<DisplayLanguageInfo> GetDisplayLanguageInfos()
    {
        var satelliteName = typeof(Localization).Assembly.GetName().Name + ".resources.dll";
        var locales = Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory)
            .Where(dir => File.Exists(Path.Combine(dir, satelliteName)))
            .Select(dir => Resources.ResourceManager.GetString(nameof(Resources.CurrentLanguage), CultureInfo.GetCultureInfo(Path.GetFileName(dir))))
            .Prepend(Resources.ResourceManager.GetString(nameof(Resources.CurrentLanguage), CultureInfo.InvariantCulture))
            .Distinct();

        return locales.Select(locale =>
        {
            var displayName = CultureInfo.GetCultureInfo(locale).NativeName;
            return new DisplayLanguageInfo { DisplayName = displayName, Locale = locale, MenuText = displayName };
        }).ToList();
    }
}
