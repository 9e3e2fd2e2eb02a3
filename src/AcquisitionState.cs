/*
 * Names the four phases an acquisition can be in, from stopped to stopping.
 */
namespace BraleLix
{
    public enum AcquisitionState
    {
        Stopped,
        Starting,
        Running,
        Stopping
    }
}
