/*
 * Holds one call-table record in a sequential, 4-byte-packed marshaled layout: a combined mode
 * flag value, the cycle frequency, offset and priority, a catalog type and three 32-bit offsets.
 * The static constructor runs once to fix Size from that layout and to build CsvHeader from
 * thirteen strings returned by Module1 calls. GetCsv renders the record as one text row: six tests
 * of the mode flags, then the seven numeric fields, with a Module1 string after each value. The
 * properties only read and write the fields, so the row and the byte image always reflect the
 * values set last.
 */
using System;
using System.Runtime.InteropServices;
using NORREFEN.Common.Runtime.InteropServices;
using NORREFEN.Common.Security.Cryptography;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.EmbeddedEnums;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    public sealed class CallTableEntry
    {
        /// <summary>
        /// Declaration order is the marshaled order, so moving, adding or retyping a field changes
        /// Size and the entry's bytes. Under Pack = 4 a padding byte follows cyclePriority, which
        /// lets localCatalogType start on a 2-byte boundary.
        /// </summary>
        private FunctionBlockRunEventDeviceModes runModeAndEventMode;

        private UInt16 cycleFrequency;
        private UInt16 cycleOffset; 
        private byte cyclePriority;

        private UInt16 localCatalogType;
        private UInt32 localConfigOffset;
        private UInt32 fbMemOffset;
        private UInt32 localFullImageOffset;

        /// <summary>
        /// Assigned only in the static constructor and read-only afterwards.
        /// </summary>
        internal static readonly String CsvHeader;

        /// <summary>
        /// Byte count of one marshaled entry, fixed for the process once the static constructor has
        /// run.
        /// </summary>
        public static readonly Int32 Size;

        static CallTableEntry()
        {
            // Marshal.SizeOf measures the unmanaged sequential layout including padding, and that
            // figure then goes through CalculateSizeAccordingAlignment with 4-byte packing.
            Size = Marshal.SizeOf(typeof(CallTableEntry)).CalculateSizeAccordingAlignment(System.Reflection.Emit.PackingSize.Size4);

            // The header grows from String.Empty by appending the thirteen lookups below, and the
            // call order is the order of the pieces in the result.
            CsvHeader = String.Empty;
            CsvHeader += Module1.v<String>(1773441167u);
            CsvHeader += Module1.aa<String>(2504868700u);
            CsvHeader += Module1.v<String>(1623730663u);
            CsvHeader += Module1.z<String>(2925609873u);
            CsvHeader += Module1.w<String>(3755299161u);
            CsvHeader += Module1.z<String>(1381293193u);
            CsvHeader += Module1.v<String>(2824174462u);
            CsvHeader += Module1.u<String>(3248514056u);
            CsvHeader += Module1.v<String>(541399407u);
            CsvHeader += Module1.v<String>(3094757276u);
            CsvHeader += Module1.u<String>(2103215231u);
            CsvHeader += Module1.u<String>(3549928842u);
            CsvHeader += Module1.u<String>(746848694u);
        }

        /// <summary>
        /// One field carries the device mode, event mode and run mode flags together, and GetCsv
        /// reads it through six separate bit tests.
        /// </summary>
        public FunctionBlockRunEventDeviceModes RunEventDeviceMode
        {
            get { return runModeAndEventMode; }
            set { runModeAndEventMode = value; }
        }

        public UInt16 CycleFrequency
        {
            get { return cycleFrequency; }
            set { cycleFrequency = value; }
        }

        public UInt16 CycleOffset
        {
            get { return cycleOffset; }
            set { cycleOffset = value; }
        }

        public byte CyclePriority
        {
            get { return cyclePriority; }
            set { cyclePriority = value; }
        }

        public UInt16 LocalCatalogType
        {
            get { return localCatalogType; }
            set { localCatalogType = value; }
        }

        public UInt32 LocalConfigOffset
        {
            get { return localConfigOffset; }
            set { localConfigOffset = value; }
        }

        public UInt32 FBMemOffset
        {
            get { return fbMemOffset; }
            set { fbMemOffset = value; }
        }

        public UInt32 LocalFullImageOffset
        {
            get { return localFullImageOffset; }
            set { localFullImageOffset = value; }
        }


        public String GetCsv()

        {
            String content;
            Boolean isModeChanged, isModeMaster, isModeSlave, isModeAll, isModeSelected, isModeAlways;

            content = String.Empty;

            // The mask test is true only when every bit of the flag is set in runModeAndEventMode,
            // so a flag made of several bits needs all of them. Each test picks one of two Module1
            // strings and is followed by another Module1 string.
            isModeMaster = (this.runModeAndEventMode & FunctionBlockRunEventDeviceModes.DeviceModeMaster) == FunctionBlockRunEventDeviceModes.DeviceModeMaster;
            content += isModeMaster ? Module1.u<String>(867956141u) : Module1.v<String>(1592132702u);
            content += Module1.u<String>(4092398095u);

            isModeSlave = (this.runModeAndEventMode & FunctionBlockRunEventDeviceModes.DeviceModeSlave) == FunctionBlockRunEventDeviceModes.DeviceModeSlave;
            content += isModeSlave ? Module1.z<String>(640332997u) : Module1.v<String>(1592132702u);
            content += Module1.w<String>(3313599587u);

            isModeAll = (this.runModeAndEventMode & FunctionBlockRunEventDeviceModes.EventModeAll) == FunctionBlockRunEventDeviceModes.EventModeAll;
            content += isModeAll ? Module1.u<String>(867956141u) : Module1.aa<String>(1343226061u);
            content += Module1.z<String>(2601926991u);

            isModeSelected = (this.runModeAndEventMode & FunctionBlockRunEventDeviceModes.EventModeSelected) == FunctionBlockRunEventDeviceModes.EventModeSelected;
            content += isModeSelected ? Module1.v<String>(3342021430u) : Module1.w<String>(1009812049u);
            content += Module1.v<String>(4085054416u);

            isModeAlways = (this.runModeAndEventMode & FunctionBlockRunEventDeviceModes.RunModeAlways) == FunctionBlockRunEventDeviceModes.RunModeAlways;
            content += isModeAlways ? Module1.aa<String>(2823602021u) : Module1.v<String>(1592132702u);
            content += Module1.v<String>(4085054416u);

            isModeChanged = (this.runModeAndEventMode & FunctionBlockRunEventDeviceModes.RunModeChanged) == FunctionBlockRunEventDeviceModes.RunModeChanged;
            content += isModeChanged ? Module1.u<String>(867956141u) : Module1.v<String>(1592132702u);
            content += Module1.v<String>(4085054416u);

            // Invariant culture keeps the digits the same whatever the machine's regional
            // settings; the unsigned values print in plain decimal with no grouping.
            content += this.cycleFrequency.ToString(System.Globalization.CultureInfo.InvariantCulture) + Module1.w<String>(3313599587u);
            content += this.cycleOffset.ToString(System.Globalization.CultureInfo.InvariantCulture) + Module1.u<String>(4092398095u);
            content += this.cyclePriority.ToString(System.Globalization.CultureInfo.InvariantCulture) + Module1.z<String>(2601926991u);
            content += this.localCatalogType.ToString(System.Globalization.CultureInfo.InvariantCulture) + Module1.w<String>(3313599587u);
            content += this.localConfigOffset.ToString(System.Globalization.CultureInfo.InvariantCulture) + Module1.w<String>(3313599587u);
            content += this.fbMemOffset.ToString(System.Globalization.CultureInfo.InvariantCulture) + Module1.u<String>(4092398095u);
            content += this.localFullImageOffset.ToString(System.Globalization.CultureInfo.InvariantCulture) + Module1.w<String>(3313599587u);

            // The row has no trailing line break.
            return content;
        }
    }
}
