/*
 * Passes editor events (save, new, copy, paste, validation) to the loaded wizard objects in
 * Wizards that implement the matching hook interface, and loads wizard objects from assembly
 * files. Each Call method walks Wizards.Values, filtered by interface type. An exception from a
 * wizard is shown in an error box titled with that wizard's name. The New hook and the Before
 * hooks can cancel the operation by returning false. LoadWizard keeps successfully loaded wizards
 * in Wizards and records failed file names in RecentNames, so those names are skipped on later
 * calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

using NORREFEN.Helper.GUI;

using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.StructureEditor
{
    public partial class ConfigEditor : UserControl
    {

        #region EVENT HANDLER

      
        public void CallSavedHook()
        {
            // The Serialize/Deserialize round trip builds an instance separate from elements. It
            // is built only when at least one hook wizard exists, and that one instance is shared
            // by all of them. If building it throws, it stays null and the next wizard tries
            // again.
            SelraTorElements selraTorElements = null;
            foreach (IElementHooks wizard in Wizards.Values.OfType<IElementHooks>())
            {
                try
                {
                    if (selraTorElements == null)
                    {
                        selraTorElements = SelraTorElements.Deserialize(SelraTorElements.Serialize(elements));
                    }
                    wizard.Saved(selraTorElements, FileName);
                }
                catch (Exception ex)
                {
                    // A failing wizard only produces an error box, and the loop goes on with the
                    // next wizard.
                    CustomMessageBox.Show(WindowType.CLOSE, HeaderImage.ERROR, ex.Message, ex.ToString(), wizard.Name, false, true);
                }
            }
        }

        
        public bool CallNewHook()
        {
            foreach (IElementHooks wizard in Wizards.Values.OfType<IElementHooks>())
            {
                try
                {
                    // The first wizard that returns false stops the loop, and the remaining
                    // wizards are not asked. An exception does not cancel the operation; only a
                    // false return does.
                    if (!wizard.New(elements))
                    {
                        return false;
                    }

                }
                catch (Exception ex)
                {
                    CustomMessageBox.Show(WindowType.CLOSE, HeaderImage.ERROR, ex.Message, ex.ToString(), wizard.Name, false, true);
                }
            }
            return true;
        }

        public bool CallCopyBeforeHook(SelraTorElements original, IEnumerable<DesignItem> selectedDesignItems)
        {
            var result = true;
            foreach (ICopyPasteHooks wizard in Wizards.Values.OfType<ICopyPasteHooks>())
            {
                try
                {
                    // Each wizard overwrites result, so the method returns true only if every
                    // wizard returned true. With no copy/paste wizards it returns true.
                    result = wizard.CopyBefore(original, selectedDesignItems);
                    if (!result)
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    CustomMessageBox.Show(WindowType.CLOSE, HeaderImage.ERROR, ex.Message, ex.ToString(), wizard.Name, false, true);
                    // Here an exception counts as a veto, unlike in CallNewHook.
                    result = false;
                    break;
                }
            }
            return result;
        }

        public void CallCopyHook(SelraTorElements source, IEnumerable<DesignItem> selectedDesignItems)
        {
            foreach (ICopyPasteHooks wizard in Wizards.Values.OfType<ICopyPasteHooks>())
            {
                try
                {
                    // Errors do not stop the other wizards, and nothing is returned to the caller.
                    wizard.Copy(source, selectedDesignItems);
                }
                catch (Exception ex)
                {
                    CustomMessageBox.Show(WindowType.CLOSE, HeaderImage.ERROR, ex.Message, ex.ToString(), wizard.Name, false, true);
                }
            }
        }

        public bool CallPasteBeforeHook(SelraTorElements target, SelraTorElements clone)
        {
            foreach (ICopyPasteHooks wizard in Wizards.Values.OfType<ICopyPasteHooks>())
            {
                try
                {
                    if (!wizard.PasteBefore(target, clone))
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // An exception cancels the paste, whereas the same failure in CallPasteHook is
                    // only reported.
                    CustomMessageBox.Show(WindowType.CLOSE, HeaderImage.ERROR, ex.Message, ex.ToString(), wizard.Name, false, true);
                    return false;
                }
            }
            return true;
        }

        public void CallPasteHook(PasteResult result)
        {
            foreach (ICopyPasteHooks wizard in Wizards.Values.OfType<ICopyPasteHooks>())
            {
                try
                {
                    wizard.Paste(result);
                }
                catch (Exception ex)
                {
                    CustomMessageBox.Show(WindowType.CLOSE, HeaderImage.ERROR, ex.Message, ex.ToString(), wizard.Name, false, true);
                }
            }
        }


        /// <summary>
        /// Returns false if any catalogue wizard rejects the configuration. The loop does not stop
        /// at the first rejection, so every rejecting wizard can still add its selected function
        /// blocks.
        /// </summary>
        public bool ValidateByWizards()
        {

            var result = true;

            //
            // Call Function Block Wizard
            //
            var fbw = null as IFunctionBlockCatalogueWizard;

            //
            // Create list for all function blocks selected by the wizards
            //
            var subBlockList = new List<SelraTorFunctionBlock>();

            foreach (var wizard in Wizards)
            {
                try
                {
                    fbw = wizard.Value as IFunctionBlockCatalogueWizard;

                    //
                    // Callback
                    //
                    if (fbw == null)
                    {
                        continue;
                    }

                    // The current file name is set before ValidateConfig so that the wizard
                    // validates against the right configuration file.
                    fbw.ConfigurationFileName = FileName;
                    if (fbw.ValidateConfig(elements))
                    {
                        continue;
                    }

                    result = false;
                    if (fbw.SelectedFunctionBlocks == null ||
                        fbw.SelectedFunctionBlocks.Count == 0)
                    {
                        continue;
                    }

                    foreach (var o in fbw.SelectedFunctionBlocks)
                    {
                        // Removes duplicates across wizards. If two wizards both select block A,
                        // it is added only once.
                        if (subBlockList.Contains(o))
                        {
                            continue;
                        }
                        subBlockList.Add(o);
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the hook methods, this method rethrows the exception, wrapped with a
                    // message from Module.bp and the wizard name. Later wizards are then not
                    // validated.
                    throw new Exception(Module.bp<string>(659491921u) + Environment.NewLine + Environment.NewLine + (fbw?.Name ?? String.Empty), ex);
                }
            }

            // The catalogue tree is refreshed only when a rejecting wizard supplied blocks.
            // Afterwards Changing is set to true whatever its earlier value was.
            if (subBlockList.Count > 0)
            {
                diagramView.Changing = false;

                var nodes = subBlockList.ToArray();
                //
                // Update TreeView accordingly
                //
                UpdateFunctionBlockCatalogueTreeView(true, nodes);

                diagramView.Changing = true;
            }

            return result;

        }

        private IStructureEditorWizard LoadWizard(String file)
        {
            var type = null as Type;
            if (String.IsNullOrWhiteSpace(file))
            {
                return null;
            }
            // Lower-casing makes lookups case-insensitive, so "Foo.dll" and "foo.dll" share one
            // entry in Wizards and in RecentNames.
            file = file.ToLowerInvariant();
            if (RecentNames.Contains(file))
            {
                return null;
            }
            var wizard = null as IStructureEditorWizard;
            try
            {
                var assembly = MBS.iSecure.Assembly.LoadFrom(Path.Combine(ApplicationWizardsFolder, file));
                if (assembly == null)
                {
                    return null;
                }
                // Picks exported types that implement an interface whose name ends with the string
                // from Module.bq. Only the first match, in ExportedTypes order, is used.
                var types = assembly.ExportedTypes.Where(t => t.GetInterfaces().Any(i => i.Name.EndsWith(Module.bq<string>(541744132u))));
                type = types.FirstOrDefault();
                if (type == null)
                {
                    return null;
                }
                // Needs a public parameterless constructor. If the type is not an
                // IStructureEditorWizard, the "as" cast yields null and the file is recorded as
                // failed.
                wizard = Activator.CreateInstance(type) as IStructureEditorWizard;

            }
            catch (Exception ex)
            {
                // Load errors are shown as a warning and are not rethrown, so the method returns
                // null.
                CustomMessageBox.Show(WindowType.CLOSE, HeaderImage.WARNING, ex.Message + Environment.NewLine + Environment.NewLine + file, ex.ToString(), Module.bs<string>(541744132u), false, true);
            }
            finally
            {
                // The finally block also runs for the early returns inside the try (null assembly,
                // no matching type). Those names therefore land in RecentNames too. A wizard is
                // added only if its key is not already present.
                if (wizard != null)
                {
                    if (!Wizards.ContainsKey(file))
                    {
                        Wizards.Add(file, wizard);
                    }
                }
                else if (!RecentNames.Contains(file))
                {
                    RecentNames.Add(file);
                }
            }
            return wizard;
        }

        #endregion

    }
}
