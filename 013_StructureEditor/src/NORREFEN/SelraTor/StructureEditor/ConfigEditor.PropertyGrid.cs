/*
 * Keeps the property grid in step with the diagram view's selection by showing only a selection
 * made of one kind of element: design blocks, connectors, text labels, links or flags. For that
 * kind, the selected objects go into PropertiesGrid.SelectedObjects, and SetPropertyBrowsable then
 * hides or shows settings on one representative object. Some settings are shown only when
 * ApplicationLicense.DeveloperMode is on and isRestrictedEdition is false. For connectors, the
 * visible settings depend on flags gathered over the whole selection. A mixed or empty selection
 * clears the grid, and every path ends by refreshing it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using MindFusion.Common;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;

using SelraTor.Data.Interface;

using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinExplorerBar;

using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;

using Elements = NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.StructureEditor
{
    public partial class ConfigEditor : UserControl
    {
        #region Property Synchronization 

        private void UpdatePropertyGridSelection()
        {
            // The five branches exclude each other: each needs exactly one selection collection to
            // be non-empty and the other four to be empty. A mixed selection, such as one block
            // plus one link, matches none of them and falls to the final else.
            if (this.diagramView.SelectedDesignBlocks.Count > 0 && this.diagramView.SelectedConnectors.Count == 0 && this.diagramView.SelectedTextLabels.Count == 0 && this.diagramView.SelectedLinks.Count == 0 && this.diagramView.SelectedFlags.Count == 0)
            {
                // The grid receives an array built from the selection list.
                this.PropertiesGrid.SelectedObjects = this.diagramView.SelectedDesignBlocks.ToArray();
                // Visibility is driven by the first selected block only. If several blocks of
                // different concrete types are selected, the type checks below follow whichever
                // block comes first.
                Elements.DesignBlock designBlock = this.diagramView.SelectedDesignBlocks[0];
                // The second argument of SetPropertyBrowsable names a setting and the third says whether to show
                // it. This first group is applied to every design block, whatever its concrete
                // type.
                this.SetPropertyBrowsable(designBlock, Module.bt<string>(2988550816U), false);
                this.SetPropertyBrowsable(designBlock, Module.br<string>(2450548180U), false);
                this.SetPropertyBrowsable(designBlock, Module.bq<string>(1196825376U), false);
                this.SetPropertyBrowsable(designBlock, Module.br<string>(2667263219U), false);
                this.SetPropertyBrowsable(designBlock, Module.br<string>(2857190862U), false);
                this.SetPropertyBrowsable(designBlock, Module.bp<string>(2323853315U), false);
                this.SetPropertyBrowsable(designBlock, Module.bs<string>(3402881643U), false);
                this.SetPropertyBrowsable(designBlock, Module.bq<string>(605493722U), false);
                this.SetPropertyBrowsable(designBlock, Module.bp<string>(482037021U), false);
                this.SetPropertyBrowsable(designBlock, Module.bt<string>(388427407U), false);
                this.SetPropertyBrowsable(designBlock, Module.bq<string>(373245889U), false);
                // The as-cast gives null for any other block type, so this group runs only when
                // the first block is a SelraTorFunctionBlock.
                Elements.SelraTorFunctionBlock selraTorFunctionBlock = designBlock as Elements.SelraTorFunctionBlock;
                if (selraTorFunctionBlock != null)
                {
                    this.SetPropertyBrowsable(selraTorFunctionBlock, Module.bp<string>(1961633204U), false);
                    this.SetPropertyBrowsable(selraTorFunctionBlock, Module.bp<string>(1580400068U), false);
                    this.SetPropertyBrowsable(selraTorFunctionBlock, Module.bt<string>(2068729204U), false);
                    this.SetPropertyBrowsable(selraTorFunctionBlock, Module.bp<string>(398674610U), false);
                    this.SetPropertyBrowsable(selraTorFunctionBlock, Module.bt<string>(2298314641U), false);
                    this.SetPropertyBrowsable(selraTorFunctionBlock, Module.bp<string>(3124345637U), false);
                    this.SetPropertyBrowsable(selraTorFunctionBlock, Module.bp<string>(2755787851U), false);
                    // These two settings are shown only when developer mode is on and the edition
                    // is not restricted. In every other case they are hidden.
                    this.SetPropertyBrowsable(selraTorFunctionBlock, Module.bs<string>(19087440U), ApplicationLicense.DeveloperMode && !isRestrictedEdition);
                    this.SetPropertyBrowsable(selraTorFunctionBlock, Module.br<string>(764610050U), ApplicationLicense.DeveloperMode && !isRestrictedEdition);
                    this.SetPropertyBrowsable(selraTorFunctionBlock, Module.br<string>(2014221797U), false);
                    this.SetPropertyBrowsable(selraTorFunctionBlock, Module.br<string>(277845397U), false);
                    this.SetPropertyBrowsable(selraTorFunctionBlock, Module.bt<string>(813216208U), false);
                    this.SetPropertyBrowsable(selraTorFunctionBlock, Module.bt<string>(18353950U), false);
                    this.SetPropertyBrowsable(selraTorFunctionBlock, Module.bp<string>(786245421U), false);
                    this.SetPropertyBrowsable(selraTorFunctionBlock, Module.bq<string>(3858123005U), false);
                    this.SetPropertyBrowsable(selraTorFunctionBlock, Module.bp<string>(4293395745U), false);
                }
                // This check is separate from the function-block check rather than an else branch,
                // so a block type matching both casts would get both groups applied.
                Elements.SelraTorContainer selraTorContainer = designBlock as Elements.SelraTorContainer;
                if (selraTorContainer != null)
                {
                    this.SetPropertyBrowsable(selraTorContainer, Module.br<string>(3759527329U), false);
                    this.SetPropertyBrowsable(selraTorContainer, Module.bt<string>(2633019449U), false);
                    this.SetPropertyBrowsable(selraTorContainer, Module.bs<string>(1202636729U), false);
                    if (!isRestrictedEdition)
                    {
                        // RefreshPropertyGrid runs only for containers, and only when the edition is not
                        // restricted.
                        this.RefreshPropertyGrid();
                    }
                }
            }
            else if (this.diagramView.SelectedConnectors.Count > 0 && this.diagramView.SelectedDesignBlocks.Count == 0 && this.diagramView.SelectedTextLabels.Count == 0 && this.diagramView.SelectedLinks.Count == 0 && this.diagramView.SelectedFlags.Count == 0)
            {
                // SelectedConnectors maps each connector to its table cell. Only the keys, the
                // connectors, are handed to the grid.
                this.PropertiesGrid.SelectedObjects = this.diagramView.SelectedConnectors.Keys.ToArray<Elements.SelraTorConnector>();
                // After the loop this holds the connector reached last, either the final entry or
                // the one at the break. It is not null because the branch needs at least one
                // selected connector. That connector is the one passed to SetPropertyBrowsable.
                Elements.SelraTorConnector connector = null;
                // Each flag starts true and can only be cleared, so it ends true only if every
                // connector examined meets its condition. constant means each can be a constant
                // label. instance means each is an input. numeric means each input is numeric.
                // plainInput means each is an input that is not an FB config.
                bool constant = true;
                bool instance = true;
                bool numeric = true;
                bool plainInput = true;
                foreach (KeyValuePair<Elements.SelraTorConnector, MindFusion.Diagramming.TableNode.Cell> keyValuePair in this.diagramView.SelectedConnectors)
                {
                    connector = keyValuePair.Key;
                    if (connector.IsFbConfig || !connector.IsInput)
                    {
                        plainInput = false;
                    }
                    // Once constant is false, CanBeUsedAsConstantLabel is no longer called for the
                    // remaining connectors.
                    if (constant)
                    {
                        constant = CreatePrimitives.CanBeUsedAsConstantLabel(connector);
                    }
                    // An output connector clears instance but leaves numeric untouched, so a
                    // selection holding only outputs keeps numeric true.
                    if (connector.IsInput)
                    {
                        if (!connector.IsNumeric)
                        {
                            numeric = false;
                        }
                    }
                    else
                    {
                        instance = false;
                    }
                    // With all four flags false, no later connector can change the outcome, so the
                    // loop stops early. For example, take an output that cannot be a constant
                    // label, followed by a non-numeric input. The output clears plainInput,
                    // instance and constant, and the input then clears numeric, which triggers the
                    // break.
                    if (!plainInput && !numeric && !instance && !constant)
                    {
                        break;
                    }
                }
                this.SetPropertyBrowsable(connector, Module.bp<string>(2387230065U), false);
                // This setting is shown when every selected connector can be a constant label and
                // the edition is not restricted.
                this.SetPropertyBrowsable(connector, Module.bp<string>(1860230404U), constant && !isRestrictedEdition);
                this.SetPropertyBrowsable(connector, Module.bq<string>(605493722U), false);
                // This setting is shown only when every selected connector is an input.
                this.SetPropertyBrowsable(connector, Module.bs<string>(3324359240U), instance);
                this.SetPropertyBrowsable(connector, Module.bp<string>(1110439482U), false);
                // This setting requires an all-input selection, developer mode, and an
                // unrestricted edition.
                this.SetPropertyBrowsable(connector, Module.bq<string>(2161340530U), instance && ApplicationLicense.DeveloperMode && !isRestrictedEdition);
                this.SetPropertyBrowsable(connector, Module.bp<string>(2279489590U), false);
                this.SetPropertyBrowsable(connector, Module.br<string>(4106802609U), false);
                this.SetPropertyBrowsable(connector, Module.br<string>(1150498163U), false);
                this.SetPropertyBrowsable(connector, Module.bs<string>(111514315U), false);
                this.SetPropertyBrowsable(connector, Module.bp<string>(1879243429U), false);
                this.SetPropertyBrowsable(connector, Module.br<string>(455947603U), false);
                this.SetPropertyBrowsable(connector, Module.bs<string>(1720388992U), false);
                this.SetPropertyBrowsable(connector, Module.bs<string>(2783702462U), false);
                this.SetPropertyBrowsable(connector, Module.bp<string>(36454499U), false);
                this.SetPropertyBrowsable(connector, Module.bs<string>(1290159175U), false);
                this.SetPropertyBrowsable(connector, Module.bq<string>(2597026466U), false);
                this.SetPropertyBrowsable(connector, Module.bt<string>(2173355287U), false);
                this.SetPropertyBrowsable(connector, Module.bp<string>(2654385051U), false);
                this.SetPropertyBrowsable(connector, Module.bt<string>(1998978482U), false);
                this.SetPropertyBrowsable(connector, Module.br<string>(874415722U), false);
                this.SetPropertyBrowsable(connector, Module.bp<string>(1485334943U), false);
                this.SetPropertyBrowsable(connector, Module.bs<string>(657075522U), false);
                this.SetPropertyBrowsable(connector, Module.bs<string>(1308968076U), false);
                this.SetPropertyBrowsable(connector, Module.bq<string>(1585939671U), false);
                this.SetPropertyBrowsable(connector, Module.bp<string>(3054631212U), false);
                this.SetPropertyBrowsable(connector, Module.br<string>(3928700403U), false);
                this.SetPropertyBrowsable(connector, Module.bq<string>(1196825376U), false);
                // This setting is shown when no selected input is non-numeric. Outputs do not
                // count against it.
                this.SetPropertyBrowsable(connector, Module.bp<string>(3430499309U), numeric);
                // This setting is shown only when every selected connector is an input that is not
                // an FB config.
                this.SetPropertyBrowsable(connector, Module.bt<string>(3958283167U), plainInput);
            }
            else if (this.diagramView.SelectedTextLabels.Count > 0 && this.diagramView.SelectedDesignBlocks.Count == 0 && this.diagramView.SelectedConnectors.Count == 0 && this.diagramView.SelectedLinks.Count == 0 && this.diagramView.SelectedFlags.Count == 0)
            {
                this.PropertiesGrid.SelectedObjects = this.diagramView.SelectedTextLabels.ToArray();
                // As with blocks, settings visibility for text labels comes from the first
                // selected label.
                Elements.SelraTorTextLabel selraTorTextLabel = this.diagramView.SelectedTextLabels[0];
                this.SetPropertyBrowsable(selraTorTextLabel, Module.bt<string>(4230015010U), false);
                this.SetPropertyBrowsable(selraTorTextLabel, Module.bp<string>(3893149584U), false);
                this.SetPropertyBrowsable(selraTorTextLabel, Module.bp<string>(373323910U), false);
                this.SetPropertyBrowsable(selraTorTextLabel, Module.bq<string>(1274648235U), false);
                this.SetPropertyBrowsable(selraTorTextLabel, Module.br<string>(616191545U), false);
                this.SetPropertyBrowsable(selraTorTextLabel, Module.bq<string>(807711081U), false);
            }
            else if (this.diagramView.SelectedLinks.Count > 0 && this.diagramView.SelectedDesignBlocks.Count == 0 && this.diagramView.SelectedConnectors.Count == 0 && this.diagramView.SelectedTextLabels.Count == 0 && this.diagramView.SelectedFlags.Count == 0)
            {
                this.PropertiesGrid.SelectedObjects = this.diagramView.SelectedLinks.ToArray();
                // Links are shown in the grid as SelraTorVariable objects, and visibility is set
                // from the first one.
                Elements.SelraTorVariable selraTorVariable = this.diagramView.SelectedLinks[0];
                this.SetPropertyBrowsable(selraTorVariable, Module.bp<string>(1955295529U), false);
                this.SetPropertyBrowsable(selraTorVariable, Module.bs<string>(2117905436U), false);
                this.SetPropertyBrowsable(selraTorVariable, Module.br<string>(1070376192U), false);
                this.SetPropertyBrowsable(selraTorVariable, Module.br<string>(218477995U), false);
                this.SetPropertyBrowsable(selraTorVariable, Module.bq<string>(1680303697U), false);
                this.SetPropertyBrowsable(selraTorVariable, Module.bp<string>(1904594129U), false);
                this.SetPropertyBrowsable(selraTorVariable, Module.bq<string>(2940789864U), false);
                this.SetPropertyBrowsable(selraTorVariable, Module.bt<string>(178681953U), false);
                this.SetPropertyBrowsable(selraTorVariable, Module.bs<string>(3102696503U), false);
            }
            else if (this.diagramView.SelectedFlags.Count > 0 && this.diagramView.SelectedDesignBlocks.Count == 0 && this.diagramView.SelectedConnectors.Count == 0 && this.diagramView.SelectedTextLabels.Count == 0 && this.diagramView.SelectedLinks.Count == 0)
            {
                this.PropertiesGrid.SelectedObjects = this.diagramView.SelectedFlags.ToArray();
                // Flags are handled through their SettingsBase type, and the first selected flag
                // decides visibility.
                Elements.SettingsBase settingsBase = this.diagramView.SelectedFlags[0];
                this.SetPropertyBrowsable(settingsBase, Module.bt<string>(2208230648U), false);
                this.SetPropertyBrowsable(settingsBase, Module.bt<string>(1559154303U), false);
                this.SetPropertyBrowsable(settingsBase, Module.br<string>(301496271U), false);
                this.SetPropertyBrowsable(settingsBase, Module.br<string>(4008822374U), false);
                this.SetPropertyBrowsable(settingsBase, Module.br<string>(3204466142U), false);
                this.SetPropertyBrowsable(settingsBase, Module.bp<string>(2298502615U), false);
                this.SetPropertyBrowsable(settingsBase, Module.br<string>(2827507161U), false);
            }
            else
            {
                // Setting SelectedObjects to null leaves the grid empty when nothing is selected
                // or the selection mixes kinds.
                this.PropertiesGrid.SelectedObjects = null;
            }
            // The refresh runs after every branch, including the clearing one, so the grid redraws
            // with the visibility changes just made.
            this.PropertiesGrid.Refresh();
        }
        #endregion

    }
}
