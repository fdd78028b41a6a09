/*
 * Defines four length units numbered 0 to 3, inches at zero.
 */
namespace PriteNex
{
    public enum REPORT_UNITS { INCHES = 0, FEET, CENTIMETERS, METERS };
}
