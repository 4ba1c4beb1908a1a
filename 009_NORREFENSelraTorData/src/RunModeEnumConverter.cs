/*
 * Supplies the drop-down list of run modes for a property, based on the catalogue of the selected
 * block or blocks. A single function block gives its own catalogue. A collection of design blocks
 * gives a catalogue only if every function block in it shares the same one. The valid run modes of
 * that catalogue are then offered, sorted by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data
{
    public class RunModeEnumConverter : EnumConverter
    {
        public RunModeEnumConverter(Type type) : base(type) { }

        /// <summary>
        /// Always true, so that callers ask GetStandardValues for the list.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<SelraTorRunMode> runModes = null;
            SelraTorFunctionBlockCatalogue catalogue = null;

            SelraTorFunctionBlock functionBlock = context.Instance as SelraTorFunctionBlock;
            bool single = functionBlock != null;
            if (single) catalogue = functionBlock.Catalogue;
            else
            {
                System.Collections.Generic.IEnumerable<DesignBlock> designBlocks = context.Instance as System.Collections.Generic.IEnumerable<DesignBlock>;
                bool multiple = designBlocks != null;
                if (multiple)
                {
                    // Only function blocks count, and other design blocks are skipped. If the
                    // collection holds none, catalogue stays null.
                    foreach (SelraTorFunctionBlock block in designBlocks.OfType<SelraTorFunctionBlock>())
                    {
                        if (catalogue == null)
                        {
                            catalogue = block.Catalogue;
                        }
                        else
                        {
                            bool differentBlocksSelected = !catalogue.IsSameCatalogue(block.Catalogue);
                            if (differentBlocksSelected)
                            {
                                // Blocks from different catalogues have no common list, so no
                                // values are offered.
                                catalogue = null;
                                break;
                            }
                        }
                    }
                }
            }
            if (catalogue == null || catalogue.ValidRunModes == null)
            {
                return new StandardValuesCollection(null);
            }
            // Copied so that sorting does not reorder the catalogue's own list.
            runModes = new List<SelraTorRunMode>(catalogue.ValidRunModes);
            if (runModes.Count == 0)
            {
                // An empty valid list means every enum member is offered.
                runModes = Enum.GetValues(typeof(SelraTorRunMode)).Cast<SelraTorRunMode>().ToList();
            }
            // Sorted by name text, not by numeric enum value.
            runModes.Sort((x,y) => x.ToString().CompareTo(y.ToString()));
            return new StandardValuesCollection(runModes);
        }
    }
}
