/*
 * Checks start-up state. The main window's four top menus, the language entry and the scan page
 * are checked first. Release information from a build off main must read as a dev snapshot. Every
 * factory device type must have firmware files in the repository, and each value of the colour,
 * switch-action and tier-action enums must have a description.
 */
using BrisaZo.Controls;
using BrisaZo.Hardware;
using BrisaZo.Models;
using BrisaZo.Repositories;
using System.Windows.Forms;
using Xunit;

namespace BrisaZo.Tests;

public class StartTests
{
    [Fact]
    public void Main_window_opens_with_its_menus_and_the_scan_page()
    {
        using var form = new MainForm();

        var menus = form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().ToList();
        Assert.Equal(new[] { "File", "Language", "Tools", "Info" }, menus.Select(x => x.Text));
        // Single requires the Language menu to hold exactly one entry, and that entry is checked.
        var language = menus[1].DropDownItems.Cast<ToolStripMenuItem>().Single();
        Assert.True(language.Checked);
        Assert.Equal("en-Gb", Localization.GetUserLanguageInfo().Locale);
        Assert.Contains(form.Controls.Cast<Control>(), x => x is ScanForDeviceControl);
        // Index 5 of the Info menu is the About entry. InfoForm trims the trailing dots of this
        // text for its title.
        Assert.Equal("About BrisaZo...", menus[3].DropDownItems[5].Text);
    }

    [Fact]
    public void Release_info_of_a_build_off_main_reads_as_a_dev_snapshot()
    {
        var info = ToolBox.ReadReleaseVersionInfo();

        Assert.Equal(ReleaseType.DevSnapshot, info.ReleaseType);
        Assert.StartsWith("1.0.0", info.Version);
    }

    [Fact]
    public void Firmware_document_lists_each_factory_device_type_with_its_files()
    {
        // The loop walks every FactoryDeviceType value, so adding a type without firmware files
        // fails here.
        foreach (FactoryDeviceType type in Enum.GetValues(typeof(FactoryDeviceType)))
        {
            Assert.True(FirmwareRepository.GetAvailableFirmwareRevision(type) > 0);
            var files = FirmwareRepository.GetFirmwareFile(type);
            // Only the binary's size is checked; the signature just has to be present.
            Assert.True(files.FirmwareBinary.Length > 1024);
            Assert.NotNull(files.FirmwareSignature);
        }
    }

    [Fact]
    public void Every_colour_action_and_tier_action_has_a_description()
    {
        // Enum.GetValues covers every member, so a new member without a description fails.
        Assert.All(Enum.GetValues(typeof(ButtonColor)).Cast<ButtonColor>(), x => Assert.False(string.IsNullOrEmpty(x.GetDescription())));
        Assert.All(Enum.GetValues(typeof(ButtonSwitchAction)).Cast<ButtonSwitchAction>(), x => Assert.False(string.IsNullOrEmpty(x.GetDescription())));
        Assert.All(Enum.GetValues(typeof(ReceiverTierAction)).Cast<ReceiverTierAction>(), x => Assert.False(string.IsNullOrEmpty(x.GetDescription())));
    }
}
