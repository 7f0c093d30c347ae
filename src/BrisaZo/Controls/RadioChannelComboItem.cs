/*
 * Channel combo entry holding the device's channel number, shown one higher, so channel 0 is
 * displayed with number 1.
 */
using BrisaZo.Properties;

namespace BrisaZo.Controls;

public class RadioChannelComboItem
{
    public byte ChannelNo { get; init; }

    public RadioChannelComboItem(byte channelNo)
    {
        ChannelNo = channelNo;
    }

    public override string ToString()
    {
        return string.Format(Resources.ChannelN, ChannelNo + 1);
    }
}
