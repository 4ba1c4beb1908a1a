/*
 * Heater task modes, numbered from Antifreeze (0) up to ComfortPlus (5).
 */
namespace NORREFEN.SelraTor.Data
{
    public enum HeaterTaskModes
    {
        Antifreeze = 0,
        OutOfHome = 1,
        Sleep = 2,
        Economy = 3,
        Comfort = 4,
        ComfortPlus = 5,
    }
}
