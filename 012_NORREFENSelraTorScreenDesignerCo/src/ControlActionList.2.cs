using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using NORREFEN.SelraTor.ScreenDesigner.Controls;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    public partial class ControlActionList : DesignerActionList
    {
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // The item collection is a field reused on every call, so it is emptied first; without
            // this each refresh of the panel would append another full copy of the list.
            _items.Clear();

            // With no property tab service all three level flags come out true, so every level's
            // items are listed together.
            bool noTabs = _propGrid == null;
            // Exactly one of the three flags is true when tabs exist, because ActiveTab is one
            // object and is tested against three distinct types.
            bool tabexpert = noTabs || _propGrid.ActiveTab is PropertyTabExpert;
            bool tabintermediate = noTabs || _propGrid.ActiveTab is PropertyTabIntermediate;
            bool tabdeveloper = noTabs || _propGrid.ActiveTab is PropertyTabDeveloper;

            // The branches form an else-if chain, so only the first matching control type adds its
            // items. If one listed type derives from another, the derived type must be tested
            // before its base or the base branch would take it.
            if (((ControlDesigner)_designer).Control is ActionButton)
            {
                if (tabexpert)
                {
                    // Each property item names, by string, a property on this action list that the
                    // panel reads and writes. Renaming that property without changing this string
                    // breaks the entry. The third argument is the category that groups the entry.
                    _items.Add(new DesignerActionPropertyItem("Text", "Text", "Text"));
                    _items.Add(new DesignerActionPropertyItem("ButtonType", "Type", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Hits", "Hits", "Behavior"));
                }

                // The intermediate set shares Text and Hits with the expert set, but it shows
                // TitlePosition instead of ButtonType and adds a Toggle action.
                if (tabintermediate)
                {
                    _items.Add(new DesignerActionPropertyItem("Text", "Text", "Text"));
                    _items.Add(new DesignerActionPropertyItem("TitlePosition", "Position", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Hits", "Hits", "Behavior"));
                    // The method item calls a method named Toggle on this list. Passing true also
                    // offers it as a designer verb on the control's context menu.
                    _items.Add(new DesignerActionMethodItem(this, "Toggle", "Toggle (Low / High)", "Behavior", string.Empty, true));
                }

                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("Text", "Text", "Text"));
                    // TitlePosition is filed under "Position & Size" here, whereas the
                    // intermediate set files it under "Behavior".
                    _items.Add(new DesignerActionPropertyItem("TitlePosition", "Position", "Position & Size"));

                    _items.Add(new DesignerActionPropertyItem("ButtonType", "Type", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Hits", "Hits", "Behavior"));

                    // A header item is shown as a titled group above the entries whose category
                    // string matches its text. Items added after it need exactly "Colors" to
                    // appear under it.
                    _items.Add(new DesignerActionHeaderItem("Colors"));
                    _items.Add(new DesignerActionPropertyItem("TitleColor", "Title Color", "Colors"));

                    _items.Add(new DesignerActionHeaderItem("SubTitle"));
                    _items.Add(new DesignerActionPropertyItem("SubTitleOn", "Text (On)", "SubTitle"));
                    _items.Add(new DesignerActionPropertyItem("SubTitleOff", "Text (Off)", "SubTitle"));
                    _items.Add(new DesignerActionPropertyItem("SubTitleColor", "Font Color", "SubTitle"));
                    _items.Add(new DesignerActionPropertyItem("SubTitlePosition", "Position", "SubTitle"));

                    _items.Add(new DesignerActionHeaderItem("General"));
                    _items.Add(new DesignerActionPropertyItem("Outlined", "Outlined", "General"));
                    _items.Add(new DesignerActionPropertyItem("OutlinedColor", "Outlined Color", "General"));
                    _items.Add(new DesignerActionPropertyItem("OutlinedSize", "Outlined Line Size", "General"));

                    // No "Font" header is added at this point, so these two entries are grouped by
                    // their category string alone.
                    _items.Add(new DesignerActionPropertyItem("FontSub", "Font", "Font"));
                    _items.Add(new DesignerActionPropertyItem("FontSubSize", "Font Size", "Font"));

                    _items.Add(new DesignerActionHeaderItem("Tile"));
                    _items.Add(new DesignerActionPropertyItem("TileImage", "Tile Image", "Tile"));
                    _items.Add(new DesignerActionPropertyItem("TileAmination", "Tile Amination", "Tile"));
                    _items.Add(new DesignerActionPropertyItem("TileAminationInterval", "Amination Interval", "Tile"));

                    _items.Add(new DesignerActionHeaderItem("Gradient"));
                    _items.Add(new DesignerActionPropertyItem("GradientType", "Gradient Type", "Gradient"));
                    _items.Add(new DesignerActionPropertyItem("GradientColor", "Gradient Color", "Gradient"));
                    _items.Add(new DesignerActionPropertyItem("GradientAngle", "Gradient Angle", "Gradient"));
                    _items.Add(new DesignerActionPropertyItem("GradientSize", "Gradient Size", "Gradient"));
                }
            }
            else if (((ControlDesigner)_designer).Control is ComboBox)
            {
                // For the remaining control kinds only the developer level adds type-specific
                // items. At the expert or intermediate level these controls get just the shared
                // block below, or nothing at all.
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("Text", "Text", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("TextHelp", "Text Help", "Behavior"));
                }
            }
            else if (((ControlDesigner)_designer).Control is DateTimeFlip)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("ImageUpDown", "Image", "Appearance"));
                    _items.Add(new DesignerActionPropertyItem("ImageUp", "Image Up", "Appearance"));
                    _items.Add(new DesignerActionPropertyItem("ImageDown", "Image Down", "Appearance"));
                }
            }
            else if (((ControlDesigner)_designer).Control is ImageRegion)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("Image", "Image", "Appearance"));
                }
            }
            else if (((ControlDesigner)_designer).Control is Headline)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("Channel", "Channel", "Position"));
                    _items.Add(new DesignerActionPropertyItem("Mode", "Mode", "Position"));
                    _items.Add(new DesignerActionPropertyItem("Headlines", "Numbers", "Position"));
                    _items.Add(new DesignerActionPropertyItem("HeadlinesBrakes", "Brakes", "Position"));
                    _items.Add(new DesignerActionPropertyItem("Speed", "Speed", "Position"));
                }
            }
            else if (((ControlDesigner)_designer).Control is MenuList)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("ColorBackgroundZebra", "Background of Zebra", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("ColorTextZebra", "Foreground of Zebra", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Zebra", "Zebra", "Behavior"));

                    // The header text and category are both spelled "Appearence" and must match
                    // each other for the grouping to hold.
                    _items.Add(new DesignerActionHeaderItem("Appearence"));
                    _items.Add(new DesignerActionPropertyItem("Rounded", "Rounded", "Appearence"));
                }
            }
            else if (((ControlDesigner)_designer).Control is MenuListEx)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("ColorBackgroundZebra", "Background of Zebra", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("ColorTextZebra", "Foreground of Zebra", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Zebra", "Zebra", "Behavior"));

                    _items.Add(new DesignerActionHeaderItem("Appearence"));
                    _items.Add(new DesignerActionPropertyItem("Transparency", "Transparency", "Appearence"));
                }
            }
            else if (((ControlDesigner)_designer).Control is MenuTile)
            {
                if (tabdeveloper)
                {
                    // These Debug entries are added again by the shared block whenever the
                    // developer level is active.
                    _items.Add(new DesignerActionHeaderItem("Debug"));
                    _items.Add(new DesignerActionPropertyItem("ShowHeader", "Show Header", "Debug"));
                    _items.Add(new DesignerActionPropertyItem("ShowRegion", "Show Region", "Debug"));
                    _items.Add(new DesignerActionPropertyItem("ShowTitle", "Show Title", "Debug"));
                }
            }
            else if (((ControlDesigner)_designer).Control is MultiView)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("Items", "Items", "Behavior"));
                }
            }
            else if (((ControlDesigner)_designer).Control is NotificationBar)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("Delay", "Delay", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Values", "Values", "Behavior"));

                    _items.Add(new DesignerActionPropertyItem("Text", "Text", "Color"));
                    _items.Add(new DesignerActionPropertyItem("ValueColor", "Value Color", "Color"));
                    _items.Add(new DesignerActionPropertyItem("ValueBackColor", "Value Background", "Color"));
                }
            }
            else if (((ControlDesigner)_designer).Control is NumericUpDown)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("Minimum", "Minimum", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Maximum", "Maximum", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Value", "Value", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Increment", "Increment", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("ReadOnly", "Read Only", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Alignment", "Alignment", "Behavior"));

                    _items.Add(new DesignerActionPropertyItem("Color", "Color", "Color"));
                    _items.Add(new DesignerActionPropertyItem("BackgroundColor", "Background Color", "Color"));

                    _items.Add(new DesignerActionHeaderItem("Appearance"));
                    _items.Add(new DesignerActionPropertyItem("FixedLineColor", "Line Color", "Appearance"));
                }
            }
            else if (((ControlDesigner)_designer).Control is OnOff)
            {
                if (tabdeveloper)
                {
                    // ImageBackground is also added by the shared block below, under the same
                    // category.
                    _items.Add(new DesignerActionPropertyItem("ImageBackground", "Image (Background)", "Position & Size"));
                    _items.Add(new DesignerActionPropertyItem("ImageButton", "Image (Button)", "Appearance"));
                }
            }
            else if (((ControlDesigner)_designer).Control is Panel)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("Image", "Image", "Border"));
                    _items.Add(new DesignerActionPropertyItem("BorderColor", "Border Color", "Border"));
                }
            }
            else if (((ControlDesigner)_designer).Control is RadialSlider)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("Minimum", "Minimum", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Maximum", "Maximum", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Value", "Value", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("SliderOrientation", "Orientation", "Behavior"));

                    _items.Add(new DesignerActionHeaderItem("Colors"));
                    _items.Add(new DesignerActionPropertyItem("TrackColor", "Track Color", "Colors"));
                    _items.Add(new DesignerActionPropertyItem("FillColor", "Fill Color", "Colors"));

                    _items.Add(new DesignerActionHeaderItem("Image"));
                    _items.Add(new DesignerActionPropertyItem("Image", "Image", "Image"));
                }
            }
            else if (((ControlDesigner)_designer).Control is RGBController)
            {
                if (tabdeveloper)
                {
                    // Every entry for this control uses the "Value" category, but the "Guide"
                    // header is followed by items filed under "Behavior". Those items are
                    // therefore grouped by category, not under that header.
                    _items.Add(new DesignerActionPropertyItem("Minimum", "Minimum", "Value"));
                    _items.Add(new DesignerActionPropertyItem("Maximum", "Maximum", "Value"));
                    _items.Add(new DesignerActionPropertyItem("Value", "Value", "Value"));
                    _items.Add(new DesignerActionPropertyItem("Orientation", "Orientation", "Value"));
                    _items.Add(new DesignerActionPropertyItem("Font", "Font", "Value"));

                    _items.Add(new DesignerActionHeaderItem("Guide"));
                    _items.Add(new DesignerActionPropertyItem("Guide1Text", "Guide #1", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Guide2Text", "Guide #2", "Behavior"));

                    _items.Add(new DesignerActionHeaderItem("Colors"));
                    _items.Add(new DesignerActionPropertyItem("ColorGuide", "Guide Color", "Colors"));
                    _items.Add(new DesignerActionPropertyItem("InnerRadius", "Inner Radius", "Colors"));
                }
            }
            else if (((ControlDesigner)_designer).Control is SensorBar)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("Minimum", "Minimum", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Maximum", "Maximum", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Steps", "Steps", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("ImageBar", "Bar Image", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Value", "Value", "Behavior"));

                    _items.Add(new DesignerActionPropertyItem("Font", "Font", "Value"));

                    _items.Add(new DesignerActionHeaderItem("Guide"));
                    _items.Add(new DesignerActionPropertyItem("GuideSize", "Guide Size", "Guide"));
                    _items.Add(new DesignerActionPropertyItem("GuideColor", "Guide Color", "Guide"));
                    _items.Add(new DesignerActionHeaderItem("Tracker"));
                    _items.Add(new DesignerActionPropertyItem("TrackerColor", "Tracker Color", "Tracker"));
                    _items.Add(new DesignerActionPropertyItem("TrackerSize", "Tracker Size", "Tracker"));
                }
            }
            else if (((ControlDesigner)_designer).Control is SensorBarEx)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("Minimum", "Minimum", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Steps", "Steps", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Value", "Value", "Behavior"));

                    _items.Add(new DesignerActionHeaderItem("ExButton"));
                    _items.Add(new DesignerActionPropertyItem("Symbol", "Symbol", "ExButton"));
                    _items.Add(new DesignerActionPropertyItem("SymbolColor", "Symbol Color", "ExButton"));

                    _items.Add(new DesignerActionHeaderItem("Line"));
                    _items.Add(new DesignerActionPropertyItem("LineColor", "Color", "Line"));
                }
            }
            else if (((ControlDesigner)_designer).Control is Slider)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("Minimum", "Minimum", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Maximum", "Maximum", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Value", "Value", "Behavior"));

                    _items.Add(new DesignerActionHeaderItem("Image"));
                    _items.Add(new DesignerActionPropertyItem("Image", "Image", "Image"));

                    _items.Add(new DesignerActionHeaderItem("Color"));
                    _items.Add(new DesignerActionPropertyItem("TrackerColor", "Tracker Color", "Color"));

                    _items.Add(new DesignerActionHeaderItem("Button"));
                    _items.Add(new DesignerActionPropertyItem("ButtonImage", "Button Image", "Button"));
                    _items.Add(new DesignerActionPropertyItem("ButtonText", "Button Text", "Button"));
                }
            }
            else if (((ControlDesigner)_designer).Control is SliderEx)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("Minimum", "Minimum", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Maximum", "Maximum", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Value", "Value", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Orientation", "Orientation", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Symbol", "Symbol", "Behavior"));

                    _items.Add(new DesignerActionPropertyItem("Font", "Font", "Behavior"));

                    _items.Add(new DesignerActionHeaderItem("Image"));
                    _items.Add(new DesignerActionPropertyItem("Image", "Image", "Image"));

                    _items.Add(new DesignerActionHeaderItem("Color"));
                    _items.Add(new DesignerActionPropertyItem("SymbolColor", "Symbol Color", "Color"));
                    _items.Add(new DesignerActionPropertyItem("TrackerColor", "Tracker Color", "Color"));
                }
            }
            else if (((ControlDesigner)_designer).Control is StateButton)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("TitlePosition", "Position", "Position"));
                    _items.Add(new DesignerActionPropertyItem("Text", "Text", "General"));
                    _items.Add(new DesignerActionPropertyItem("ColorTitle", "Color", "General"));

                    _items.Add(new DesignerActionPropertyItem("CommandHigh", "High Command", "Type"));
                    _items.Add(new DesignerActionPropertyItem("CommandLow", "Low Command", "Type"));
                    _items.Add(new DesignerActionPropertyItem("Mode", "Mode", "Type"));

                    _items.Add(new DesignerActionHeaderItem("Image"));
                    _items.Add(new DesignerActionPropertyItem("ImageLow", "Low Image", "Image"));
                    _items.Add(new DesignerActionPropertyItem("ImageHigh", "High Image", "Image"));
                }
            }
            else if (((ControlDesigner)_designer).Control is TabControl)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("Tiles", "Tiles", "Position"));
                    _items.Add(new DesignerActionPropertyItem("Fixed", "Fixed", "Position"));
                }
            }
            else if (((ControlDesigner)_designer).Control is Temperature)
            {
                if (tabdeveloper)
                {
                    // Each of Minimum, Maximum and Value uses its own category, so each one forms
                    // a separate group.
                    _items.Add(new DesignerActionPropertyItem("Minimum", "Minimum", "Minimum"));
                    _items.Add(new DesignerActionPropertyItem("Maximum", "Maximum", "Maximum"));
                    _items.Add(new DesignerActionPropertyItem("Value", "Value", "Value"));
                    _items.Add(new DesignerActionPropertyItem("ImageBorder", "Numeric Image", "Numeric"));
                    _items.Add(new DesignerActionPropertyItem("NumericSymbol", "Symbol", "Numeric"));
                    _items.Add(new DesignerActionPropertyItem("NumericColor", "Color", "Numeric"));
                    _items.Add(new DesignerActionPropertyItem("ValueColor", "Color", "Color"));
                    _items.Add(new DesignerActionPropertyItem("ValueBackColor", "Background", "Color"));
                }
            }
            else if (((ControlDesigner)_designer).Control is TemperatureEx)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("Minimum", "Minimum", "Value"));
                    _items.Add(new DesignerActionPropertyItem("Maximum", "Maximum", "Value"));
                    _items.Add(new DesignerActionPropertyItem("Symbol", "Symbol", "Value"));
                    _items.Add(new DesignerActionPropertyItem("Value", "Value", "Value"));
                    _items.Add(new DesignerActionPropertyItem("Font", "Font", "Value"));

                    _items.Add(new DesignerActionHeaderItem("Numeric"));
                    _items.Add(new DesignerActionPropertyItem("NumericFont", "Font", "Numeric"));
                    _items.Add(new DesignerActionPropertyItem("NumericColor", "Color", "Numeric"));
                    _items.Add(new DesignerActionPropertyItem("NumericSymbol", "Symbol", "Numeric"));

                    _items.Add(new DesignerActionHeaderItem("Mercury"));
                    _items.Add(new DesignerActionPropertyItem("Mercury", "Color", "Mercury"));
                    _items.Add(new DesignerActionPropertyItem("MercuryBackground", "Background", "Mercury"));
                    _items.Add(new DesignerActionPropertyItem("MercuryCover", "Cover", "Mercury"));
                }
            }
            else if (((ControlDesigner)_designer).Control is VideoView)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("KeepAspectRatio", "Keep Aspect Ratio", "Video"));
                    // These method items call Start and Stop on this list and also appear as
                    // designer verbs. Their description is null, where Toggle passes an empty
                    // string.
                    _items.Add(new DesignerActionMethodItem(this, "Start", "Start Video", "Video", null, true));
                    _items.Add(new DesignerActionMethodItem(this, "Stop", "Stop Video", "Video", null, true));
                }
            }
            else if (((ControlDesigner)_designer).Control is Weather)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionHeaderItem("Behavior"));
                    // The API key is edited and shown in the panel like any other property.
                    _items.Add(new DesignerActionPropertyItem("APIKey", "API Key", "Behavior"));
                    _items.Add(new DesignerActionPropertyItem("Location", "Location", "Behavior"));

                    _items.Add(new DesignerActionHeaderItem("Temperature"));
                    _items.Add(new DesignerActionPropertyItem("TemperatureColor", "Color", "Temperature"));
                    _items.Add(new DesignerActionPropertyItem("TemperatureSymbol", "Symbol", "Temperature"));
                    _items.Add(new DesignerActionPropertyItem("TemperatureShow", "Show", "Temperature"));

                    _items.Add(new DesignerActionHeaderItem("Date"));
                    _items.Add(new DesignerActionPropertyItem("DateColor", "Color", "Date"));
                    _items.Add(new DesignerActionPropertyItem("DateShow", "Show", "Date"));

                    _items.Add(new DesignerActionHeaderItem("Condition"));
                    _items.Add(new DesignerActionPropertyItem("ConditionColor", "Color", "Condition"));
                    _items.Add(new DesignerActionPropertyItem("ConditionShow", "Show", "Condition"));

                    _items.Add(new DesignerActionHeaderItem("Font"));
                    _items.Add(new DesignerActionPropertyItem("ValueFont", "Font", "Font"));
                    _items.Add(new DesignerActionPropertyItem("ValueColor", "Color", "Font"));
                    _items.Add(new DesignerActionPropertyItem("ValueBackColor", "Background", "Font"));
                }
            }
            else if (((ControlDesigner)_designer).Control is WebBrowser)
            {
                if (tabdeveloper)
                {
                    _items.Add(new DesignerActionPropertyItem("URL", "URL", "Behavior"));
                }
            }

            // This shared block is added for every control at the expert and developer levels,
            // after the type-specific items. The intermediate level never sees it. When no tab
            // service exists it is added along with everything else.
            if (tabexpert || tabdeveloper)
            {
                // Several of these names, such as Text, TitlePosition and ShowHeader, may already
                // have been added for the selected control. In that case the same property is
                // listed twice.
                _items.Add(new DesignerActionPropertyItem("ImageBackground", "Image (Background)", "Position & Size"));
                _items.Add(new DesignerActionHeaderItem("Header"));
                _items.Add(new DesignerActionPropertyItem("TitlePosition", "Position", "Header"));
                _items.Add(new DesignerActionPropertyItem("Text", "Text", "Header"));
                _items.Add(new DesignerActionPropertyItem("Font", "Font", "Header"));
                _items.Add(new DesignerActionPropertyItem("ColorTitle", "Color", "Header"));

                _items.Add(new DesignerActionHeaderItem("Debug"));
                _items.Add(new DesignerActionPropertyItem("ShowHeader", "Show Header", "Debug"));
                _items.Add(new DesignerActionPropertyItem("ShowRegion", "Show Region", "Debug"));
                _items.Add(new DesignerActionPropertyItem("ShowTitle", "Show Title", "Debug"));
                _items.Add(new DesignerActionPropertyItem("ForeColor", "General Color", "Debug"));
                _items.Add(new DesignerActionPropertyItem("RegionColor", "Region Color", "Debug"));

                _items.Add(new DesignerActionHeaderItem("Common"));
                _items.Add(new DesignerActionPropertyItem("Enabled", "Enabled", "Common"));
                _items.Add(new DesignerActionPropertyItem("Visible", "Visible", "Common"));
            }

            // The Control null check comes first so that BackgroundImage is only read on an actual
            // control. The refresh action is offered only while a background image is set, at any
            // level.
            if (((ControlDesigner)_designer).Control != null && ((ControlDesigner)_designer).Control.BackgroundImage != null)
            {
                // This overload takes no description. The final true also adds RefreshProperty to
                // the control's designer verbs.
                _items.Add(new DesignerActionMethodItem(this, "RefreshProperty", "Refresh Property", "Common", true));
            }

            // The returned collection is the same field instance each time, so a later call
            // rebuilds what an earlier caller holds.
            return _items;
        }
    }
}
