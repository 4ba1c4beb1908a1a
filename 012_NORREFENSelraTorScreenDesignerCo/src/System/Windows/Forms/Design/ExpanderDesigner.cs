/*
 * Supplies design-time behaviour for an Expander: sizing and hit-test rules, a dashed border
 * adornment and smart-tag actions. Initialize caches the expander and subscribes to its
 * ExpandedChanged event, and Dispose unsubscribes. Each expand or collapse is reported to the
 * designer as a component change.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;

namespace System.Windows.Forms.Design
{
  public class ExpanderDesigner : ParentControlDesigner
  {
    private Expander expander;
    private readonly DesignerActionListCollection actionLists;

    public override SelectionRules SelectionRules
    {
      get
      {
        SelectionRules selectionRules = base.SelectionRules;
        // A collapsed collapse/expand expander loses its top and bottom sizing handles, so its
        // height can't be dragged. The control stays moveable in every case.
        if (expander != null && expander.ExpansionMode == ExpansionModes.CollapseExpand)
        {
          if (!expander.Expanded)
            selectionRules &= ~(SelectionRules.TopSizeable | SelectionRules.BottomSizeable);
        }
        selectionRules |= SelectionRules.Moveable;
        return selectionRules;
      }
    }

    protected override Point DefaultControlLocation
    {
      get
      {
        return new Point(Control.DisplayRectangle.X, Control.DisplayRectangle.Y);
      }
    }

    protected Pen BorderPen
    {
      get
      {
        // Backgrounds with brightness of 0.5 or more get a darker border, and dimmer ones a
        // lighter border. Each read creates a new Pen, which the caller must dispose.
        return new Pen(Control.BackColor.GetBrightness() >= 0.5 ? ControlPaint.Dark(Control.BackColor) : ControlPaint.Light(Control.BackColor))
        {
          DashStyle = DashStyle.Dash
        };
      }
    }

    public override DesignerActionListCollection ActionLists
    {
      get
      {
        return actionLists;
      }
    }

    public ExpanderDesigner()
    {
      AutoResizeHandles = true;
      // Keeps the base collection so Initialize can add to it and later reads return that same
      // instance.
      actionLists = base.ActionLists;
    }

    protected virtual void DrawBorder(Graphics graphics)
    {
      if (graphics == null)
        return;
      Pen borderPen = BorderPen;
      Rectangle clientRectangle = Control.ClientRectangle;
      // DrawRectangle covers one extra pixel in each direction, so shrinking by one keeps the
      // right and bottom edges inside the client area.
      --clientRectangle.Height;
      --clientRectangle.Width;
      if (Control.Visible)
        graphics.DrawRectangle(borderPen, clientRectangle);
      borderPen.Dispose();
    }

    public override void Initialize(IComponent component)
    {
      expander = component as Expander;
      if (expander != null)
        expander.ExpandedChanged += OnExpanderExpandedChanged;
      base.Initialize(component);
      // The smart-tag list is bound here, once the component is known.
      actionLists.Add(new ExpanderActionList(component));
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && expander != null)
        expander.ExpandedChanged -= OnExpanderExpandedChanged;
      base.Dispose(disposing);
    }

    protected override bool GetHitTest(Point point)
    {
      // Clicks on the toggle button reach the control itself, so it can expand or collapse at
      // design time. The screen point is converted to client coordinates first.
      return expander != null && expander.ToggleButtonRectangle.Contains(expander.PointToClient(point)) || base.GetHitTest(point);
    }

    protected override void OnPaintAdornments(PaintEventArgs pe)
    {
      DrawBorder(pe.Graphics);
      base.OnPaintAdornments(pe);
    }

    private void OnExpanderExpandedChanged(object sender, EventArgs e)
    {
      // The old value passed is the inverse of the current Expanded value.
      RaiseComponentChanged(TypeDescriptor.GetProperties((object) expander)[global::Module.ap<string>(1425116137U)], (object) !expander.Expanded, (object) expander.Expanded);
    }
  }
}
