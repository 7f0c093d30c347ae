/*
 * One progress report that YModem passes to ReportProgress: a message plus the current step out of
 * the total steps.
 */
namespace BrisaZo.Firmware
{
    public class FWUpdateProgressInfo
    {
        public string Message { get; set; }
        public int CurrentStep { get; set; }
        public int TotalSteps { get; set; }
    }
}
