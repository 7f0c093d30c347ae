/*
 * Receives firmware update progress as FWUpdateProgressInfo values through one callback.
 */
namespace BrisaZo.Firmware
{
    public interface IFWUpdateProgress
    {
        void ReportProgress(FWUpdateProgressInfo progressInfo);
    }
}
