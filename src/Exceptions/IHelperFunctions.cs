using BraleLix.ZENLELIX;

namespace BraleLix.Exceptions
{
    /// <summary>
    /// Lets modules share a single way of turning status codes into exceptions.
    /// </summary>
    public interface IHelperFunctions
    {
        void ThrowIfErr(ZenlelixErr csierr);
    }
}
