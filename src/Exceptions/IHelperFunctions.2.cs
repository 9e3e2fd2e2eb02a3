using BraleLix.ZENLELIX;

namespace BraleLix.Exceptions
{
    /// <summary>
    /// A list of helper functions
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
