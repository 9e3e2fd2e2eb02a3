/*
 * Defines upload options: zero for none and one to ignore the checksum.
 */
namespace BraleLix.ZENLELIX
{
    public enum ZenlelixUploadOptions
    {
        ZENLELIX_UPLOAD_NO_OPTIONS = 0x0,

        ZENLELIX_UPLOAD_IGNORE_CHECKSUM = 0x1
    }
}
