/*
 * Covers StoredConfigRepository. A saved config must load back carrying its document ID. A
 * document with another ID must be refused, as must a file over 1 MiB. Each test uses its own
 * temporary file, created in the field initializer and deleted in Dispose, since xUnit makes a
 * fresh instance per test.
 */
using BrisaZo.Exceptions;
using BrisaZo.Hardware;
using BrisaZo.Hardware.Config;
using BrisaZo.Repositories;
using Xunit;

namespace BrisaZo.Tests;

public class StoredConfigRepositoryTests : IDisposable
{
    private readonly string _file = Path.GetTempFileName();

    public void Dispose() => File.Delete(_file);

    /// <summary>
    /// Builds a config with the given number of buttons. Each button gets five tiers with the same
    /// actions, so any button and tier index can be checked after loading.
    /// </summary>
    internal static StoredDeviceConfig SampleConfig(int buttons) => new()
    {
        AndonNetId = "12-34-56",
        RadioRegion = RadioRegion.us,
        RadioChannelNo = 3,
        Buttons = Enumerable.Range(1, buttons).Select(no => new StoredButtonConfig
        {
            ButtonNo = no,
            BatteryBehavior = ButtonBatteryBehavior.OnWhenPressed,
            ExternalPowerBehavior = ButtonExternalPowerBehavior.ShowTier2,
            Color = ButtonColor.Blue,
            Actions = Enumerable.Range(1, 5).Select(tier => new StoredTierAction
            {
                TierNo = tier,
                ShortPressSwitchAction = ButtonSwitchAction.Blink,
                LongPressSwitchAction = ButtonSwitchAction.SamsAsShortPress,
            }).ToList(),
        }).ToList(),
    };

    [Fact]
    public void Saved_config_loads_back_with_its_document_id()
    {
        StoredConfigRepository.SaveDeviceConfig(_file, SampleConfig(2));

        // The saved JSON must contain the "$id" key with DocumentId, with one space after the
        // colon.
        Assert.Contains("\"$id\": \"" + StoredDeviceConfig.DocumentId + "\"", File.ReadAllText(_file));
        var loaded = StoredConfigRepository.LoadDeviceConfig(_file);
        Assert.Equal("12-34-56", loaded.AndonNetId);
        Assert.Equal(RadioRegion.us, loaded.RadioRegion);
        // Buttons[1].Actions[4] is tier 5 of button 2.
        Assert.Equal(ButtonSwitchAction.SamsAsShortPress, loaded.Buttons[1].Actions[4].LongPressSwitchAction);
    }

    [Fact]
    public void A_document_with_another_id_is_refused()
    {
        File.WriteAllText(_file, "{\"$id\": \"https://example.org/other.json\", \"AndonNetId\": \"12-34-56\"}");

        Assert.Throws<InvalidDocumentException>(() => StoredConfigRepository.LoadDeviceConfig(_file));
    }

    [Fact]
    public void A_file_over_one_mebibyte_is_refused_before_it_is_read()
    {
        // 1024 × 1024 + 1 = 1048577 spaces, each one byte in UTF-8, is one byte over the limit.
        File.WriteAllText(_file, new string(' ', 1024 * 1024 + 1));

        Assert.Throws<InvalidDocumentException>(() => StoredConfigRepository.LoadDeviceConfig(_file));
    }
}
