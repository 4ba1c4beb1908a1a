/*
 * Shows a text label data object as a diagram node. The constructor copies the label's z-order,
 * turns off links, snaps the label's location to the grid, links label and node through their Tag
 * properties, and then adds the node to the diagram. Drawing adds a hatch over the node while the
 * label is part of a pending cut in the view's copy-paste state.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using MindFusion.Diagramming;
using MindFusion.Drawing;

namespace NORREFEN.SelraTor.StructureEditor.Diagramming
{
  public sealed class TextLabelNode: ShapeNode
  {
      #region - Properties -

      public DiagramViewEx    View                    => ((DiagramEx) Parent).View;
      public SelraTorTextLabel TextLabel               { get; }
      public bool             IsCutOut
      {
          get
          {
              var isCutOut = false;
              var view     = View;
              if(view != null)
              {
                  // True only when the pending operation is a cut, not a copy, and this label is
                  // one of the cut-out items.
                  isCutOut = view.CopyPaste != null && view.CopyPaste.Cut && view.CopyPaste.CutOutDesignItems.Contains(TextLabel) ;
              }
              return isCutOut;
          }
      }
      #endregion

      #region - Constructor -

      public TextLabelNode(DiagramEx diagram, SelraTorTextLabel textLabel) : base(diagram)
      {
          // A null label throws here, before any node state is set.
          TextLabel               = textLabel ?? throw new ArgumentNullException(nameof(textLabel), @"label object is null");
          ZIndex                  = textLabel.ZIndex;

          //Fixed Settings
          Obstacle                = false;
          HandlesStyle            = HandlesStyle.InvisibleMove;
          AllowOutgoingLinks      = false;
          AllowIncomingLinks      = false;
          EnableStyledText        = true;
          PolygonalTextLayout     = true;
          TextPadding             = new Thickness(2);
          // Read once at construction, so a later change to the view's setting does not reach this
          // node.
          Locked                  = diagram.View.LockTextLabels;

          //Snap Position to Grid
          TextLabel.Location      = diagram.AlignPointToGrid(TextLabel.Location);
          // The two-way Tag link lets code holding either the label or the node find the other.
          TextLabel.Tag           = this;
          Tag                     = TextLabel;
          
          CreatePrimitives.SetDesignItemProperties(TextLabel);

          //Add to Diagram
          diagram.Nodes.Add(this);
      }

      #endregion

      #region - Overrides -
    public override void Draw(IGraphics graphics, RenderOptions options)
      {
          base.Draw(graphics, options);
          // Only a cut-out node gets the overlay; otherwise the base drawing stands alone.
          if (!IsCutOut)
          {
              return;
          }
          // The hatch fill covers the node's whole bounds over the base drawing.
          graphics.SmoothingMode = SmoothingMode.HighSpeed;
          graphics.FillRectangle(DrawingSettings.DefaultCutHashBrush, Bounds);
      }
    #endregion

      #region - Overriden Members -

      public override string ToString() => @"Text Label: " + TextLabel.Description;
      
      #endregion

  }
}
