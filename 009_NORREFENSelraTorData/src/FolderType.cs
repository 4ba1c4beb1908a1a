/*
 * Folder kinds that ListFolder takes; the three wizard folders are fixed at 500 to 502, apart from
 * the implicit run that starts at zero.
 */
namespace NORREFEN.SelraTor.Data
{
    public enum FolderType
    {
        Invalid,
        Bin,
        Config,
        Dll,
        Picture,
        ProgramData,
        Screen,
        Value,
        Cache,
        WebVisu,
        SystemConfiguration,
        RemoveableMedia,
        Wizard,
        Script,
        Skin,
        WizardStructureEditor = 500,
        WizardFunctionBlockCreator = 501,
        WizardScreenDesigner = 502,
    }
}
