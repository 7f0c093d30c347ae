/*
 * Base for both device kinds: it owns one open FTDI serial handle and implements the request–reply
 * commands both kinds share. Each command is a request message answered either by a reply of a
 * given type or by an ack of type 0xAC holding one zero byte. A setting's write request reuses the
 * type of that setting's read reply; for example, the channel is read with 0xB0→0xB1 and written
 * with 0xB1→ack. Open connects at 115200 baud, reads the hardware info block to learn the factory
 * device type, builds the matching receiver or button box and copies identity fields into it.
 * GetDeviceInfoList opens each matching USB device just long enough to copy that identity.
 */
using BrisaZo.FTDI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BrisaZo.Hardware
{
    public abstract class BrisaZoDevice : IDisposable
    {
        /// <summary>
        /// Used by every command; owned by this object and disposed with it.
        /// </summary>
        protected readonly IDevice _device;
        protected BrisaZoDevice(IDevice device)
        {
            _device = device ?? throw new ArgumentNullException(nameof(device));
        }

        public FactoryDeviceType FactoryDeviceType { get; protected set; }
        public UserDeviceType UserDeviceType { get; protected set; }
        /// <summary>
        /// This and the properties below are set by Open from replies read at open time; later
        /// changes on the device are not reflected.
        /// </summary>
        public string RadioMacId { get; protected set; }
        public bool BootloaderRunning { get; protected set; }
        public byte FirmwareRevision { get; protected set; }
        public byte FirmwarePubKeyNumber { get; protected set; }
        public RadioRegion RadioRegion { get; protected set; }

        /// <summary>
        /// Only devices whose USB description matches are opened. A device that times out or raises
        /// an FTDI error is left out, so an empty list can mean no device is connected or all are
        /// busy. withRetry is only passed on to the enumeration.
        /// </summary>
        public static List<BrisaZoDeviceInfo> GetDeviceInfoList(bool withRetry)
        {
            var brisaZoDeviceInfoList = new List<BrisaZoDeviceInfo>();
            var deviceInfoList = Device.GetDeviceInfoList(withRetry);
            foreach (var deviceInfo in deviceInfoList)
            {
                if (deviceInfo.IsBrisaZoDeviceDescription())
                {
                    try
                    {
                        using (var brisaZoDevice = Open(deviceInfo.SerialNumber))
                        {
                            var brisaZoDeviceInfo = new BrisaZoDeviceInfo
                            {
                                SerialNumber = deviceInfo.SerialNumber,
                                FactoryDeviceType = brisaZoDevice.FactoryDeviceType,
                                UserDeviceType = brisaZoDevice.UserDeviceType,
                                RadioMacId = brisaZoDevice.RadioMacId,
                                BootloaderRunning = brisaZoDevice.BootloaderRunning,
                                FirmwareRevision = brisaZoDevice.FirmwareRevision,
                                FirmwarePubKeyNumber = brisaZoDevice.FirmwarePubKeyNumber,
                            };
                            // Close ends the connection at once; the using block then disposes the
                            // handle.
                            brisaZoDevice.Close();
                            brisaZoDeviceInfoList.Add(brisaZoDeviceInfo);
                        }
                    }
                    catch (TimeoutException)
                    {
                        //device is in use
                    }
                    catch (FtdiException)
                    {
                        //device is in use
                    }
                }
            }
            return brisaZoDeviceInfoList;
        }

        /// <summary>
        /// When expectedFactoryDeviceType is given, a device of any other type is rejected with an
        /// exception. Only the receiver and the two button box types get a class; any other type
        /// throws.
        /// </summary>
        public static BrisaZoDevice Open(string serialNumber, FactoryDeviceType[] expectedFactoryDeviceType = null)
        {
            var deviceOptions = new DeviceOptions { BaudRate = 115200 };
            var device = Device.Open(serialNumber, deviceOptions);
            BrisaZoDevice brisaZoDevice = null;
            try
            {
                // The hardware info is read before any object is built, because the factory type it
                // carries picks the class.
                var hardwareInfo = ReadHardwareInfo(device);
                if (expectedFactoryDeviceType != null && !expectedFactoryDeviceType.Contains(hardwareInfo.FactoryDeviceType))
                    throw new Exception(_T.NT("Factory device type was not expected"));
                brisaZoDevice = hardwareInfo.FactoryDeviceType switch
                {
                    FactoryDeviceType.WeAssistTransceiver =>
                        new BrisaZoReceiver(device, hardwareInfo.FactoryDeviceType),
                    FactoryDeviceType.WeAssistDashButton2T or FactoryDeviceType.WeAssistDashButton5T =>
                        new BrisaZoButtonBox(device, hardwareInfo.FactoryDeviceType),
                    _ => throw new Exception(_T.NT("Invalid factory device type")),
                };
                // The MAC ID takes a second request; the other fields come from the hardware info
                // reply already read.
                brisaZoDevice.RadioMacId = ReadRadioMacId(device);
                brisaZoDevice.BootloaderRunning = hardwareInfo.BootloaderRunning;
                brisaZoDevice.FirmwareRevision = hardwareInfo.FirmwareRevision;
                brisaZoDevice.FactoryDeviceType = hardwareInfo.FactoryDeviceType;
                brisaZoDevice.UserDeviceType = hardwareInfo.UserDeviceType;
                brisaZoDevice.FirmwarePubKeyNumber = hardwareInfo.FirmwarePubKeyNumber;
                brisaZoDevice.RadioRegion = hardwareInfo.RadioRegion;
                return brisaZoDevice;
            }
            catch (Exception)
            {
                // If reading the hardware info, the type check, building the object or reading the
                // MAC ID fails, the object, if any, and the raw handle are disposed before the
                // exception is rethrown.
                brisaZoDevice?.Dispose();
                device?.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Exposes the underlying handle to callers that talk to the device directly.
        /// </summary>
        public IDevice FtdiDevice => _device;

        public HardwareInfo ReadHardwareInfo() => ReadHardwareInfo(_device);

        /// <summary>
        /// Request 0xA0 expects an 8-byte 0xA1 reply. Bytes 0–6 are factory type, user type, radio
        /// region, hardware, bootloader and firmware revisions, and public key number; byte 7 holds
        /// flags.
        /// </summary>
        private static HardwareInfo ReadHardwareInfo(IDevice device)
        {
            var deviceMessage = device.WriteCommand(new DeviceMessage(0xA0, null), 0xA1, 8);

            // Flag byte: bits 0–1 give the production test state, bit 2 clear means the bootloader
            // is running, bits 2–3 equal to binary 10 mean firmware is required, and bit 4 set
            // means an invalid signature. Example: 0x0A gives state 2 (Passed), bootloader
            // running, firmware required and a valid signature.
            return new HardwareInfo
            {
                FactoryDeviceType = (FactoryDeviceType)deviceMessage.Payload[0],
                UserDeviceType = (UserDeviceType)deviceMessage.Payload[1],
                RadioRegion = (RadioRegion)deviceMessage.Payload[2],
                HardwareRevision = deviceMessage.Payload[3],
                BootloaderRevision = deviceMessage.Payload[4],
                FirmwareRevision = deviceMessage.Payload[5],
                FirmwarePubKeyNumber = deviceMessage.Payload[6],

                BootloaderRunning = (deviceMessage.Payload[7] & 0x04) == 0,
                ProductionTestState = GetProductionTestState(deviceMessage.Payload[7]),
                FirmwareRequired = (deviceMessage.Payload[7] & 0x0C) == 0x08,
                InvalidSignature = (deviceMessage.Payload[7] & 0x10) == 0x10,
            };
        }

        /// <summary>
        /// Only the two low bits are used, so each of the four possible values maps to one state.
        /// </summary>
        private static ProductionTestState GetProductionTestState(byte hardwareInfoFlags)
        {
            return (hardwareInfoFlags & 0x03) switch
            {
                0 => ProductionTestState.NotPerformed,
                1 => ProductionTestState.Failed,
                2 => ProductionTestState.Passed,
                3 => ProductionTestState.Sealed,
                _ => throw new Exception(_T.NT("Invalid value")),
            };
        }

        public void ResetToFactoryDefaults()
        {
            var payload = new byte[] { 0xF0 }; // apply this password
            // A nonzero ack byte or a malformed reply throws InvalidAckException.
            var response = _device.WriteCommand(new DeviceMessage(0xAA, payload), 0xAC, expectedPayloadLength: 1);
            ValidateAck(response);
        }

        public string ReadRadioMacId() => ReadRadioMacId(_device);

        private static string ReadRadioMacId(IDevice device)
        {
            // Reply 0xA9 must carry three bytes, which MacIdConverter turns into the string form.
            var deviceMessage = device.WriteCommand(new DeviceMessage(0xA8, null), 0xA9, 3);
            return MacIdConverter.FromByteArray(deviceMessage.Payload);
        }

        public byte ReadHfChannel()
        {
            var deviceMessage = _device.WriteCommand(new DeviceMessage(0xB0, null), 0xB1, 1);
            return deviceMessage.Payload[0];
        }

        public void WriteHfChannel(byte hfChannel)
        {
            var payload = new byte[] { hfChannel };
            var ack = _device.WriteCommand(new DeviceMessage(0xB1, payload), 0xAC, 1);
            ValidateAck(ack);
        }

        /// <summary>
        /// The net ID uses the same three-byte format and converter as the radio MAC ID.
        /// </summary>
        public string ReadAndonNetId()
        {
            var deviceMessage = _device.WriteCommand(new DeviceMessage(0xB2, null), 0xB3, 3);
            return MacIdConverter.FromByteArray(deviceMessage.Payload);
        }

        public void WriteAndonNetId(string andonNetId)
        {
            // MacIdConverter turns the ID string back into bytes before sending.
            var payload = MacIdConverter.ToByteArray(andonNetId);
            var ack = _device.WriteCommand(new DeviceMessage(0xB3, payload), 0xAC, 1);
            ValidateAck(ack);
        }

        public string ReadArticleNumber()
        {
            // No reply length is fixed here; the whole payload is decoded as ASCII.
            var deviceMessage = _device.WriteCommand(new DeviceMessage(0xA4, null), 0xA5);
            return Encoding.ASCII.GetString(deviceMessage.Payload);
        }

        public void WriteArticleNumber(string articleNumber)
        {
            // ASCII gives one byte per character, so the 40-character limit also caps the payload
            // at 40 bytes. Non-ASCII characters are sent as '?'. A null string throws on the
            // length check.
            if (articleNumber.Length > 40) 
                throw new ArgumentException(_T.NT("Max. 40 chars allowed"), nameof(articleNumber));

            var payload = Encoding.ASCII.GetBytes(articleNumber);
            var ack = _device.WriteCommand(new DeviceMessage(0xA5, payload), 0xAC, 1);
            ValidateAck(ack);
        }

        public UserDeviceType ReadUserDeviceType()
        {
            var deviceMessage = _device.WriteCommand(new DeviceMessage(0xA2, null), 0xA3, 1);
            // Single throws unless the payload is exactly one byte.
            return (UserDeviceType)deviceMessage.Payload.Single();
        }

        public void WriteUserDeviceType(UserDeviceType userDeviceType)
        {
            var payload = new byte[] { (byte)userDeviceType };
            var ack = _device.WriteCommand(new DeviceMessage(0xA3, payload), 0xAC, 1);
            ValidateAck(ack);
        }

        /// <summary>
        /// Sends nothing: it reads the next message within the timeout and requires it to be a
        /// positive ack.
        /// </summary>
        public void WaitForAck(TimeSpan timeout)
        {
            var deviceMessage = _device.ReadMessage(timeout);
            ValidateAck(deviceMessage);
        }

        /// <summary>
        /// Checks in this order: type 0xAC, then length 1, then value 0. The length check must come
        /// before Single, which would otherwise throw InvalidOperationException instead of
        /// InvalidAckException.
        /// </summary>
        protected static void ValidateAck(DeviceMessage deviceMessage)
        {            
            if (deviceMessage.MsgType != 0xAC)
                throw new InvalidAckException(_T.NT("No ack message type received"));
            if (deviceMessage.Payload.Length != 1)
                throw new InvalidAckException(_T.NT($"Ack message payload has unexpected length. Expected: 1, received: {deviceMessage.Payload.Length}"));
            if (deviceMessage.Payload.Single() != 0)
                throw new InvalidAckException(_T.NT($"Ack message data did not report ACK data. Expected value: 0, received {deviceMessage.Payload.Single()}"));
        }

        /// <summary>
        /// Combines one hardware info read with four further requests, so every value here is read
        /// live, not the one cached at open.
        /// </summary>
        public AdvancedDeviceInfo ReadAdvancedDeviceInfo()
        {
            var hardwareInfo = ReadHardwareInfo();

            return new AdvancedDeviceInfo
            {
                FactoryDeviceType = hardwareInfo.FactoryDeviceType,
                UserDeviceType = hardwareInfo.UserDeviceType,
                HardwareRevision = hardwareInfo.HardwareRevision,
                FirmwareRevision = hardwareInfo.FirmwareRevision,
                BootloaderRevision = hardwareInfo.BootloaderRevision,
                BootloaderRunning = hardwareInfo.BootloaderRunning,
                ProductionTestState = hardwareInfo.ProductionTestState,
                RadioRegion = hardwareInfo.RadioRegion,
                FirmwarePubKeyNumber = hardwareInfo.FirmwarePubKeyNumber,
                FirmwareRequired = hardwareInfo.FirmwareRequired,
                InvalidSignature = hardwareInfo.InvalidSignature,
                ProductNo = ReadArticleNumber(),
                RadioMacId = ReadRadioMacId(),
                HfChannel = ReadHfChannel(),
                AndonNetId = ReadAndonNetId(),
            };
        }

        public void StartFirmwareUpdate()
        {
            //result can only be received by polling the device again if the device is a receiver
            //if the device is a button box, it resets itself
            var deviceMessage = _device.WriteCommand(new DeviceMessage(0xAB, null), 0xAC, 1);
            ValidateAck(deviceMessage);
        }

        /// <summary>
        /// Closes the port without marking the object disposed; Dispose still disposes the handle
        /// afterwards.
        /// </summary>
        public void Close()
        {
            _device.Close();
        }

        #region IDisposable Support
        private bool _disposedValue;

        /// <summary>
        /// The flag makes repeated Dispose calls dispose the handle only once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    _device?.Dispose();
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
