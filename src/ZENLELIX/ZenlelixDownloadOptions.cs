/*
 * Defines download options, which have a single zero value meaning no options.
 */
namespace BraleLix.ZENLELIX
{
    public enum ZenlelixDownloadOptions
    {
        ZENLELIX_DOWNLOAD_NO_OPTIONS = 0x0
    }
}
