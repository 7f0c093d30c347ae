/*
 * Drives BrisaZo devices end to end through the FTDI layer. Each test first calls StandIn.Plug
 * with serials of its own, because a device keeps its settings for the whole process. It then
 * opens the device by serial through BrisaZoDevice, or through Device wrapped in BrisaZoButtonBox.
 * The tests cover the device scan, receiver and button box settings, the page's discard behaviour,
 * write-only-changes behaviour, factory reset, live device details, refusal of unexpected types,
 * and validation of acks and replies.
 */
using BrisaZo.Controls;
using BrisaZo.FTDI;
using BrisaZo.Hardware;
using System.Windows.Forms;
using Xunit;

namespace BrisaZo.Tests;

public class DeviceJobTests
{
    [Fact]
    public void Scan_lists_brisazo_devices_and_passes_over_foreign_and_busy_ones()
    {
        // Four devices are plugged: a receiver, a two-button box, a five-button box that is held
        // open below, and an FT232R whose description is not a BrisaZo one.
        StandIn.Plug(StandIn.Receiver("SCANRX1"), StandIn.Box2("SCANBX1"), StandIn.Box5("SCANBUSY"),
            "SCANFT1 | FT232R USB UART | 1 | 5 | 1 | 0 | app | 5");

        // Holding SCANBUSY open during the scan makes it busy, so the expected serial list leaves
        // it out along with the foreign FT232R.
        using (BrisaZoDevice.Open("SCANBUSY"))
        {
            var infos = BrisaZoDevice.GetDeviceInfoList(false);

            Assert.Equal(new[] { "SCANRX1", "SCANBX1" }, infos.Select(x => x.SerialNumber));
            Assert.Equal(FactoryDeviceType.WeAssistTransceiver, infos[0].FactoryDeviceType);
            Assert.Equal(FactoryDeviceType.WeAssistDashButton2T, infos[1].FactoryDeviceType);
            Assert.Equal(UserDeviceType.Receiver, infos[0].UserDeviceType);
            // The plain Device listing still counts all four devices, which shows that the
            // filtering happens in BrisaZoDevice.GetDeviceInfoList.
            Assert.Equal(4, Device.GetDeviceInfoList(false).Count);
        }
    }

    [Fact]
    public void Receiver_settings_written_by_the_page_read_back()
    {
        StandIn.Plug(StandIn.Receiver("RECV1"));
        var tiers = new[] { ReceiverTierAction.PassInput, ReceiverTierAction.ShowTierState1, ReceiverTierAction.PermanentOn,
            ReceiverTierAction.PermanentOff, ReceiverTierAction.ShowTierState5 };

        // The writes go through the first handle. The handle is closed explicitly, and Dispose
        // then closes again, which Device.Close turns into a no-op.
        using (var receiver = (BrisaZoReceiver)BrisaZoDevice.Open("RECV1"))
        {
            receiver.WriteUserDeviceType(UserDeviceType.Receiver);
            receiver.WriteAndonNetId("0A-1B-2C");
            receiver.WriteHfChannel(4);
            receiver.WriteReceiverTierConfig(new ReceiverTierConfig { TierActions = tiers });
            receiver.Close();
        }

        // The expected-type list contains the transceiver type, which this receiver matches.
        // Compare the refusal checked in A_device_of_an_unexpected_type_is_refused_and_released.
        using var again = (BrisaZoReceiver)BrisaZoDevice.Open("RECV1", new[] { FactoryDeviceType.WeAssistTransceiver });
        Assert.Equal("0A-1B-2C", again.ReadAndonNetId());
        Assert.Equal(4, again.ReadHfChannel());
        // The five tier actions must come back in the order they were written, not just as the
        // same set.
        Assert.Equal(tiers, again.ReadReceiverTierConfig().TierActions);
    }

    [Fact]
    public void Receiver_page_discards_back_to_the_tier_mapping_it_saved()
    {
        StandIn.Plug(StandIn.Receiver("DISCARD1"));
        using var form = new MainForm();
        // Background scanning is switched off before the receiver page opens DISCARD1.
        form.Controls.OfType<ScanForDeviceControl>().Single().BackgroundScanEnabled = false;
        using var page = new ConfigureReceiverControl(form);
        page.LoadConfigurationFromDevice("DISCARD1");
        ((RadioButton)page.Controls.Find("AdvancedMappingRadio", true).Single()).Checked = true;
        var tier1 = (ComboBox)page.Controls.Find("ReceiverTierAction1", true).Single();
        tier1.SelectReceiverTierAction(ReceiverTierAction.PermanentOff);

        // AnswerNext must be armed before SaveToDevice, because the save shows a modal box that
        // blocks until the timer sets its result to Yes.
        MessageBoxes.AnswerNext(DialogResult.Yes);
        page.SaveToDevice();
        ((Button)page.Controls.Find("DiscardChangesButton", true).Single()).PerformClick();

        // After the discard, tier 1 shows PermanentOff, the mapping just saved, rather than the
        // mapping first loaded from the device.
        Assert.Equal(ReceiverTierAction.PermanentOff, tier1.SelectedReceiverTierAction());
    }

