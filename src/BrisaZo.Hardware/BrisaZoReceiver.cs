/*
 * Drives the receiver, whose extra setting is one action for each of five tiers. Reads keep the
 * low three bits of each of five reply bytes. Writes send the five actions with bit 7 set on each
 * and require the single reply byte to be zero.
 */
using BrisaZo.FTDI;
using System;
using System.Linq;

namespace BrisaZo.Hardware
{
    public class BrisaZoReceiver : BrisaZoDevice
    {
        public BrisaZoReceiver(IDevice device, FactoryDeviceType factoryDeviceType) : base(device)
        {
            if (factoryDeviceType != FactoryDeviceType.WeAssistTransceiver)
                throw new ArgumentException(_T.NT("Unexpected factory device type"), nameof(factoryDeviceType));
            FactoryDeviceType = factoryDeviceType;
        }

        public ReceiverTierConfig ReadReceiverTierConfig()
        {
            // Request 0x14 expects a five-byte 0x15 reply in which byte n holds tier n+1.
            var deviceMessage = _device.WriteCommand(new DeviceMessage(0x14, null), 0x15, 0x05);
            var receiverTierConfig = new ReceiverTierConfig();
            receiverTierConfig.TierActions = new ReceiverTierAction[]
            {
                (ReceiverTierAction)(deviceMessage.Payload[0] & 0x07),
                (ReceiverTierAction)(deviceMessage.Payload[1] & 0x07),
                (ReceiverTierAction)(deviceMessage.Payload[2] & 0x07),
                (ReceiverTierAction)(deviceMessage.Payload[3] & 0x07),
                (ReceiverTierAction)(deviceMessage.Payload[4] & 0x07)
            };
            return receiverTierConfig;
        }

        /// <summary>
        /// A null or wrongly sized TierActions array throws ArgumentException, because null?.Length
        /// is null and so not equal to 5. Actions must fit 0–7 to read back unchanged, since reads
        /// keep only the low three bits.
        /// </summary>
        public void WriteReceiverTierConfig(ReceiverTierConfig config)
        {
            if (config.TierActions?.Length != 5) 
                throw new ArgumentException(_T.NT("Expected 5 TierActions in ReceiverTierConfig"), nameof(config));
            var payload = new byte[] 
            {
                (byte)((byte)config.TierActions[0] | 0x80),
                (byte)((byte)config.TierActions[1] | 0x80),
                (byte)((byte)config.TierActions[2] | 0x80),
                (byte)((byte)config.TierActions[3] | 0x80),
                (byte)((byte)config.TierActions[4] | 0x80)
            };
            var deviceMessage = _device.WriteCommand(new DeviceMessage(0x15, payload), 0xAC, 1);
            // Single throws unless the reply payload is exactly one byte, and a nonzero byte
            // throws.
            if (deviceMessage.Payload.Single() != 0)
                throw new Exception(_T.NT("No ack data received"));
        }
    }
}
