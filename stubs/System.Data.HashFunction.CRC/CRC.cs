/*
 * Stand-in for the NuGet package System.Data.HashFunction.CRC (not served by the registry here):
 * only what YModem calls. CRCFactory.Instance.Create(CRCConfig.XMODEM) gives an ICRC whose
 * ComputeHash returns the CRC-16/XMODEM (polynomial 0x1021, initial value 0, no reflection, no
 * final XOR) of the data, low byte first in Hash.
 */
using System.Data.HashFunction.Interfaces;

namespace System.Data.HashFunction.Interfaces
{
    public interface IHashValue
    {
        byte[] Hash { get; }
    }
}

namespace System.Data.HashFunction.CRC
{
    public interface ICRC
    {
        IHashValue ComputeHash(byte[] data);
    }

    public class CRCConfig
    {
        public static CRCConfig XMODEM { get; } = new CRCConfig { Polynomial = 0x1021, InitValue = 0 };

        public ushort Polynomial { get; private set; }
        public ushort InitValue { get; private set; }
    }

    public class CRCFactory
    {
        public static CRCFactory Instance { get; } = new CRCFactory();

        public ICRC Create(CRCConfig config) => new Crc16(config);

        private class Crc16 : ICRC
        {
            private readonly CRCConfig _config;

            public Crc16(CRCConfig config) => _config = config ?? throw new ArgumentNullException(nameof(config));

            public IHashValue ComputeHash(byte[] data)
            {
                ushort crc = _config.InitValue;
                foreach (var b in data)
                {
                    crc ^= (ushort)(b << 8);
                    for (int bit = 0; bit < 8; bit++)
                    {
                        crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ _config.Polynomial) : (ushort)(crc << 1);
                    }
                }
                return new HashValue(new[] { (byte)crc, (byte)(crc >> 8) });
            }
        }

        private class HashValue : IHashValue
        {
            public HashValue(byte[] hash) => Hash = hash;

            public byte[] Hash { get; }
        }
    }
}
