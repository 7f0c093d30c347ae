/*
 * Holds a single version string under the name CurrentVersion.
 */
namespace BrisaZo.Models
{
    public class UpdateInfo
    {
        public string CurrentVersion { get; set; }
    }
}
