/*
 * Sound choices: zero means no sound, and 1 to 7 each select one sound.
 */
namespace NORREFEN.SelraTor.Data
{
    public enum   SoundTaskValues
    {
        NoSound = 0,
        Sound1 = 1,
        Sound2 = 2,
        Sound3 = 3,
        Sound4 = 4,
        Sound5 = 5,
        Sound6 = 6,
        Sound7 = 7,
    }
}
