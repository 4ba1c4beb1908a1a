/*
 * Commands for SendManagementCommand: machine restart or shutdown, or application restart.
 */
namespace NORREFEN.SelraTor.Data
{
    public enum ManagementCommands
    {
        RestartMachine = 0,
        ShutdownMachine = 1,
        RestartApplication = 2,
    }
}
