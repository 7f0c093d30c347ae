/*
 * Drives a two- or five-button box over the serial link. It reads and writes each button's power,
 * battery and colour byte and each button's five tier actions, packing enum values into bit
 * fields. ReadStoredConfig gathers net ID, channel, region, button settings and actions into one
 * stored config, with one request per setting and one action read per button.
 * WriteStoredConfigDeltas goes the other way: it reads each current value first and writes only
 * where the value differs, so unchanged settings cause no device writes. All requests run one
 * after another on the single device handle inherited from the base class.
 */
using BrisaZo.FTDI;
using BrisaZo.Hardware.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace BrisaZo.Hardware
{
    public class BrisaZoButtonBox : BrisaZoDevice
    {
        /// <summary>
        /// Fixed at construction from the factory device type (2 or 5); every loop and range check
        /// in this class uses it.
        /// </summary>
        private readonly int _numberOfButtons;
        public int NumberOfButtons => _numberOfButtons;

        /// <summary>
        /// Other factory types throw ArgumentException; by then the base constructor has already
        /// stored the device handle.
        /// </summary>
        public BrisaZoButtonBox(IDevice device, FactoryDeviceType factoryDeviceType) : base(device)
        {
            _numberOfButtons = factoryDeviceType switch
            {
                FactoryDeviceType.WeAssistDashButton2T => 2,
                FactoryDeviceType.WeAssistDashButton5T => 5,
                _ => throw new ArgumentException(_T.NT("Unexpected factory device type"), nameof(factoryDeviceType)),
            };
            FactoryDeviceType = factoryDeviceType;
        }

        public BrisaZoConfig ReadBrisaZoConfig()
        {
            var brisaZoConfig = new List<ButtonConfig>();

            // Request 0x20 carries no payload; the reply must be type 0x21 with one config byte
            // per button, in button order.
            var deviceMessage = _device.WriteCommand(new DeviceMessage(0x20, null), 0x21, (byte) _numberOfButtons);
            for (int buttonNo = 1; buttonNo <= _numberOfButtons; buttonNo++)
            {
                // Byte i of the reply belongs to button i+1.
                byte buttonConfig = deviceMessage.Payload[buttonNo - 1];
                brisaZoConfig.Add(GetButtonConfig(buttonNo, buttonConfig));
            }

            return new BrisaZoConfig
            {
                ButtonConfigs = brisaZoConfig.ToArray()
            };
        }

        /// <summary>
        /// Unpacks one config byte: bits 0–2 are the external power behaviour, bit 3 the battery
        /// behaviour and bits 4–6 the colour; bit 7 is ignored. Example: 0x2B (0010 1011) gives
        /// power 3, battery 1, colour 2.
        /// </summary>
        private static ButtonConfig GetButtonConfig(int buttonNo, byte buttonConfig)
        {
            return new ButtonConfig
            {
                ButtonNo = buttonNo,
                ExternalPowerBehavior = (ButtonExternalPowerBehavior)(buttonConfig & 0x07),
                BatteryBehavior = (ButtonBatteryBehavior)((buttonConfig & 0x08) >> 3),
                Color = (ButtonColor)((buttonConfig & 0x70) >> 4)
            };
        }

        /// <summary>
        /// Packs each button into the same layout GetButtonConfig reads and sends all buttons in
        /// one 0x21 message, which must be answered by an ack. Values are OR'd in unmasked, so
        /// power and colour must fit 0–7 and battery 0–1. Example: power 3, battery 1, colour 2
        /// gives 0x80 | 0x03 | 0x08 | 0x20 = 0xAB.
        /// </summary>
        public void WriteBrisaZoConfig(BrisaZoConfig config)
        {
            var payload = new List<byte>();
            for (int buttonNo = 1; buttonNo <= _numberOfButtons; buttonNo++)
            {
                // Single requires exactly one entry per button number: a missing or duplicated
                // button throws InvalidOperationException, and entries numbered above the button
                // count are ignored.
                var buttonConfig = config.ButtonConfigs.Single(x => x.ButtonNo == buttonNo);
                // Every written byte has bit 7 set; GetButtonConfig masks it out, so it never
                // appears in a read.
                byte buttonConfigByte = 0b_1000_0000;
                buttonConfigByte |= (byte)buttonConfig.ExternalPowerBehavior;
                buttonConfigByte |= (byte)((byte)buttonConfig.BatteryBehavior << 3);
                buttonConfigByte |= (byte)((byte)buttonConfig.Color << 4);
                payload.Add(buttonConfigByte);
            }

            var messageToSend = new DeviceMessage(0x21, payload.ToArray());
            var ack = _device.WriteCommand(messageToSend, 0xAC, 1);
            ValidateAck(ack);
        }

        public BrisaZoAction ReadBrisaZoAction(int buttonNo)
        {
            // Button numbers are 1-based and must not exceed the box's button count.
            if (buttonNo < 1 || buttonNo > _numberOfButtons) throw new ArgumentOutOfRangeException(nameof(buttonNo));

            // The device addresses buttons by 0-based index, so button 1 is sent as 0.
            var payload = new byte[] { (byte)(buttonNo - 1) };

            // The reply must be type 0x23 with six bytes: the button index, then one action byte
            // for each of tiers 1 to 5.
            var deviceMessage = _device.WriteCommand(new DeviceMessage(0x22, payload), 0x23, 0x06);
            var tierActions = new List<TierAction>();
            for (int tierNo = 1; tierNo <= 5; tierNo++)
            {
                // Tier n sits at payload index n because index 0 holds the button index. The low
                // nibble is the short press action and the high nibble the long press action, so
                // 0x31 means short 1, long 3.
                byte tierAction = deviceMessage.Payload[tierNo];
                tierActions.Add(new TierAction
                {
                    TierNo = tierNo,
                    ShortSwitchAction = (ButtonSwitchAction)(tierAction & 0x0F),
                    LongSwitchAction = (ButtonSwitchAction)((tierAction & 0xF0) >> 4),
                });
            }

            // The returned button number comes from the index byte in the reply, not from the
            // argument.
            return new BrisaZoAction
            {
                ButtonNo = (deviceMessage.Payload[0] & 0x07) + 1, // device number is 0,1,2 but Button No. is 1,2,3
                TierActions = tierActions.ToArray(),
            };
        }

        /// <summary>
        /// Sends the 0-based button index, then one byte for each tier 1–5 with the long press
        /// action in the high nibble and the short press action in the low nibble, and requires an
        /// ack. Short actions are OR'd in unmasked, so they must fit 0–15. Each tier 1–5 must
        /// appear exactly once in TierActions or Single throws; extra tiers are ignored.
        /// </summary>
        public void WriteBrisaZoAction(BrisaZoAction action)
        {
            if (action.ButtonNo < 1 || action.ButtonNo > _numberOfButtons) throw new ArgumentOutOfRangeException(nameof(action));

            var payload = new List<byte>{ (byte)(action.ButtonNo - 1) };
            for (int tierNo = 1; tierNo <= 5; tierNo++)
            {
                var tierAction = action.TierActions.Single(x => x.TierNo == tierNo);
                byte tierActionByte = (byte)tierAction.ShortSwitchAction;
                tierActionByte |= (byte)((int)tierAction.LongSwitchAction << 4);
                payload.Add(tierActionByte);
            }

            var messageToSend = new DeviceMessage(0x23, payload.ToArray());
            var ack = _device.WriteCommand(messageToSend, 0xAC, 1);
            ValidateAck(ack);
        }

        /// <summary>
        /// Makes three single-value requests, one config read and one action read per button.
        /// RadioRegion is not read here; it is the value cached when the device was opened.
        /// </summary>
        public StoredDeviceConfig ReadStoredConfig()
        {
            var config = new StoredDeviceConfig
            {
                AndonNetId = ReadAndonNetId(),
                RadioRegion = RadioRegion,
                RadioChannelNo = ReadHfChannel(),
                Buttons = new List<StoredButtonConfig>(),
            };
            var buttonsConfig = ReadBrisaZoConfig();
            for (int buttonNo = 1; buttonNo <= _numberOfButtons; buttonNo++)
            {
                var buttonConfig = buttonsConfig.ButtonConfigs.Single(x => x.ButtonNo == buttonNo);
                var actionConfig = ReadBrisaZoAction(buttonNo);
                var storedButtonConfig = new StoredButtonConfig
                {
                    ButtonNo = buttonNo,
                    BatteryBehavior = buttonConfig.BatteryBehavior,
                    Color = buttonConfig.Color,
                    ExternalPowerBehavior = buttonConfig.ExternalPowerBehavior,
                    Actions = actionConfig.TierActions.Select(x => new StoredTierAction
                    {
                        TierNo = x.TierNo,
                        ShortPressSwitchAction = x.ShortSwitchAction,
                        LongPressSwitchAction = x.LongSwitchAction,
                    }).ToList()
                };
                config.Buttons.Add(storedButtonConfig);
            }

            return config;
        }

        /// <summary>
        /// Maps the button count to the user device type a box of that size should report.
        /// </summary>
        private UserDeviceType GetExpectedUserDeviceType()
        {
            return _numberOfButtons switch
            {
                2 => UserDeviceType.BrisaZoBox2T,
                5 => UserDeviceType.BrisaZoBox5T,
                _ => throw new Exception(_T.NT("Unexpected numberOfButtons")),
            };
        }

        /// <summary>
        /// Reads each setting before writing it and writes only those that differ, in this order:
        /// user device type, net ID, channel, button config, then each button's actions. Every
        /// button from 1 to the count must appear exactly once in config.Buttons or Single throws.
        /// </summary>
        public void WriteStoredConfigDeltas(StoredDeviceConfig config)
        {
            var expectedUserDeviceType = GetExpectedUserDeviceType();
            var userDeviceType = ReadUserDeviceType();
            // The expected user device type comes from the button count, not from the stored
            // config.
            if (userDeviceType != expectedUserDeviceType) WriteUserDeviceType(expectedUserDeviceType);

            var andonNetId = ReadAndonNetId();
            if (andonNetId != config.AndonNetId) WriteAndonNetId(config.AndonNetId);

            byte hfChannel = ReadHfChannel();
            if (hfChannel != config.RadioChannelNo) WriteHfChannel(config.RadioChannelNo);

            var buttonConfigs = new List<ButtonConfig>();
            for (int buttonNo = 1; buttonNo <= _numberOfButtons; buttonNo++)
            {
                var storedButtonConfig = config.Buttons.Single(x => x.ButtonNo == buttonNo);
                var buttonConfig = new ButtonConfig
                {
                    ButtonNo = storedButtonConfig.ButtonNo,
                    BatteryBehavior = storedButtonConfig.BatteryBehavior,
                    ExternalPowerBehavior = storedButtonConfig.ExternalPowerBehavior,
                    Color = storedButtonConfig.Color,
                };
                buttonConfigs.Add(buttonConfig);
            }
            var newBrisaZoConfig = new BrisaZoConfig
            {
                ButtonConfigs = buttonConfigs.ToArray(),
            };
            var originalBrisaZoConfig = ReadBrisaZoConfig();
            // Records compare array properties by reference, so two configs with equal contents
            // would still count as unequal. Comparing the serialized forms checks the contents
            // instead. Both sides list buttons in ascending order, so only real differences
            // trigger a write.
            if (JsonSerializer.Serialize(newBrisaZoConfig) != JsonSerializer.Serialize(originalBrisaZoConfig))
                WriteBrisaZoConfig(newBrisaZoConfig);

            for (int buttonNo = 1; buttonNo <= _numberOfButtons; buttonNo++)
            {
                var actions = new List<TierAction>();
                // Actions keep their stored order. The device read returns tiers 1–5 in order, so
                // a stored list in another order serializes differently and causes a write even
                // when the values match.
                foreach (var storedActionConfig in config.Buttons.Single(x => x.ButtonNo == buttonNo).Actions)
                {
                    var tierAction = new TierAction
                    {
                        TierNo = storedActionConfig.TierNo,
                        ShortSwitchAction = storedActionConfig.ShortPressSwitchAction,
                        LongSwitchAction = storedActionConfig.LongPressSwitchAction,
                    };
                    actions.Add(tierAction);
                }

                var newBrisaZoAction = new BrisaZoAction
                {
                    ButtonNo = buttonNo,
                    TierActions = actions.ToArray()
                };
                var originalBrisaZoAction = ReadBrisaZoAction(buttonNo);
                // Uses the same serialized comparison as the button config; the write then
                // requires each tier 1–5 exactly once.
                if (JsonSerializer.Serialize(newBrisaZoAction) != JsonSerializer.Serialize(originalBrisaZoAction))
                    WriteBrisaZoAction(newBrisaZoAction);
            }
        }
    }
}