    [Fact]
    public void Button_box_config_is_written_as_deltas_and_reads_back()
    {
        StandIn.Plug(StandIn.Box5("DELTA5"));
        using var device = Device.Open("DELTA5", new DeviceOptions());
        // RecordingDevice sits between the box and the real device so that every command type the
        // box sends is logged.
        var recording = new RecordingDevice(device);
        var box = new BrisaZoButtonBox(recording, FactoryDeviceType.WeAssistDashButton5T);
        var config = box.ReadStoredConfig();
        config.AndonNetId = "12-34-56";
        // Buttons[2] is button 3 and Buttons[4].Actions[3] is button 5, tier 4. Only these two
        // fields and the net ID differ from the device.
        config.Buttons[2].Color = ButtonColor.Blue;
        config.Buttons[4].Actions[3].LongPressSwitchAction = ButtonSwitchAction.ToggleOnBlink;
        // Clearing the log drops the commands sent by ReadStoredConfig above, so only those caused
        // by WriteStoredConfigDeltas are compared.
        recording.SentTypes.Clear();

        box.WriteStoredConfigDeltas(config);

        // Reads of user type, net ID, channel, button configs and each button's actions; writes
        // only of the net ID, the button configs and button 5's actions.
        Assert.Equal(new byte[] { 0xA2, 0xB2, 0xB3, 0xB0, 0x20, 0x21, 0x22, 0x22, 0x22, 0x22, 0x22, 0x23 }, recording.SentTypes);
        var readBack = box.ReadStoredConfig();
        Assert.Equal("12-34-56", readBack.AndonNetId);
        Assert.Equal(ButtonColor.Blue, readBack.Buttons[2].Color);
        Assert.Equal(ButtonSwitchAction.ToggleOnBlink, readBack.Buttons[4].Actions[3].LongPressSwitchAction);
    }

    [Fact]
    public void Two_button_box_reads_two_buttons_with_their_bits_unpacked()
    {
        StandIn.Plug(StandIn.Box2("BITS2"));
        using var box = (BrisaZoButtonBox)BrisaZoDevice.Open("BITS2");
        // The config for a two-button box holds exactly two ButtonConfig entries. Their differing
        // power, battery and colour values show that the packed bits do not bleed between buttons.
        box.WriteBrisaZoConfig(new BrisaZoConfig
        {
            ButtonConfigs = new[]
            {
                new ButtonConfig { ButtonNo = 1, ExternalPowerBehavior = ButtonExternalPowerBehavior.ShowTier3, BatteryBehavior = ButtonBatteryBehavior.OnWhenPressed, Color = ButtonColor.Green },
                new ButtonConfig { ButtonNo = 2, ExternalPowerBehavior = ButtonExternalPowerBehavior.ShowTier5, BatteryBehavior = ButtonBatteryBehavior.Off, Color = ButtonColor.White },
            }
        });
        // Tier t gets the short action with value t. Tier 1 becomes Off and tier 4 becomes Flash,
        // while every long action is SamsAsShortPress.
        box.WriteBrisaZoAction(new BrisaZoAction
        {
            ButtonNo = 2,
            TierActions = Enumerable.Range(1, 5).Select(t => new TierAction
            {
                TierNo = t, ShortSwitchAction = (ButtonSwitchAction)t, LongSwitchAction = ButtonSwitchAction.SamsAsShortPress
            }).ToArray()
        });

        var config = box.ReadStoredConfig();

        Assert.Equal(2, config.Buttons.Count);
        Assert.Equal((ButtonExternalPowerBehavior.ShowTier3, ButtonBatteryBehavior.OnWhenPressed, ButtonColor.Green),
            (config.Buttons[0].ExternalPowerBehavior, config.Buttons[0].BatteryBehavior, config.Buttons[0].Color));
        Assert.Equal(ButtonColor.White, config.Buttons[1].Color);
        // Actions[3] is tier 4 of button 2, whose short action was written as value 4.
        Assert.Equal((ButtonSwitchAction)4, config.Buttons[1].Actions[3].ShortPressSwitchAction);
        Assert.Equal(ButtonSwitchAction.SamsAsShortPress, config.Buttons[1].Actions[0].LongPressSwitchAction);
        // Button 3 does not exist on a two-button box, so reading its actions throws.
        Assert.Throws<ArgumentOutOfRangeException>(() => box.ReadBrisaZoAction(3));
    }

