using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.EmbeddedEnums;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Container
{
    /// <summary>
    /// The call table entry of one function block, filled from the block's run mode, event mode,
    /// cycle settings and catalogue id. The offsets are set by the generator.
    /// </summary>
    public class CallTableEntryContainer
    {
        private readonly CallTableEntry entry = new CallTableEntry();

        public CallTableEntryContainer(SelraTorFunctionBlock block)
        {
            FunctionBlockRunEventDeviceModes modes = FunctionBlockRunEventDeviceModes.None;

            Block = block;

            // Cycle and Never set no run flag: a cycle block runs by its frequency, a never block
            // not at all. The model has no device mode, so those bits stay clear.
            if (block.RunMode == SelraTorRunMode.Always)
                modes |= FunctionBlockRunEventDeviceModes.RunModeAlways;
            else if (block.RunMode == SelraTorRunMode.Change)
                modes |= FunctionBlockRunEventDeviceModes.RunModeChanged;

            if (block.EventMode == SelraTorEventMode.All)
                modes |= FunctionBlockRunEventDeviceModes.EventModeAll;
            else if (block.EventMode == SelraTorEventMode.Selected)
                modes |= FunctionBlockRunEventDeviceModes.EventModeSelected;

            entry.RunEventDeviceMode = modes;
            entry.CycleFrequency = checked((ushort)block.CycleFrequency);
            entry.CycleOffset = checked((ushort)block.CycleOffset);
            entry.CyclePriority = checked((byte)block.CyclePriority);
            entry.LocalCatalogType = Globals.GetFunctionBlockCatalogId(block.Catalogue);
        }

        public SelraTorFunctionBlock Block { get; private set; }

        public CallTableEntry Entry
        {
            get { return entry; }
        }
    }
}
