using System;
using System.Drawing;
using System.ComponentModel.Design;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls.Editor
{
    /// <summary>
    /// Collection editor with a larger form and a visible help pane
    /// </summary>
    public class DescriptiveCollectionEditor : CollectionEditor
    {
        /// <summary>
        /// Constructor, must pass in collection type
        /// </summary>
        /// <param name="type">passed collection type</param>
        public DescriptiveCollectionEditor(Type type)
            : base(type)
        {

        }

        /// <summary>
        /// Create the collection form, enlarge it and show the help pane of its property grid
        /// </summary>
        /// <returns></returns>
        protected override CollectionForm CreateCollectionForm()
        {
            // get the base collection form
            CollectionForm collectionForm = base.CreateCollectionForm();

            // modify its size
            collectionForm.Size = new Size(770, 590);

            // get the property grid field of the form
            var propertyGridField = collectionForm.GetType().GetField("propertyBrowser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            // was the field found?
            bool okField = propertyGridField != null;

            // adjust the grid and the form
            if (okField == true)
            {
                // get the property grid
                System.Windows.Forms.PropertyGrid propertyGrid = (System.Windows.Forms.PropertyGrid)propertyGridField.GetValue(collectionForm);

                // is it valid or did it come back as null
                bool okGrid = propertyGrid != null;

                // set the properties on the grid
                if (okGrid == true)
                {
                    // set help menu
                    propertyGrid.HelpVisible = true;

                    // set help button
                    collectionForm.HelpButton = false;
                }
            }

            // return the result           
            return collectionForm;
        }

        /// <summary>
        /// convert an object value into its corresponding string representation
        /// </summary>
        /// <param name="value">value to convert</param>
        /// <returns>string representation</returns>
        protected override string GetDisplayText(object value)
        {
            // check for null reference
            bool valueOk = value != null;

            // convert result to a blank string or the ToString of the valid object
            string result = string.Empty;

            // assign null or converted string based upon reference check
            if (valueOk == false)
            {
                // Null items are listed with an empty caption instead of failing.
                result = string.Empty;
            }
            else
            {
                // Other items are listed by their ToString result.
                result = value.ToString();
            }

            // return the result for the value
            return result;
        }
    }
}
