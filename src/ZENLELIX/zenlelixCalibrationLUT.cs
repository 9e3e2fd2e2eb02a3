/*
 * Names four lookup tables, two for DSNU and two for PRNU, numbered one to four.
 */
namespace BraleLix.ZENLELIX
{
    /// <summary>
    /// <para>zenlelixCalibrationLUT - enum</para>
    /// </summary>
    public enum zenlelixCalibrationLUT
    {
        ZENLELIX_DSNU_LUT1 = 1,

        ZENLELIX_DSNU_LUT2 = 2,

        ZENLELIX_PRNU_LUT1 = 3,

        ZENLELIX_PRNU_LUT2 = 4
    }
}
