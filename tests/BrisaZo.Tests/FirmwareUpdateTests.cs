/*
 * Exercises firmware transfer. A box is opened, StartFirmwareUpdate is called, and the firmware
 * binary, parameter and signature files are sent with YModem.SendFile. YModem.SendEndOfSession
 * ends the session, and the test then waits for the device's ack. The tests check the per-block
 * progress steps and the firmware revision after a restart. They also check that block numbers
 * wrap, and that a graceful abort leaves the box requiring firmware.
 */
using BrisaZo.Firmware;
using BrisaZo.FTDI;
using BrisaZo.Hardware;
using BrisaZo.Repositories;
using Xunit;

namespace BrisaZo.Tests;

public class FirmwareUpdateTests
{
    /// <summary>
    /// Progress keeps every report in arrival order, so block steps can be filtered and checked
    /// afterwards.
    /// </summary>
    private class Progress : IFWUpdateProgress
    {
        public List<FWUpdateProgressInfo> Reports { get; } = new();
        public void ReportProgress(FWUpdateProgressInfo progressInfo) => Reports.Add(progressInfo);
    }

    [Fact]
    public void Firmware_files_go_over_ymodem_and_the_device_restarts_with_the_new_revision()
    {
        // The box is plugged in its bootloader state, with 5 given as its revision after the
        // update.
        StandIn.Plug(StandIn.Box5("FWUP5", "bootloader", revisionAfterUpdate: 5));
        var files = FirmwareRepository.GetFirmwareFile(FactoryDeviceType.WeAssistDashButton5T);
        var progress = new Progress();

        using (var device = BrisaZoDevice.Open("FWUP5"))
        {
            Assert.True(device.BootloaderRunning);
            // StartFirmwareUpdate comes before the first SendFile, the order every test here uses.
            device.StartFirmwareUpdate();
            YModem.SendFile(device.FtdiDevice, "firmware.binary", files.FirmwareBinary, "firmware", progress);
            YModem.SendFile(device.FtdiDevice, "firmware.params", files.FirmwareParams, "parameter", progress);
            YModem.SendFile(device.FtdiDevice, "firmware.signature", files.FirmwareSignature, "signature", progress);
            YModem.SendEndOfSession(device.FtdiDevice, progress);
            device.WaitForAck(TimeSpan.FromSeconds(5));
            device.Close();
        }

        // The 5000-byte binary: five 1 KiB blocks, the last one padded, step n of blocks + 1.
        var binaryBlocks = progress.Reports.Where(x => x.Message.StartsWith("Sending firmware file firmware (")).ToList();
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, binaryBlocks.Select(x => x.CurrentStep));
        Assert.All(binaryBlocks, x => Assert.Equal(6, x.TotalSteps));
        using var restarted = BrisaZoDevice.Open("FWUP5");
        var info = restarted.ReadHardwareInfo();
        // The revision read after reopening must equal the repository's available revision for the
        // five-button type.
        Assert.Equal(FirmwareRepository.GetAvailableFirmwareRevision(FactoryDeviceType.WeAssistDashButton5T), info.FirmwareRevision);
        Assert.False(info.BootloaderRunning);
        Assert.False(info.FirmwareRequired);
    }

    [Fact]
    public void Block_numbers_wrap_after_255_blocks()
    {
        StandIn.Plug(StandIn.Box5("FWWRAP5"));
        using var device = BrisaZoDevice.Open("FWWRAP5");
        device.StartFirmwareUpdate();

        // 260 × 1024 + 1 bytes make 261 blocks of 1 KiB: 260 full blocks and one holding a single
        // byte. YModem's one-byte block number must therefore pass 255 and wrap. A null progress
        // is accepted.
        YModem.SendFile(device.FtdiDevice, "firmware.binary", new byte[260 * 1024 + 1], "firmware", null);
        YModem.SendEndOfSession(device.FtdiDevice, null);

        device.WaitForAck(TimeSpan.FromSeconds(5));
    }

    [Fact]
    public void Cancel_sends_the_abort_and_leaves_the_device_in_its_bootloader()
    {
        StandIn.Plug(StandIn.Box5("FWCANCEL5", "transfer"));
        // Plug rewrites the device file, so FWCANCEL5 is the only device and Single succeeds.
        var serial = Device.GetDeviceInfoList(true).Single().SerialNumber;

        using (var device = Device.Open(serial, new DeviceOptions()))
        {
            // The abort is sent over the raw Device rather than through BrisaZoDevice.
            YModem.SendGracefulAbort(device);
        }

        using var aborted = BrisaZoDevice.Open("FWCANCEL5");
        Assert.True(aborted.ReadHardwareInfo().FirmwareRequired);
    }
}
