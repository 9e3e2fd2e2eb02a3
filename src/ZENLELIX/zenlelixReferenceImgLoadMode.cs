/*
 * Selects where the reference image comes from: loaded from disc (0) or acquired from the camera
 * (1).
 */
namespace BraleLix.ZENLELIX
{
    /// <summary>
    /// <para>zenlelixReferenceImgLoadMode</para>
    /// </summary>
    public enum zenlelixReferenceImgLoadMode
    {
        ZENLELIX_LOAD_REF_IMG_FROM_DISC = 0,

        ZENLELIX_ACQUIRE_REF_IMG_FROM_CAMERA = 1
    }
}
