/*
 * Runs the control's heater-mode timing on background threads, and provides helpers for
 * '#'-separated per-mode temperature strings and for picking a color for a value.
 * StartUpdateEngine aborts any running threads and starts UpdateEngine. UpdateEngine waits, then
 * sends the selected heater mode if it differs from the active one and hands off to
 * SelectModeEngine. After a further wait, SelectModeEngine copies the active mode back into the
 * selection. Both paths end by clearing isSelectingMode, setting redrawMode and calling
 * InvalidateControl. GetColorForValue reads sortedColorSegments, a sorted clone of mColorSegments
 * built by RebuildColorSegmentsClone.
 */
using System;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Threading;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
  public partial class TemperatureEx : BaseSkinControl, IControlInterface
  {
    #region Functions

    /// <summary>
    /// Both threads are aborted first, so only the latest call's timer survives and repeated calls
    /// restart the SelectModeWaitTime delay.
    /// </summary>
    private void StartUpdateEngine()
    {
      bool selectModeThreadIsRunning = selectModeThread != null;

      if (selectModeThreadIsRunning) //Stop last running Thread
      {
        selectModeThread.Abort();
        selectModeThread = null;
      }

      if (updateEngineThread != null)
        updateEngineThread.Abort();

      updateEngineThread = new Thread(UpdateEngine);
      updateEngineThread.Name = "TemperatureEx_updateEngine_" + Name;
      updateEngineThread.Start();
    }

    private void UpdateEngine()
    {
      Thread.Sleep(SelectModeWaitTime);
      // If the selection matches the active mode after the wait, selecting simply ends and the
      // mode area is redrawn.
      if (activeHeaterMode != selectedHeaterMode) // if there is a change: start the select mode engine
      {
        SendHeaterMode(selectedHeaterMode);
        bool selectModeThreadIsRunning = selectModeThread != null;
        if (selectModeThreadIsRunning)
          selectModeThread.Abort();

        // After EngineResultWaitTime this overwrites selectedHeaterMode with activeHeaterMode, so
        // the display shows whichever mode is active by then.
        selectModeThread = new Thread(SelectModeEngine);
        selectModeThread.Name = "TemperatureEx_selectModeEngine_" + Name;
        selectModeThread.Start();
        return;
      }

      isSelectingMode = false;
      redrawMode = true;
      InvalidateControl();
    }

    private void SelectModeEngine()
    {
      Thread.Sleep(EngineResultWaitTime);
      selectedHeaterMode = activeHeaterMode;
      isSelectingMode = false;
      redrawMode = true;
      InvalidateControl();
    }

    private void ResetUpdateState()
    {
      Thread.Sleep(200);
      arrowDownPressed = false;
      arrowUpPressed = false;
      redrawArrows = true;
      InvalidateControl();
    }

    internal static bool TryGetTemperatureOfMode(string temperatureOfModes, int mode, out double value)
    {
      value = 0;
      try
      {
        // An out-of-range mode or a null string throws inside the try and yields false with value
        // 0; for "20#35.5#60", mode 1 gives 35.5.
        return double.TryParse(temperatureOfModes.Split('#')[mode], NumberStyles.Any, CultureInfo.InvariantCulture, out value);
      }
      catch
      {
        return false;
      }
      
    }

    internal static string SetTemperatureOfMode(string temperatureOfModes, int mode, double value)
    {
      try
      {
        string tempStr = string.Empty;
        string[] strArray = temperatureOfModes.Split('#');
        for (int i = 0; i < strArray.Length; i++)
        {
          // Only the matching index is replaced, in invariant format; for "20#35#60", mode 2 and
          // value 55.5 the result is "20#35#55.5", and an out-of-range mode leaves the parts
          // unchanged.
          bool isMode = i == mode;
          if (isMode)
            tempStr = tempStr + value.ToString(CultureInfo.InvariantCulture) + "#";
          else
            tempStr = tempStr + strArray[i] + "#";
        }

        // Removes the '#' appended after the last part.
        if (tempStr.Length > 0)
          tempStr = tempStr.Substring(0, tempStr.Length - 1);

        return tempStr;
      }
      catch
      {
        // Any failure, such as a null input string, gives an empty string.
        return string.Empty;
      }
    }

    private void RebuildColorSegmentsClone()
    {
      try
      {
        // With no segments the old clone is kept, but the finally block still forces a background
        // redraw.
        if (mColorSegments.Count == 0)
          return;

        sortedColorSegments.Clear();
        foreach (var tempSeg in mColorSegments)
        {
          bool none = tempSeg == null;
          if (none)
            continue;

          // Null entries are skipped, and clones are sorted so the original list keeps its order.
          sortedColorSegments.Add(tempSeg.Clone());
        }
        sortedColorSegments.Sort();
      }
      finally
      {
        redrawBackground = true;
        Invalidate();
      }
    }

    private Color GetColorForValue(double value)
    {
      Color tempColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.General.Active1;

      if (mColorSegments.Count > 0 && sortedColorSegments.Count == 0)
        RebuildColorSegmentsClone();

      if (sortedColorSegments.Count == 0)
        return tempColor;

      int index = 0;
      ColorSegment nextSegment = sortedColorSegments[0];
      ColorSegment lastSegment = null;
      foreach (var tempSeg in sortedColorSegments)
      {
        try
        {
          // The first segment whose Value exceeds value becomes lastSegment, and the segment just
          // before it becomes nextSegment; a match at index 0 makes both the same segment.
          if (tempSeg == null || value >= tempSeg.Value)
            continue;

          if (index > 1)
            nextSegment = sortedColorSegments[index - 1];

          lastSegment = tempSeg;
          break;
        }
        finally
        {
          index++;
        }
      }

      // A value at or above every segment blends from the first segment to the last.
      if (lastSegment == null)
        lastSegment = sortedColorSegments[sortedColorSegments.Count - 1];

      using (var image = new Bitmap(400, 1, PixelFormat.Format32bppPArgb))
      {
        using (Graphics graphics = Graphics.FromImage(image))
        {
          var rectangleF = new RectangleF(0, 0, image.Width, image.Height);
          using (var linearGradientBrush = new LinearGradientBrush(rectangleF, Color.FromArgb(255, nextSegment.Color), Color.FromArgb(255, lastSegment.Color), LinearGradientMode.Horizontal))
          {
            graphics.FillRectangle(linearGradientBrush, rectangleF);
          }

          // Maps value onto the 400-pixel gradient; with segments at 0 and 100 and value 25, x =
          // 400/100*25 = 100.
          int x = (int)((image.Width/(Math.Abs(lastSegment.Value) - Math.Abs(nextSegment.Value))*(value - Math.Abs(nextSegment.Value)   )));

          // Clamping keeps GetPixel inside 0 to 399.
          if (x < 0)
            x = 0;
          if (x >= image.Width)
            x = image.Width - 1;

          tempColor = image.GetPixel(x, 0);
        }
      }
      return tempColor;
    }


    private void InvalidateControl()
    {
      // Calls from the worker threads are posted to the UI thread with BeginInvoke, without
      // waiting for the repaint.
      bool invokeRequired = InvokeRequired;
      if (invokeRequired)
      {
        BeginInvoke(new Action(InvalidateControl));
        return;
      }
      Invalidate();
    }



    #endregion Function
  }
}
