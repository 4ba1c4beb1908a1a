/*
 * Percent steps of five from 0 to 100, stored as the step index, so value n means n × 5 percent
 * and Percent35 is 7. Auto stands apart at 31, as in BooleanTaskStates.
 */
namespace NORREFEN.SelraTor.Data
{
    public enum   PercentTaskValues
    {
        Percent0 = 0,
        Percent5 = 1,
        Percent10 = 2,
        Percent15 = 3,
        Percent20 = 4,
        Percent25 = 5,
        Percent30 = 6,
        Percent35 = 7,
        Percent40 = 8,
        Percent45 = 9,
        Percent50 = 10,
        Percent55 = 11,
        Percent60 = 12,
        Percent65 = 13,
        Percent70 = 14,
        Percent75 = 15,
        Percent80 = 16,
        Percent85 = 17,
        Percent90 = 18,
        Percent95 = 19,
        Percent100 = 20,
        Auto = 31,
    }
}