    [Fact]
    public void Factory_reset_brings_back_the_new_box_net_id()
    {
        StandIn.Plug(StandIn.Box5("RESET5"));
        using var box = BrisaZoDevice.Open("RESET5");
        box.WriteAndonNetId("01-02-03");
        box.WriteHfChannel(2);

        box.ResetToFactoryDefaults();

        // After ResetToFactoryDefaults, the net ID "01-02-03" and channel 2 written above read
        // back as "FF-FF-FF" and 0.
        Assert.Equal("FF-FF-FF", box.ReadAndonNetId());
        Assert.Equal(0, box.ReadHfChannel());
    }

    [Fact]
    public void Device_details_are_read_live_from_the_device()
    {
        StandIn.Plug(StandIn.Box5("DETAILS5"));
        using var box = BrisaZoDevice.Open("DETAILS5");
        // Writing channel 3 just before reading the details shows that HfChannel is read live
        // rather than kept from the open.
        box.WriteHfChannel(3);

        var details = box.ReadAdvancedDeviceInfo();

        Assert.Equal(FactoryDeviceType.WeAssistDashButton5T, details.FactoryDeviceType);
        Assert.Equal(RadioRegion.us, details.RadioRegion);
        Assert.Equal(3, details.FirmwareRevision);
        Assert.Equal(ProductionTestState.Passed, details.ProductionTestState);
        Assert.False(details.BootloaderRunning);
        Assert.Equal(3, details.HfChannel);
        Assert.Equal(box.RadioMacId, details.RadioMacId);
        Assert.False(string.IsNullOrEmpty(details.ProductNo));
    }

    [Fact]
    public void A_device_of_an_unexpected_type_is_refused_and_released()
    {
        StandIn.Plug(StandIn.Box2("UNEXPECTED2"));

        // Opening with an expected type that does not match the plugged two-button box throws.
        Assert.Throws<Exception>(() => BrisaZoDevice.Open("UNEXPECTED2", new[] { FactoryDeviceType.WeAssistTransceiver }));

        // The second open succeeding shows that the refused open released the device; a device
        // held open is left out of listings, as the scan test shows.
        using var box = BrisaZoDevice.Open("UNEXPECTED2");
        Assert.Equal(FactoryDeviceType.WeAssistDashButton2T, box.FactoryDeviceType);
    }

    [Fact]
    public void Acks_and_replies_are_validated()
    {
        StandIn.Plug(StandIn.Receiver("ACKRX1"));
        using var receiver = BrisaZoDevice.Open("ACKRX1");
        var device = receiver.FtdiDevice;

        // Factory reset with a wrong password: the device answers with a nonzero ack.
        device.Write(new byte[] { 0xAA, 0x01, 0x00, 0xAB });
        // The error message carries the nonzero ack value the device returned.
        Assert.Contains("received 1", Assert.Throws<InvalidAckException>(() => receiver.WaitForAck(TimeSpan.FromSeconds(1))).Message);
        // A read request: its reply is no ack.
        device.Write(new byte[] { 0xA2, 0x00, 0xA2 });
        Assert.Contains("No ack", Assert.Throws<InvalidAckException>(() => receiver.WaitForAck(TimeSpan.FromSeconds(1))).Message);
        // A reply of the wrong type, then one of the wrong length.
        Assert.Contains("msg type", Assert.Throws<Exception>(() => device.WriteCommand(new DeviceMessage(0xA0, null), 0xA3, 8)).Message);
        Assert.Contains("length", Assert.Throws<Exception>(() => device.WriteCommand(new DeviceMessage(0xA0, null), 0xA1, 7)).Message);
        // No reply at all: a receiver has no button configs.
        Assert.Throws<TimeoutException>(() => device.WriteCommand(new DeviceMessage(0x20, null), 0x21, null));
        // Close, then Dispose closes again, as the pages do.
        receiver.Close();
    }
}
