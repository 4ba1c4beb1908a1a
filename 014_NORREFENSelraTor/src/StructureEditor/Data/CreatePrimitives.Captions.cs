/*
 * Text and caption helpers for diagram design blocks. They wrap text into lines, show a tooltip
 * per view, fill a block's header cells with run-mode and cycle values or block counts, manage the
 * trailing run-after input row, and size the caption to the grid. SetCaption copies the block's
 * name and colors into its node and recomputes the caption height with CalculateCaptionHeight. It
 * then calls AddRunAfterInput even if that calculation throws. UpdateRunAfterInput may delete or
 * remove the last row before AddRunAfterInput runs. ShowTooltip keeps the last text per view in
 * _colorDictionary, so hovering over the same text again does not reset the tooltip.
 */
using System.Drawing;

namespace NORREFEN.SelraTor.StructureEditor.Data
{
  using System;
    using System.Linq;
  using System.Globalization;
  using MindFusion.Diagramming;
  using MindFusion.Diagramming.WinForms;
  using System.Collections.Generic;

  using NORREFEN.SelraTor.Data;
  using NORREFEN.SelraTor.Data.Elements;
  using NORREFEN.SelraTor.StructureEditor.Diagramming;

  #region [static class: NORREFEN.SelraTor.StructureEditor.Data.CreatePrimitives]

  public static partial class CreatePrimitives
  {
    #region [Functions: Extension Methods]

    /// <summary>
    /// Splits text to multiple lines at a set length
    /// </summary>
    /// <param name="input">string to add line breaks to</param>
    /// <param name="split">character to split on</param>
    /// <param name="length">maximum length per line</param>
    /// <returns>string with line breaks</returns>
    public static string SplitToMultiline(this string input, char split = ' ', int length = 60)
    {
      // Null, empty or whitespace input gives an empty string, never null.
      if (string.IsNullOrWhiteSpace(input))
        return string.Empty;

      var result = new List<string>();
      var items = new List<string>(input.Split(split));

      string curr = string.Empty;
      foreach (var item in items)
      {
        // The curr.Length check stops an empty line from being emitted when one word alone is
        // longer than length. The count includes the separators already appended to curr.
        if ((curr.Length > 0) && ((curr.Length + item.Length) > length))
        {
          result.Add(curr);
          curr = string.Empty;
        }

        // Every word is followed by the split character, so curr always ends with it.
        curr = string.Concat(curr, item, split);
      }

      if (!string.IsNullOrWhiteSpace(curr))
      {
        // Only the final line has its trailing separator trimmed.
        curr = curr.TrimEnd(split);
        result.Add(curr);
      }

      // If word wrapping produced one line that is still too long, the input is hard-cut instead.
      // For example, an 80-character string with no split character and length 60 becomes a
      // 60-character chunk and a 20-character chunk.
      if ((result.Count == 1) && (input.Length > length))
      {
        result = new List<string>(input.SplitOnLength(length));
      }


      return string.Join(Environment.NewLine, result);
    }

    /// <summary>
    /// Lazily yields consecutive chunks of length characters, with the remainder last. "abcdef"
    /// with 3 yields "abc" and "def", with no empty trailing chunk. "abcdefg" yields "abc", "def"
    /// and "g".
    /// </summary>
    public static IEnumerable<string> SplitOnLength(this string input, int length)
    {
      var start = 0;
      while (start + length < input.Length)
      {
        yield return input.Substring(start, length);
        start += length;
      }

      yield return input.Substring(start);
    }

    #endregion

    #region [Methods]

    /// <summary>
    /// Displays a tool tip for the given of the DesignBlock text and/or connector icons
    /// </summary>
    /// <param name="view">DiagramView owner</param>
    /// <param name="item">DiagramItem currently hovered by the mouse</param>
    /// <param name="mousePosition">mouse position</param>
    public static void ShowTooltip(DiagramViewEx view, DiagramItem item, PointF mousePosition)
    {
      string prevToolTip = string.Empty;
        
      if (view != null)
      {
        // The text last shown for this view, if any, is the baseline for deciding whether the
        // tooltip must change.
        if (_colorDictionary.TryGetValue(view, out string toolTip))
          prevToolTip = toolTip;

        if (item != null)
        {
          string toolTipText = item.GetToolTip(mousePosition);
          // The case-insensitive comparison means text that differs only in case does not reset
          // the tooltip.
          if (String.Compare(toolTipText, prevToolTip, StringComparison.OrdinalIgnoreCase) != 0)
          {
            // Blank text is remembered but not pushed to the control, so the control keeps showing
            // its previous text.
            if (!String.IsNullOrWhiteSpace(toolTipText))
              view.ToolTipControl.SetToolTip(view, toolTipText);
          
            _colorDictionary[view] = toolTipText;
          }

          // The tooltip is activated on every hover over an item, whether or not its text changed.
          view.ToolTipControl.Active = true;
        }
      }
    }

