/*
 * Engine start results: zero is Ok, each other value names the stage that failed, and 9 reports an
 * engine that is already initialized.
 */
namespace NORREFEN.SelraTor.Data
{
    public enum ReturnCode
    {
        Ok = 0,
        InvalidLicenseFile = 1,
        InitializeConfigurationError = 2,
        InvalidDllPath = 3,
        InitializeDriverError = 4,
        InitializeFunctionBlockError = 5,
        ImportConfigurationError = 6,
        InitializeLoggingError = 7,
        InitializeCommunicationError = 8,
        EngineIsInitialized = 9,
    }
}
