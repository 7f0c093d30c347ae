/*
 * Callbacks into the main dialog for file import and export, factory reset, and returning to the
 * scan page.
 */
namespace BrisaZo
{
    public interface IMainDialogFeedback
    {
        void ImportFromFile();
        void ExportToFile();
        void ResetToFactoryDefaults();
        void SwitchToScanForDevicePage(bool ignoreConnectedSerialNumber = true);
    }
}