    /// <summary>
    /// Adds execution parameters to the title bar of a SelraTorFunctionBlock or details of a SelraTorContainer
    /// </summary>
    /// <param name="designBlock">DesignBlock to add execution parameters to</param>
    public static void SetExecutionParameters(DesignBlock designBlock)
    {
      var designBlockNode = designBlock.Tag as DesignBlockNode;
      if (designBlockNode == null)
        return;

      // The function-block branch runs only when haveMindfusion is false. Containers are handled
      // regardless.
      if (designBlock is SelraTorFunctionBlock selraTorFunctionBlock && !haveMindfusion)
      {
        // Produces one capital letter for the mode. A Cyclic mode takes the second character
        // ("Cyclic" gives "Y"); any other mode takes its first character.
        designBlockNode[3, 0].Text = selraTorFunctionBlock.RunMode.ToString().Substring(selraTorFunctionBlock.RunMode == SelraTorRunMode.Cyclic ? 1 : 0, 1).ToUpperInvariant();
        designBlockNode[3, 0].ToolTip = String.Format(Strings.R1, DrawingSettings.DefaultTextRunMode, selraTorFunctionBlock.RunMode);

        if (selraTorFunctionBlock.RunMode == SelraTorRunMode.Cyclic)
        {
          // In cyclic mode, cell 3 shrinks to one centered column so that cells 4 to 6 can show
          // frequency, offset and priority.
          designBlockNode[3, 0].ColumnSpan = 1;
          designBlockNode[3, 0].TextFormat.Alignment = StringAlignment.Center;

          // Only single-digit values fit in a cell. A value of 10 or more shows DefaultTextShort,
          // and the full number appears in the tooltip.
          if (selraTorFunctionBlock.CycleFrequency < 10)
            designBlockNode[4, 0].Text = selraTorFunctionBlock.CycleFrequency.ToString(CultureInfo.InvariantCulture);
          else
            designBlockNode[4, 0].Text = DrawingSettings.DefaultTextShort;
          designBlockNode[4, 0].ToolTip = String.Format(Strings.R13, DrawingSettings.DefaultTextCycleFrequency, selraTorFunctionBlock.CycleFrequency);

          if (selraTorFunctionBlock.CycleOffset < 10)
            designBlockNode[5, 0].Text = selraTorFunctionBlock.CycleOffset.ToString(CultureInfo.InvariantCulture);
          else
            designBlockNode[5, 0].Text = DrawingSettings.DefaultTextShort;
          designBlockNode[5, 0].ToolTip = String.Format(Strings.R12, DrawingSettings.DefaultTextCycleOffset, selraTorFunctionBlock.CycleOffset);

          if (selraTorFunctionBlock.CyclePriority < 10)
            designBlockNode[6, 0].Text = selraTorFunctionBlock.CyclePriority.ToString(CultureInfo.InvariantCulture);
          else
            designBlockNode[6, 0].Text = DrawingSettings.DefaultTextShort;
          designBlockNode[6, 0].ToolTip = String.Format(Strings.R12, DrawingSettings.DefaultTextCyclePriority, selraTorFunctionBlock.CyclePriority);
        }
        else
        {
          // For non-cyclic modes, cell 3 spans four columns, left-aligned, over cells 4 to 6,
          // which are cleared.
          designBlockNode[3, 0].ColumnSpan = 4;
          designBlockNode[3, 0].TextFormat.Alignment = StringAlignment.Near;

          designBlockNode[4, 0].Text = string.Empty;
          designBlockNode[4, 0].ToolTip = string.Empty;

          designBlockNode[5, 0].Text = string.Empty;
          designBlockNode[5, 0].ToolTip = string.Empty;

          designBlockNode[6, 0].Text = string.Empty;
          designBlockNode[6, 0].ToolTip = string.Empty;
        }
      }
      else if (designBlock is SelraTorContainer selraTorContainer)
      {
        var functionBlockCount = selraTorContainer.GetFunctionBlocks(false).Count();
        var designBlockCount = selraTorContainer.GetDesignBlocks(true).Count();

        // When both counts match, one number is shown through R404; otherwise both counts are
        // shown through R403.
        designBlockNode[3, 0].Text = functionBlockCount == designBlockCount ? String.Format(Strings.R404, functionBlockCount) : String.Format(Strings.R403, designBlockCount, functionBlockCount);
      }
    }

