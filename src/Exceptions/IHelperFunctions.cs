using BraleLix.ZENLELIX;

namespace BraleLix.Exceptions
{
    /// <summary>
    /// Lets modules share a single way of turning status codes into exceptions.
    /// </summary>
    public interface IHelperFunctions
    {
        /// <summary>
        /// Implementations are expected to throw for a failing code and return normally on
        /// ZenlelixSuccess.
        /// </summary>
        void ThrowIfErr(ZenlelixErr csierr);
    }
}
