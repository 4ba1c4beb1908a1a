namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>Names given to the child controls of the popups (the designer's field names).</summary>
    internal static class PopupControlNames
    {
        internal const string PopupSkin = "PopupSkin";
        internal const string PopupSkin_webSkins = "webSkins";
        internal const string PopupSkin_labelSkinInstructions = "lableSkinInstructions";
    }

    /// <summary>Names and captions of the block controls' parts.</summary>
    internal static class ControlNames
    {
        internal static class Controls
        {
            internal static class Standard
            {
                internal static class Block
                {
                    internal const string Sunblind = "BlockSunblind";
                    internal const string SunblindBracket1 = "BlockElementBracket1";
                    internal const string SunblindBracket2 = "BlockElementBracket2";
                    internal const string SunblindLabel1 = "BlockElementLabel1";
                    internal const string SunblindLabel2 = "BlockElementLabel2";
                    internal const string SunblindRadialSlider = "BlockElementRadialSlider";
                    internal const string SunblindSunblind = "BlockElementRaffstoreEx";
                    internal const string UpDownSlider = "BlockUpDownSlider";
                    internal const string UpDownSliderBracket = "BlockElementBracket";
                    internal const string UpDownSliderDown = "BlockElementDown";
                    internal const string UpDownSliderLabel = "BlockElementLabel";
                    internal const string UpDownSliderSlider = "BlockElementSlider";
                    internal const string UpDownSliderUp = "BlockElementUp";
                }
            }
        }

        internal static class Text
        {
            internal const string Buttons = "Buttons";
            internal const string Position = "Position";
            internal const string Tilt = "Tilt";
        }
    }
}