    internal static void UpdateRunAfterInput(DesignBlock designBlock)
    {
      if (!(designBlock is SelraTorFunctionBlock selraTorFunctionBlock))
        return;

      var designBlockNode = selraTorFunctionBlock.Tag as DesignBlockNode;
      // A node with no Parent is not placed in a diagram, so nothing is changed.
      if (designBlockNode == null || designBlockNode.Parent == null)
        return;

      var runAfter2Connector = selraTorFunctionBlock.GetConnectorInputByName(Constants.C_RunAfter2);
      var runAfterConnector = selraTorFunctionBlock.GetConnectorInputByName(Constants.C_RunAfter);
      if (runAfter2Connector == null && runAfterConnector == null)
        return;

      // A missing connector counts as required, so only a connector whose DefaultValue differs
      // from DefaultRunAfterRequired makes the block optional here.
      var runAfter2Required = true;
      if (runAfter2Connector != null)
      {
        runAfter2Required = String.Compare(runAfter2Connector.DefaultValue, DrawingSettings.DefaultRunAfterRequired, StringComparison.OrdinalIgnoreCase) == 0;
      }

      var runAfterRequired = true;
      if (runAfterConnector != null)
      {
        runAfterRequired = String.Compare(runAfterConnector.DefaultValue, DrawingSettings.DefaultRunAfterRequired, StringComparison.OrdinalIgnoreCase) == 0;
      }

      // The first cell of the last row tells what that row holds: a connector, null, or a string
      // marker.
      var lastTag = designBlockNode[0, designBlockNode.RowCount - 1].Tag;

      if (runAfter2Required && runAfterRequired)
      {
        // When both inputs are required, a trailing row marked DefaultTextDeactivated is deleted.
        if ((lastTag is string) && String.Compare(lastTag.ToString(), DrawingSettings.DefaultTextDeactivated, StringComparison.OrdinalIgnoreCase) == 0)
          designBlockNode.DeleteRow(designBlockNode.RowCount - 1);
      }
      else
      {
        // Otherwise the run-after row is removed when the last row is a connector, null, or a
        // string other than the deactivated marker. An existing deactivated marker row is kept.
        if ((lastTag is SelraTorConnector) || (lastTag == null))
          RemoveRunAfterInput(designBlockNode);
        else if ((lastTag is string) && String.Compare(lastTag.ToString(), DrawingSettings.DefaultTextDeactivated, StringComparison.OrdinalIgnoreCase) != 0)
          RemoveRunAfterInput(designBlockNode);
      }

      // Every call that gets this far ends by handing the block to AddRunAfterInput.
      AddRunAfterInput(selraTorFunctionBlock);
    }

    public static void SetCaption(DesignBlock designBlock)
    {
      var designBlockNode = designBlock.Tag as DesignBlockNode;
      if (designBlockNode != null)
      {
        designBlockNode.Caption = designBlock.Name;

        ApplyBackColor(designBlockNode, designBlock.BackColor, false, false);
        ApplyForeColor(designBlockNode, designBlock.ForeColor, false, false);

        // The finally block ensures AddRunAfterInput runs even if measuring the caption throws.
        try
        {
          designBlockNode.CaptionHeight = CalculateCaptionHeight(designBlockNode);
        }
        finally
        {
          AddRunAfterInput(designBlock);
        }
      }
    }

    public static float CalculateCaptionHeight(DesignBlockNode designBlockNode)
    {
      // When the node's Parent is not a DiagramEx, the current CaptionHeight is returned
      // unchanged.
      var result = designBlockNode.CaptionHeight;

      var diagramEx = designBlockNode.Parent as DiagramEx;
      if (diagramEx != null)
      {
        var gridSizeY = diagramEx.GridSizeY * 2f;

        var sizeF = diagramEx.MeasureString(designBlockNode.Caption, designBlockNode.Font, (int)DrawingSettings.DefaultDesignBlockWidth);
        // Rounds the measured height up to a multiple of twice the vertical grid size. With a grid
        // of 5 the unit is 10, so a height of 23 gives (23 + 9) / 10 = 3.2, which truncates to 3
        // and yields 30.
        sizeF = new SizeF(sizeF.Width, (int)(gridSizeY * (int)((sizeF.Height + gridSizeY - 1) / (float)gridSizeY)));
        // DefaultDesignBlockHeaderHeight acts as a minimum, so short captions never make the
        // header smaller than that.
        if (sizeF.Height < DrawingSettings.DefaultDesignBlockHeaderHeight)
          result = DrawingSettings.DefaultDesignBlockHeaderHeight;
        else
          result = sizeF.Height;
      }

      return result;
    }
    #endregion
  }

  #endregion
}
