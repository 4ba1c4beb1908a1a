using System.Collections.Generic;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// A wizard that takes part in copy and paste in the structure editor.
    /// </summary>
    public interface ICopyPasteHooks : IStructureEditorWizard
    {
        string Name { get; }

        /// <summary>
        /// Asked before a copy; false cancels it.
        /// </summary>
        bool CopyBefore(SelraTorElements original, IEnumerable<DesignItem> selectedDesignItems);

        void Copy(SelraTorElements source, IEnumerable<DesignItem> selectedDesignItems);

        /// <summary>
        /// Asked before a paste; false cancels it.
        /// </summary>
        bool PasteBefore(SelraTorElements target, SelraTorElements clone);

        void Paste(PasteResult result);
    }
}
