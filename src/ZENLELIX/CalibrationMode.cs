/*
 * Defines the two calibration kinds, DSNU and PRNU, numbered from one.
 */
namespace BraleLix.ZENLELIX
{
    public enum CalibrationMode
    {
        DSNU_CALIBRATION = 1,
        PRNU_CALIBRATION = 2
    }
}
