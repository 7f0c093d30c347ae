/*
 * Describes a release of this program by its version string, build time, release type and release
 * branch version.
 */
using System;

namespace BrisaZo.Models
{
    public class ReleaseVersionInfo
    {
        public string Version { get; set; }
        public DateTime BuildTime { get; set; }
        public ReleaseType ReleaseType { get; set; }
        public string ReleaseBranchVersion { get; set; }
    }
}
