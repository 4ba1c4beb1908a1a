using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinSpreadsheet.UIElements
{
    /// <summary>
    /// A <see cref="UIElement"/> representing a button in the formula bar cancel and enter area of the <see cref="UltraSpreadsheet"/>.
    /// </summary>
    public class FormulaBarButtonUIElement : ButtonUIElementBase
    {
        #region Member Variables

        /// <summary>
        /// Set once in the constructor and never changed, so one element always stands for a single
        /// button kind (Cancel or Enter).
        /// </summary>
        private FormulaBarButtonType formulaBarButtonType;
        private ImageUIElement imageUIElement;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FormulaBarButtonUIElement"/> class.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="formulaBarButtonType">The formula bar button type.</param>
        public FormulaBarButtonUIElement(UIElement parent, FormulaBarButtonType formulaBarButtonType)
            : base(parent)
        {
            this.formulaBarButtonType = formulaBarButtonType;

            // The button type is also the primary context, which lets ExtractExistingElement in
            // the buttons area find this element again by type on the next layout pass.
            this.PrimaryContext = this.formulaBarButtonType;
        }

        #endregion Constructor

        #region Properties

        #region ImageUIElement

        internal ImageUIElement ImageUIElement
        {
            get
            {
                // The image child is created lazily on first access and reused after that; Dispose
                // releases it and clears the field, so a later access would create a new one.
                if (this.imageUIElement is null)
                {
                    // Scaled is false, so the image is drawn at its own size and is not stretched
                    // to fill the button rectangle.
                    this.imageUIElement = new ImageUIElement(this, null) { Scaled = false };
                }

                return this.imageUIElement;
            }
        }
        #endregion ImageUIElement

        #region Spreadsheet

        internal UltraSpreadsheet Spreadsheet
        {
            get
            {
                return SpreadsheetUtilities.GetSpreadsheet(this);
            }
        }
        #endregion Spreadsheet

        #region Public Properties

        #region FormulaBarButtonType

        /// <summary>
        /// Gets the Formula Bar button type of the element.
        /// </summary>
        public FormulaBarButtonType FormulaBarButtonType
        {
            get
            {
                return this.formulaBarButtonType;
            }
        }
        #endregion FormulaBarButtonType

        #endregion Public Properties

        #endregion Properties

        #region Methods

        #region Overrides

        #region BorderStyle

        /// <summary>
        /// Gets or sets the border style for the element.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // The getter always returns None, whatever value was stored through the setter, so
                // these buttons never draw a border.
                return UIElementBorderStyle.None;
            }

            set
            {
                base.BorderStyle = value;
            }
        }
        #endregion BorderStyle

        #region ButtonClick

        /// <summary>
        /// This method gets called when the element is clicked.
        /// </summary>
        /// <returns>The value returned by the base implementation.</returns>
        protected override bool ButtonClick()
        {
            // The formula bar acts on the click first; only after that is the base click
            // processing run and its result returned.
            this.Spreadsheet.FormulaBar.PerformButtonClick(this.FormulaBarButtonType);

            return base.ButtonClick();
        }
        #endregion ButtonClick

        #region ButtonStyle

        /// <summary>
        /// Retrieves the current button style
        /// </summary>
        /// <value>Current <see cref="UIElementButtonStyle"/> of the button.</value>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                // Using flat property here to override the raised state. A non-flat button always changes its appearance when clicked.
                return UIElementButtonStyle.FlatBorderless;
            }
        }
        #endregion ButtonStyle

        #region Dispose

        /// <summary>
        /// Disposes of the element.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            // The base element is disposed first, and then the lazily created image child. The
            // field is set to null so that a second Dispose call does nothing.
            if (this.imageUIElement != null)
            {
                this.imageUIElement.Dispose();
                this.imageUIElement = null;
            }
        }
        #endregion Dispose

        #region InitAppearance

        /// <summary>
        /// Initializes the appearance of the element.
        /// </summary>
        /// <param name="appearance">The AppearanceData to be modified.</param>
        /// <param name="requestedProps"> </param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            FormulaBar formulaBar = SpreadsheetUtilities.GetFormulaBar(this);

            if (formulaBar != null)
            {
                // Get the current button state
                States states = States.None;

                // A pressed button counts as hot-tracked too, so it keeps the hot look while the
                // mouse is held down, even if the pointer has moved off it.
                if (this.IsMouseOver || this.IsMouseDown)
                {
                    states |= States.HotTracking;
                }

                // Resolve the button appearance
                formulaBar.ResolveFormulaBarButtonAppearance(ref appearance, ref requestedProps, states, this.formulaBarButtonType);
            }
        }
        #endregion InitAppearance

        #region OnMouseEnter

        /// <summary>
        /// This method gets called when the mouse is moved into the button's hot tracking area.
        /// </summary>
        protected internal override void OnMouseEnter()
        {
            base.OnMouseEnter();
            // The hot-tracking look depends on IsMouseOver, so the button has to be repainted when
            // the mouse enters it.
            this.Invalidate();
        }
        #endregion OnMouseEnter

        #region OnMouseLeave

        /// <summary>
        /// This method gets called when the mouse is moved outside of the button's hot tracking area.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            base.OnMouseLeave();
            // The button is repainted when the mouse leaves so that the hot-tracking look is
            // removed.
            this.Invalidate();
        }
        #endregion OnMouseLeave

        #region UIRole

        /// <summary>
        /// Returns or sets the <see cref="UIRole"/> instance associated with this UIElement.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                UltraSpreadsheet spreadsheet = SpreadsheetUtilities.GetSpreadsheet(this);
                UltraSpreadsheetRole role = spreadsheet?.ComponentRole as UltraSpreadsheetRole;
                string roleKey;

                // Each button type gets its own style role, so Cancel and Enter can be styled
                // separately. Any other type uses the generic button role.
                switch (this.FormulaBarButtonType)
                {
                    case UltraWinSpreadsheet.FormulaBarButtonType.Cancel:
                        roleKey = "SpreadsheetFormulaBarCancelButton";
                        break;
                    case UltraWinSpreadsheet.FormulaBarButtonType.Enter:
                        roleKey = "SpreadsheetFormulaBarEnterButton";
                        break;
                    default:
                        roleKey = "SpreadsheetFormulaBarButton";
                        break;
                }

                // Returns null when the element has no spreadsheet or when the component role is
                // not an UltraSpreadsheetRole.
                return role?.GetRole(roleKey);
            }
        }
        #endregion UIRole

        #endregion Overrides

        #endregion Methods
    }
}
