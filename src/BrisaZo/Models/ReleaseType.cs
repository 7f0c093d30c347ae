/*
 * Release stages a build can carry: DevSnapshot, Beta or RTM.
 */
namespace BrisaZo.Models
{
    public enum ReleaseType
    {
        DevSnapshot,
        Beta,
        RTM
    }
}
