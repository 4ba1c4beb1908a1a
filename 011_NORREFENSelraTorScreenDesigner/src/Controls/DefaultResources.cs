/*
 * Turns task setting values (heater modes, percent levels, on/off/auto states, sun blind angles
 * and positions) into display icons and localized captions. Each image method picks a resource
 * icon for the value, then either recolors it through Drawing.GetColorSubstitution, using the
 * replacement color from ResourceManager.DrawingSettings, or clones it. The fetched resource image
 * is disposed before the method exits. Values with no icon or caption give null rather than
 * throwing, so callers must handle null. The class holds no state, so calls can come in any order.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{

  #region "References"

  using System;
  using System.Drawing;
  using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;

  #endregion

  #region "DefaultResources"

  public static class DefaultResources
  {

    #region "Public methods"

    /// <summary>
    /// Passes Color.Empty, which the full overload treats as "no recoloring", so the result is a
    /// plain clone of the chosen icon.
    /// </summary>
    public static Image GetHeaterImage(Data.HeaterTaskModes type, Boolean smallImage)
    {

      return GetHeaterImage(type, smallImage, Color.Empty);

    }

    /// <summary>
    /// Chooses the icon in the switch, then builds the returned image from it, which the caller
    /// then owns; the local resource image is always disposed in the finally block. Returns null
    /// for a mode outside the six listed cases.
    /// </summary>
    public static Image GetHeaterImage(Data.HeaterTaskModes type, Boolean smallImage, Color coloring)
    {

      Data.HeaterTaskModes dbValue;
      Boolean useColoring;
      Image image = null;
      Image heaterImage;

      try
      {

        dbValue = type;

        // smallImage only picks the _Small variant of the same mode's icon; recoloring and
        // disposal work the same for both sizes.
        switch (dbValue)
        {
          
          case Data.HeaterTaskModes.Antifreeze: 

            if (smallImage == true)
            {
              image = Resources.Icon_Heater_Antifreeze_Small;
            } else
            {
              image = Resources.Icon_Heater_Antifreeze;
            }
            break;

          case Data.HeaterTaskModes.Sleep:

            if (smallImage == true)
            {
              image = Resources.Icon_Heater_Sleep_Small;
            } else
            {
              image = Resources.Icon_Heater_Sleep;
            }
            break;

          case Data.HeaterTaskModes.OutOfHome:

            if (smallImage == true)
            {
              image = Resources.Icon_Heater_OutOfHome_Small;
            } else
            {
              image = Resources.Icon_Heater_OutOfHome;
            }
            break;

          case Data.HeaterTaskModes.Comfort:

            if (smallImage == true)
            {
              image = Resources.Icon_Heater_Comfort_Small;
            } else
            {
              image = Resources.Icon_Heater_Comfort;
            }
            break;

          case Data.HeaterTaskModes.ComfortPlus:

            if (smallImage == true)
            {
              image = Resources.Icon_Heater_ComfortPlus_Small;
            } else
            {
              image = Resources.Icon_Heater_ComfortPlus;
            }
            break;

          case Data.HeaterTaskModes.Economy:

            if (smallImage == true)
            {
              image = Resources.Icon_Heater_Economy_Small;
            } else
            {
              image = Resources.Icon_Heater_Economy;
            }
            break;

          // Any other mode value leaves image null, so the method returns null below and the
          // finally block has nothing to dispose.
          default:

            image = null;

            break;

        }

        if (image != null)
        {

          // IsEmpty is true only for Color.Empty itself, not for a colour with the same channels;
          // for example, Color.FromArgb(0, 0, 0, 0) is not empty and still triggers substitution.
          useColoring = !coloring.IsEmpty;

          if (useColoring == true)
          {
            // Replaces the configured Replace colour in the icon with the requested colour; the
            // last argument is passed as false here and in the other image methods.
            heaterImage = Drawing.GetColorSubstitution(image, SelraTor.Controls.ResourceManager.DrawingSettings.General.Replace, coloring, false);
          } else
          {
            // A clone is returned because the resource image is disposed in the finally block;
            // returning image itself would hand the caller a disposed object.
            heaterImage = image.Clone() as Image;
          }

          return heaterImage;

        } else
        {

          return null;

        }

      } finally
      {

        // Runs on every exit path, including the early null returns and any exception from
        // GetColorSubstitution or Clone, so the fetched resource image never leaks.
        if (image != null)
        {
          image.Dispose();
        }

      }

    }

    /// <summary>
    /// Same as the two-argument overload with Color.Empty, so the icon comes back uncoloured as a
    /// clone.
    /// </summary>
    public static Image GetLightImage(Data.PercentTaskValues type)
    {

      return GetLightImage(type, Color.Empty);

    }

    public static Image GetLightImage(Data.PercentTaskValues type, Color coloring)
    {

      Data.PercentTaskValues dbValue;
      Boolean useColoring;
      Image image = null;
      Image imageLight;

      try
      {

        dbValue = type;

        // Only the 25-percent steps have icons; a value like Percent20, which GetVentilatorText
        // uses, falls to the final else and returns null.
        if (dbValue == Data.PercentTaskValues.Percent0)
        {
          image = Resources.Icon_Light_0;
        } else if (dbValue == Data.PercentTaskValues.Percent25)
        {
          image = Resources.Icon_Light_25;
        } else if (dbValue == Data.PercentTaskValues.Percent50)
        {
          image = Resources.Icon_Light_50;
        } else if (dbValue == Data.PercentTaskValues.Percent75)
        {
          image = Resources.Icon_Light_75;
        } else if (dbValue == Data.PercentTaskValues.Percent100)
        {
          image = Resources.Icon_Light_100;
        } else if (dbValue == Data.PercentTaskValues.Auto)
        {
          // Auto has no light icon; returning inside try still runs the finally block, which sees
          // image null and skips Dispose.
          return null;
        } else
        {
          return null;
        }

        if (image != null)
        {

          useColoring = !coloring.IsEmpty;

          if (useColoring == true)
          {
            imageLight = Drawing.GetColorSubstitution(image, SelraTor.Controls.ResourceManager.DrawingSettings.General.Replace, coloring, false);
          } else
          {
            imageLight = image.Clone() as Image;
          }

          return imageLight;

        } else
        {

          return null;

        }

      } finally
      {

        if (image != null)
        {
          image.Dispose();
        }

      }

    }

    /// <summary>
    /// Maps the three socket states to captions; a state outside Off, On and Auto leaves text null.
    /// </summary>
    public static String GetPowerSocketText(Data.BooleanTaskStates type)
    {

      Data.BooleanTaskStates dbValue;
      String text = null;

      dbValue = type;

      if (dbValue == Data.BooleanTaskStates.Off)
      {
        text = Language.PowerSocketOff;
      } else if (dbValue == Data.BooleanTaskStates.On)
      {
        text = Language.PowerSocketOn;
      } else if (dbValue == Data.BooleanTaskStates.Auto)
      {
        text = Language.PowerSocketAuto;
      }

      return text;

    }

    public static Image GetPowerSocketImage(Data.BooleanTaskStates type)
    {

      return GetPowerSocketImage(type, Color.Empty);

    }

    /// <summary>
    /// Same pipeline as GetLightImage, but only one icon exists, so only On yields an image and
    /// every other state returns null.
    /// </summary>
    public static Image GetPowerSocketImage(Data.BooleanTaskStates type, Color coloring)
    {

      Data.BooleanTaskStates dbValue;
      Boolean useColoring;
      Image image = null;
      Image imagePowerSocket;

      try
      {

        dbValue = type;

        // Off and Auto have captions in GetPowerSocketText but no icon here, so a caller showing
        // both gets text without an image for those states.
        if (dbValue == Data.BooleanTaskStates.Off)
        {
          return null;
        } else if (dbValue == Data.BooleanTaskStates.On)
        {
          image = Resources.Icon_PowerSocket;
        } else if (dbValue == Data.BooleanTaskStates.Auto)
        {
          return null;
        } else
        {
          return null;
        }

        if (image != null)
        {

          useColoring = !coloring.IsEmpty;

          if (useColoring == true)
          {
            imagePowerSocket = Drawing.GetColorSubstitution(image, SelraTor.Controls.ResourceManager.DrawingSettings.General.Replace, coloring, false);
          } else
          {
            imagePowerSocket = image.Clone() as Image;
          }

          return imagePowerSocket;

        } else
        {

          return null;

        }

      } finally
      {

        if (image != null)
        {
          image.Dispose();
        }

      }

    }

    public static Image GetSunBlindAngleImage(Data.SunBlindTaskAngles type)
    {

      return GetSunBlindAngleImage(type, Color.Empty);

    }

    /// <summary>
    /// Unlike the light and socket methods, Auto has its own icon here, so all five listed angles
    /// produce an image.
    /// </summary>
    public static Image GetSunBlindAngleImage(Data.SunBlindTaskAngles type, Color coloring)
    {

      Data.SunBlindTaskAngles dbValue;
      Boolean useColoring;
      Image image = null;
      Image imageSunBlind;

      try
      {

        dbValue = type;

        // There is no default case: an unlisted angle value leaves image null, which the null
        // check below turns into a null result.
        switch (dbValue)
        {
          
          case Data.SunBlindTaskAngles.Degrees0: 

            image = Resources.SunBlind_0_Degrees;
            break;

          case Data.SunBlindTaskAngles.Degrees45:

            image = Resources.SunBlind_45_Degrees;
            break;

          case Data.SunBlindTaskAngles.Degrees90:

            image = Resources.SunBlind_90_Degrees;
            break;

          case Data.SunBlindTaskAngles.Degrees135:

            image = Resources.SunBlind_135_Degrees;
            break;

          case Data.SunBlindTaskAngles.Auto:

            image = Resources.SunBlind_Auto;

            break;

        }

        if (image != null)
        {

          useColoring = !coloring.IsEmpty;

          if (useColoring == true)
          {
            imageSunBlind = Drawing.GetColorSubstitution(image, SelraTor.Controls.ResourceManager.DrawingSettings.General.Replace, coloring, false);
          } else
          {
            imageSunBlind = image.Clone() as Image;
          }

          return imageSunBlind;

        } else
        {

          return null;

        }

      } finally
      {

        if (image != null)
        {
          image.Dispose();
        }

      }

    }

    /// <summary>
    /// Covers the same six modes as GetHeaterImage; any other value returns null because text
    /// starts as null and no case assigns it.
    /// </summary>
    public static String GetHeaterText(Data.HeaterTaskModes type)
    {

      Data.HeaterTaskModes dbValue;
      String text = null;

      dbValue = type;

      switch (dbValue)
      {
        
        case Data.HeaterTaskModes.Antifreeze: 

          text = Language.HeaterAntifreeze;
          break;

        case Data.HeaterTaskModes.Sleep:

          text = Language.HeaterSleep;
          break;

        case Data.HeaterTaskModes.OutOfHome:

          text = Language.HeaterOutOfHome;
          break;

        case Data.HeaterTaskModes.Comfort:

          text = Language.HeaterComfort;
          break;

        case Data.HeaterTaskModes.ComfortPlus:

          text = Language.HeaterComfortPlus;
          break;

        case Data.HeaterTaskModes.Economy:

          text = Language.HeaterEconomy;
          break;
      
      }

      return text;

    }

    /// <summary>
    /// Uses the same 25-percent steps as GetLightImage but also gives Auto a caption, although Auto
    /// has no light icon.
    /// </summary>
    public static String GetLightText(Data.PercentTaskValues type)
    {

      Data.PercentTaskValues dbValue;
      String text = null;

      dbValue = type;

      if (dbValue == Data.PercentTaskValues.Percent0)
      {
        text = Language.Light0Percent;
      } else if (dbValue == Data.PercentTaskValues.Percent25)
      {
        text = Language.Light25Percent;
      } else if (dbValue == Data.PercentTaskValues.Percent50)
      {
        text = Language.Light50Percent;
      } else if (dbValue == Data.PercentTaskValues.Percent75)
      {
        text = Language.Light75Percent;
      } else if (dbValue == Data.PercentTaskValues.Percent100)
      {
        text = Language.Light100Percent;
      } else if (dbValue == Data.PercentTaskValues.Auto)
      {
        text = Language.LightAuto;
      }

      return text;

    }

    public static String GetSunBlindAngleText(Data.SunBlindTaskAngles type)
    {

      Data.SunBlindTaskAngles dbValue;
      String text = null;

      dbValue = type;

      switch (dbValue)
      {
        
        case Data.SunBlindTaskAngles.Degrees0: 

          text = Language.SunBlind0Degrees;
          break;

        case Data.SunBlindTaskAngles.Degrees45:

          text = Language.SunBlind45Degrees;
          break;

        case Data.SunBlindTaskAngles.Degrees90:

          text = Language.SunBlind90Degrees;
          break;

        case Data.SunBlindTaskAngles.Degrees135:

          text = Language.SunBlind135Degrees;
          break;

        case Data.SunBlindTaskAngles.Auto:

          text = Language.SunBlindAutoDegrees;
          break;

      }

      return text;

    }

    /// <summary>
    /// Positions have no Auto member in this switch, so only the five percent values get a caption
    /// and all others return null.
    /// </summary>
    public static String GetSunBlindPositionText(Data.SunBlindTaskPositions type)
    {

      Data.SunBlindTaskPositions dbValue;
      String text = null;

      dbValue = type;

      switch (dbValue)
      {
        
        case Data.SunBlindTaskPositions.Percent0: 

          text = Language.SunBlind0Percent;
          break;

        case Data.SunBlindTaskPositions.Percent25:

          text = Language.SunBlind25Percent;
          break;

        case Data.SunBlindTaskPositions.Percent50:

          text = Language.SunBlind50Percent;
          break;

        case Data.SunBlindTaskPositions.Percent75:

          text = Language.SunBlind75Percent;
          break;

        case Data.SunBlindTaskPositions.Percent100:

          text = Language.SunBlind100Percent;
          break;

      }

      return text;

    }

    /// <summary>
    /// Uses 20-percent steps, not the 25-percent steps of the light methods: Percent40 gives the 40
    /// percent caption, while Percent25 matches no branch and returns null.
    /// </summary>
    public static String GetVentilatorText(Data.PercentTaskValues type)
    {

      Data.PercentTaskValues dbValue;
      String text = null;

      dbValue = type;

      if (dbValue == Data.PercentTaskValues.Percent0)
      {
        text = Language.Ventilator0Percent;
      } else if (dbValue == Data.PercentTaskValues.Percent20)
      {
        text = Language.Ventilator20Percent;
      } else if (dbValue == Data.PercentTaskValues.Percent40)
      {
        text = Language.Ventilator40Percent;
      } else if (dbValue == Data.PercentTaskValues.Percent60)
      {
        text = Language.Ventilator60Percent;
      } else if (dbValue == Data.PercentTaskValues.Percent80)
      {
        text = Language.Ventilator80Percent;
      } else if (dbValue == Data.PercentTaskValues.Percent100)
      {
        text = Language.Ventilator100Percent;
      } else if (dbValue == Data.PercentTaskValues.Auto)
      {
        text = Language.VentilatorAuto;
      }

      return text;

    }

    #endregion

  }

  #endregion

}
