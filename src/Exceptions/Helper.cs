using BraleLix.ZENLELIX;

namespace BraleLix.Exceptions
{
    public class Helper
    {
        /// <summary>
        /// ZenlelixSuccess returns normally. ZenlelixAborted maps to its own type so that loops can tell
        /// cancellation apart from failure.
        /// </summary>
        public static void ThrowIfErr(ZenlelixErr zenlelixErr)
        {
            if (zenlelixErr != ZenlelixErr.ZenlelixSuccess)
            {
                switch (zenlelixErr)
                {
                    case ZenlelixErr.ZenlelixAborted:
                        throw new AbortedException();
                    default:
                        throw new GenericException(zenlelixErr);
                }
            }
        }
    }
}
