/*
 * Customizes the standard array editor dialog so it opens larger, hides the help button and shows
 * the description pane of the dialog's embedded property grid.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls {
    public class DescriptiveArrayEditor : ArrayEditor {
        public DescriptiveArrayEditor(Type type)
            : base(type) {
        }

        protected override System.ComponentModel.Design.CollectionEditor.CollectionForm CreateCollectionForm() {
            CollectionForm cf = base.CreateCollectionForm();
            cf.Size = new System.Drawing.Size(770, 590);
            cf.HelpButton = false;

            // The grid is a private field of the base dialog, reached by reflection; when the
            // lookup finds nothing, both checks below skip it and only the size and help button
            // change.
            System.Reflection.FieldInfo fieldInfo = cf.GetType().GetField("propertyBrowser", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            bool fieldInfoAvailable = fieldInfo != null;
            PropertyGrid propertyGrid = null;
            if (fieldInfoAvailable)
                propertyGrid = (PropertyGrid)fieldInfo.GetValue(cf);

            if (propertyGrid != null)
                propertyGrid.HelpVisible = true;

            return cf;
        }
    }
}
