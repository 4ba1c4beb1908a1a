/*
 * Builds the set of smart-tag entries that the Windows Forms designer shows for a selected screen
 * control. The entries depend on two things: the control's runtime type and which property tab is
 * active. Each call clears the shared items collection and works out three tab flags from
 * property_tabs. It then walks one if/else-if chain, so at most one control-specific block runs,
 * and appends a common block and an optional refresh entry. Property and method entries name their
 * members by string, so each string must match a public member of this action list, which the
 * designer reads by reflection.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using NORREFEN.SelraTor.ScreenDesigner.Controls;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    public partial class ControlActionList : DesignerActionList
    {
        /// <summary>
        /// The returned entries keep the order in which they were added. Worked example: a ComboBox
        /// with the developer tab active gets its 2 own entries plus the 15 entries of the common
        /// block, 17 in all. That becomes 18 if the control has a BackgroundImage, which adds the
        /// refresh entry.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // The items field is reused across calls. Without this clear, every rebuild of the
            // panel would append another full copy of the entries to those already in the
            // collection.
            items.Clear();

            // A null property_tabs means no tab choice is available. In that case all three flags
            // below are true, so the entries of every tab are added in one pass.
            bool noTabs = property_tabs == null;
            // When a tab strip exists, each flag depends on the type of ActiveTab. The is test
            // also matches derived types and is false for a null ActiveTab. So a missing tab, or
            // one of none of these three types, leaves all flags false, and then only the refresh
            // entry can appear.
            bool tabexpert = noTabs || property_tabs.ActiveTab is PropertyTabExpert;
            bool tabintermediate = noTabs || property_tabs.ActiveTab is PropertyTabIntermediate;
            bool tabdeveloper = noTabs || property_tabs.ActiveTab is PropertyTabDeveloper;

            // The cast throws InvalidCastException if designer is not a ControlDesigner. The type
            // tests run top to bottom and the first match wins, so a control matching several of
            // the tested types only gets the earliest block. A null Control fails every is test
            // and skips the whole chain without throwing.
            if (((ControlDesigner)designer).Control is ActionButton)
            {
                // ActionButton is the only type with entries for the expert and intermediate tabs.
                // Every later branch adds entries only when tabdeveloper is set.
                if (tabexpert)
                {
                    // The three arguments are member name, display name and category. The member
                    // name must be the exact name of a public property on this action list,
                    // because the panel looks the property up by reflection to read and write its
                    // value.
                    items.Add(new DesignerActionPropertyItem("Text", "Text", "Text"));
                    items.Add(new DesignerActionPropertyItem("ButtonType", "Type", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Hits", "Hits", "Behavior"));
                }

                // The intermediate set drops ButtonType, adds TitlePosition and adds the Toggle
                // command, keeping Text and Hits.
                if (tabintermediate)
                {
                    items.Add(new DesignerActionPropertyItem("Text", "Text", "Text"));
                    items.Add(new DesignerActionPropertyItem("TitlePosition", "Position", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Hits", "Hits", "Behavior"));
                    // A method entry calls the member named Toggle on this action list when
                    // clicked. The empty string is its description, and the final true also lists
                    // it as a designer verb, such as in the control's context menu.
                    items.Add(new DesignerActionMethodItem(this, "Toggle", "Toggle (Low / High)", "Behavior", string.Empty, true));
                }

                // The developer set is the full ActionButton editor: text and position first, then
                // behavior, then groups opened by header items.
                if (tabdeveloper)
                {
                    items.Add(new DesignerActionPropertyItem("Text", "Text", "Text"));
                    items.Add(new DesignerActionPropertyItem("TitlePosition", "Position", "Position & Size"));

                    items.Add(new DesignerActionPropertyItem("ButtonType", "Type", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Hits", "Hits", "Behavior"));

                    // A header item uses its display text as its category too. So this header
                    // titles exactly the entries whose category string is Colors, and a change to
                    // either literal separates them.
                    items.Add(new DesignerActionHeaderItem("Colors"));
                    items.Add(new DesignerActionPropertyItem("TitleColor", "Title Color", "Colors"));

                    items.Add(new DesignerActionHeaderItem("SubTitle"));
                    // The SubTitle group pairs two texts, one for the on state and one for the off
                    // state, with a shared color and position.
                    items.Add(new DesignerActionPropertyItem("SubTitleOn", "Text (On)", "SubTitle"));
                    items.Add(new DesignerActionPropertyItem("SubTitleOff", "Text (Off)", "SubTitle"));
                    items.Add(new DesignerActionPropertyItem("SubTitleColor", "Font Color", "SubTitle"));
                    items.Add(new DesignerActionPropertyItem("SubTitlePosition", "Position", "SubTitle"));

                    items.Add(new DesignerActionHeaderItem("General"));
                    // The Outlined flag and its color and line size sit together under General so
                    // they can be edited side by side.
                    items.Add(new DesignerActionPropertyItem("Outlined", "Outlined", "General"));
                    items.Add(new DesignerActionPropertyItem("OutlinedColor", "Outlined Color", "General"));
                    items.Add(new DesignerActionPropertyItem("OutlinedSize", "Outlined Line Size", "General"));

                    items.Add(new DesignerActionPropertyItem("FontSub", "Font", "Font"));
                    items.Add(new DesignerActionPropertyItem("FontSubSize", "Font Size", "Font"));

                    items.Add(new DesignerActionHeaderItem("Tile"));
                    // Member strings are matched to property names exactly, including spelling and
                    // case. Renaming a property without changing its string here stops the entry
                    // from resolving, so TileAmination and TileAminationInterval must stay as the
                    // property names are written.
                    items.Add(new DesignerActionPropertyItem("TileImage", "Tile Image", "Tile"));
                    items.Add(new DesignerActionPropertyItem("TileAmination", "Tile Amination", "Tile"));
                    items.Add(new DesignerActionPropertyItem("TileAminationInterval", "Amination Interval", "Tile"));

                    items.Add(new DesignerActionHeaderItem("Gradient"));
                    // The four gradient settings share the Gradient category opened by the header
                    // just above.
                    items.Add(new DesignerActionPropertyItem("GradientType", "Gradient Type", "Gradient"));
                    items.Add(new DesignerActionPropertyItem("GradientColor", "Gradient Color", "Gradient"));
                    items.Add(new DesignerActionPropertyItem("GradientAngle", "Gradient Angle", "Gradient"));
                    items.Add(new DesignerActionPropertyItem("GradientSize", "Gradient Size", "Gradient"));
                }
            }
            else if (((ControlDesigner)designer).Control is ComboBox)
            {
                // For this and every later control type, the expert tab gets only the common block
                // at the end. The intermediate tab gets nothing except the optional refresh entry.
                if (tabdeveloper)
                {
                    items.Add(new DesignerActionPropertyItem("Text", "Text", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("TextHelp", "Text Help", "Behavior"));
                }
            }
            else if (((ControlDesigner)designer).Control is DateTimeFlip)
            {
                if (tabdeveloper)
                {
                    // DateTimeFlip exposes three image properties, all in the Appearance category,
                    // which has no header item.
                    items.Add(new DesignerActionPropertyItem("ImageUpDown", "Image", "Appearance"));
                    items.Add(new DesignerActionPropertyItem("ImageUp", "Image Up", "Appearance"));
                    items.Add(new DesignerActionPropertyItem("ImageDown", "Image Down", "Appearance"));
                }
            }
            else if (((ControlDesigner)designer).Control is ImageRegion)
            {
                if (tabdeveloper)
                {
                    // ImageRegion has a single entry, its Image.
                    items.Add(new DesignerActionPropertyItem("Image", "Image", "Appearance"));
                }
            }
            else if (((ControlDesigner)designer).Control is Headline)
            {
                if (tabdeveloper)
                {
                    // Display names can differ from member names. Here the Headlines property is
                    // shown as Numbers and HeadlinesBrakes as Brakes, all in the Position
                    // category.
                    items.Add(new DesignerActionPropertyItem("Channel", "Channel", "Position"));
                    items.Add(new DesignerActionPropertyItem("Mode", "Mode", "Position"));
                    items.Add(new DesignerActionPropertyItem("Headlines", "Numbers", "Position"));
                    items.Add(new DesignerActionPropertyItem("HeadlinesBrakes", "Brakes", "Position"));
                    items.Add(new DesignerActionPropertyItem("Speed", "Speed", "Position"));
                }
            }
            else if (((ControlDesigner)designer).Control is MenuList)
            {
                if (tabdeveloper)
                {
                    // MenuList and MenuListEx share the three zebra entries and differ only in
                    // their Appearence group: Rounded here, Transparency there. The header text
                    // and the category strings are the same literal, which is what ties them
                    // together.
                    items.Add(new DesignerActionPropertyItem("ColorBackgroundZebra", "Background of Zebra", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("ColorTextZebra", "Foreground of Zebra", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Zebra", "Zebra", "Behavior"));

                    items.Add(new DesignerActionHeaderItem("Appearence"));
                    items.Add(new DesignerActionPropertyItem("Rounded", "Rounded", "Appearence"));
                }
            }
            else if (((ControlDesigner)designer).Control is MenuListEx)
            {
                if (tabdeveloper)
                {
                    // Same zebra entries as the MenuList branch. This branch is reached only if
                    // the control did not already match MenuList.
                    items.Add(new DesignerActionPropertyItem("ColorBackgroundZebra", "Background of Zebra", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("ColorTextZebra", "Foreground of Zebra", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Zebra", "Zebra", "Behavior"));

                    items.Add(new DesignerActionHeaderItem("Appearence"));
                    items.Add(new DesignerActionPropertyItem("Transparency", "Transparency", "Appearence"));
                }
            }
            else if (((ControlDesigner)designer).Control is MenuTile)
            {
                if (tabdeveloper)
                {
                    // MenuTile gets its own Debug group of three visibility switches for header,
                    // region and title.
                    items.Add(new DesignerActionHeaderItem("Debug"));
                    items.Add(new DesignerActionPropertyItem("ShowHeader", "Show Header", "Debug"));
                    items.Add(new DesignerActionPropertyItem("ShowRegion", "Show Region", "Debug"));
                    items.Add(new DesignerActionPropertyItem("ShowTitle", "Show Title", "Debug"));
                }
            }
            else if (((ControlDesigner)designer).Control is MultiView)
            {
                if (tabdeveloper)
                {
                    // MultiView exposes only its Items property.
                    items.Add(new DesignerActionPropertyItem("Items", "Items", "Behavior"));
                }
            }
            else if (((ControlDesigner)designer).Control is NotificationBar)
            {
                if (tabdeveloper)
                {
                    // Category strings are free text. Here Text is placed under Color next to the
                    // value colors, so the placement follows the string alone.
                    items.Add(new DesignerActionPropertyItem("Delay", "Delay", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Values", "Values", "Behavior"));

                    items.Add(new DesignerActionPropertyItem("Text", "Text", "Color"));
                    items.Add(new DesignerActionPropertyItem("ValueColor", "Value Color", "Color"));
                    items.Add(new DesignerActionPropertyItem("ValueBackColor", "Value Background", "Color"));
                }
            }
            else if (((ControlDesigner)designer).Control is NumericUpDown)
            {
                if (tabdeveloper)
                {
                    // Range and step settings come first, then the two colors. The Appearance
                    // header titles FixedLineColor.
                    items.Add(new DesignerActionPropertyItem("Minimum", "Minimum", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Maximum", "Maximum", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Value", "Value", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Increment", "Increment", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("ReadOnly", "Read Only", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Alignment", "Alignment", "Behavior"));

                    items.Add(new DesignerActionPropertyItem("Color", "Color", "Color"));
                    items.Add(new DesignerActionPropertyItem("BackgroundColor", "Background Color", "Color"));

                    items.Add(new DesignerActionHeaderItem("Appearance"));
                    items.Add(new DesignerActionPropertyItem("FixedLineColor", "Line Color", "Appearance"));
                }
            }
            else if (((ControlDesigner)designer).Control is OnOff)
            {
                if (tabdeveloper)
                {
                    // OnOff places its background image under Position & Size and its button image
                    // under Appearance.
                    items.Add(new DesignerActionPropertyItem("ImageBackground", "Image (Background)", "Position & Size"));
                    items.Add(new DesignerActionPropertyItem("ImageButton", "Image (Button)", "Appearance"));
                }
            }
            else if (((ControlDesigner)designer).Control is Panel)
            {
                if (tabdeveloper)
                {
                    // The panel image and border color share the Border category, which has no
                    // header item.
                    items.Add(new DesignerActionPropertyItem("Image", "Image", "Border"));
                    items.Add(new DesignerActionPropertyItem("BorderColor", "Border Color", "Border"));
                }
            }
            else if (((ControlDesigner)designer).Control is RadialSlider)
            {
                if (tabdeveloper)
                {
                    // RadialSlider lists range and orientation, then headed groups for track and
                    // fill colors and for the image.
                    items.Add(new DesignerActionPropertyItem("Minimum", "Minimum", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Maximum", "Maximum", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Value", "Value", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("SliderOrientation", "Orientation", "Behavior"));

                    items.Add(new DesignerActionHeaderItem("Colors"));
                    items.Add(new DesignerActionPropertyItem("TrackColor", "Track Color", "Colors"));
                    items.Add(new DesignerActionPropertyItem("FillColor", "Fill Color", "Colors"));

                    items.Add(new DesignerActionHeaderItem("Image"));
                    items.Add(new DesignerActionPropertyItem("Image", "Image", "Image"));
                }
            }
            else if (((ControlDesigner)designer).Control is RGBController)
            {
                if (tabdeveloper)
                {
                    // RGBController puts range, orientation and font in the Value category. The
                    // guide texts are in Behavior even though a Guide header is added just before
                    // them.
                    items.Add(new DesignerActionPropertyItem("Minimum", "Minimum", "Value"));
                    items.Add(new DesignerActionPropertyItem("Maximum", "Maximum", "Value"));
                    items.Add(new DesignerActionPropertyItem("Value", "Value", "Value"));
                    items.Add(new DesignerActionPropertyItem("Orientation", "Orientation", "Value"));
                    items.Add(new DesignerActionPropertyItem("Font", "Font", "Value"));

                    items.Add(new DesignerActionHeaderItem("Guide"));
                    items.Add(new DesignerActionPropertyItem("Guide1Text", "Guide #1", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Guide2Text", "Guide #2", "Behavior"));

                    items.Add(new DesignerActionHeaderItem("Colors"));
                    items.Add(new DesignerActionPropertyItem("ColorGuide", "Guide Color", "Colors"));
                    items.Add(new DesignerActionPropertyItem("InnerRadius", "Inner Radius", "Colors"));
                }
            }
            else if (((ControlDesigner)designer).Control is SensorBar)
            {
                if (tabdeveloper)
                {
                    // SensorBar lists range, step count, bar image and value. Its Font goes into a
                    // Value category, followed by headed Guide and Tracker groups, each with size
                    // and color.
                    items.Add(new DesignerActionPropertyItem("Minimum", "Minimum", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Maximum", "Maximum", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Steps", "Steps", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("ImageBar", "Bar Image", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Value", "Value", "Behavior"));

                    items.Add(new DesignerActionPropertyItem("Font", "Font", "Value"));

                    items.Add(new DesignerActionHeaderItem("Guide"));
                    items.Add(new DesignerActionPropertyItem("GuideSize", "Guide Size", "Guide"));
                    items.Add(new DesignerActionPropertyItem("GuideColor", "Guide Color", "Guide"));
                    items.Add(new DesignerActionHeaderItem("Tracker"));
                    items.Add(new DesignerActionPropertyItem("TrackerColor", "Tracker Color", "Tracker"));
                    items.Add(new DesignerActionPropertyItem("TrackerSize", "Tracker Size", "Tracker"));
                }
            }
            else if (((ControlDesigner)designer).Control is SensorBarEx)
            {
                if (tabdeveloper)
                {
                    // SensorBarEx has no Maximum entry, only Minimum, Steps and Value. It then has
                    // headed groups for its symbol and line color.
                    items.Add(new DesignerActionPropertyItem("Minimum", "Minimum", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Steps", "Steps", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Value", "Value", "Behavior"));

                    items.Add(new DesignerActionHeaderItem("ExButton"));
                    items.Add(new DesignerActionPropertyItem("Symbol", "Symbol", "ExButton"));
                    items.Add(new DesignerActionPropertyItem("SymbolColor", "Symbol Color", "ExButton"));

                    items.Add(new DesignerActionHeaderItem("Line"));
                    items.Add(new DesignerActionPropertyItem("LineColor", "Color", "Line"));
                }
            }
            else if (((ControlDesigner)designer).Control is Slider)
            {
                if (tabdeveloper)
                {
                    // Slider adds range and value, then three headed groups: image, tracker color
                    // and the button's image and text.
                    items.Add(new DesignerActionPropertyItem("Minimum", "Minimum", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Maximum", "Maximum", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Value", "Value", "Behavior"));

                    items.Add(new DesignerActionHeaderItem("Image"));
                    items.Add(new DesignerActionPropertyItem("Image", "Image", "Image"));

                    items.Add(new DesignerActionHeaderItem("Color"));
                    items.Add(new DesignerActionPropertyItem("TrackerColor", "Tracker Color", "Color"));

                    items.Add(new DesignerActionHeaderItem("Button"));
                    items.Add(new DesignerActionPropertyItem("ButtonImage", "Button Image", "Button"));
                    items.Add(new DesignerActionPropertyItem("ButtonText", "Button Text", "Button"));
                }
            }
            else if (((ControlDesigner)designer).Control is SliderEx)
            {
                if (tabdeveloper)
                {
                    // SliderEx puts orientation, symbol and font with the range under Behavior,
                    // then headed image and color groups.
                    items.Add(new DesignerActionPropertyItem("Minimum", "Minimum", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Maximum", "Maximum", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Value", "Value", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Orientation", "Orientation", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Symbol", "Symbol", "Behavior"));

                    items.Add(new DesignerActionPropertyItem("Font", "Font", "Behavior"));

                    items.Add(new DesignerActionHeaderItem("Image"));
                    items.Add(new DesignerActionPropertyItem("Image", "Image", "Image"));

                    items.Add(new DesignerActionHeaderItem("Color"));
                    items.Add(new DesignerActionPropertyItem("SymbolColor", "Symbol Color", "Color"));
                    items.Add(new DesignerActionPropertyItem("TrackerColor", "Tracker Color", "Color"));
                }
            }
            else if (((ControlDesigner)designer).Control is StateButton)
            {
                if (tabdeveloper)
                {
                    // StateButton separates position, general title settings, the high and low
                    // commands with mode under Type, and a headed group for its low and high
                    // images.
                    items.Add(new DesignerActionPropertyItem("TitlePosition", "Position", "Position"));
                    items.Add(new DesignerActionPropertyItem("Text", "Text", "General"));
                    items.Add(new DesignerActionPropertyItem("ColorTitle", "Color", "General"));

                    items.Add(new DesignerActionPropertyItem("CommandHigh", "High Command", "Type"));
                    items.Add(new DesignerActionPropertyItem("CommandLow", "Low Command", "Type"));
                    items.Add(new DesignerActionPropertyItem("Mode", "Mode", "Type"));

                    items.Add(new DesignerActionHeaderItem("Image"));
                    items.Add(new DesignerActionPropertyItem("ImageLow", "Low Image", "Image"));
                    items.Add(new DesignerActionPropertyItem("ImageHigh", "High Image", "Image"));
                }
            }
            else if (((ControlDesigner)designer).Control is TabControl)
            {
                if (tabdeveloper)
                {
                    // TabControl exposes Tiles and Fixed under Position.
                    items.Add(new DesignerActionPropertyItem("Tiles", "Tiles", "Position"));
                    items.Add(new DesignerActionPropertyItem("Fixed", "Fixed", "Position"));
                }
            }
            else if (((ControlDesigner)designer).Control is Temperature)
            {
                if (tabdeveloper)
                {
                    // Minimum, Maximum and Value each use a category named after themselves, so
                    // each forms its own one-entry group. The numeric image, symbol and color
                    // share Numeric.
                    items.Add(new DesignerActionPropertyItem("Minimum", "Minimum", "Minimum"));
                    items.Add(new DesignerActionPropertyItem("Maximum", "Maximum", "Maximum"));
                    items.Add(new DesignerActionPropertyItem("Value", "Value", "Value"));
                    items.Add(new DesignerActionPropertyItem("ImageBorder", "Numeric Image", "Numeric"));
                    items.Add(new DesignerActionPropertyItem("NumericSymbol", "Symbol", "Numeric"));
                    items.Add(new DesignerActionPropertyItem("NumericColor", "Color", "Numeric"));
                    items.Add(new DesignerActionPropertyItem("ValueColor", "Color", "Color"));
                    items.Add(new DesignerActionPropertyItem("ValueBackColor", "Background", "Color"));
                }
            }
            else if (((ControlDesigner)designer).Control is TemperatureEx)
            {
                if (tabdeveloper)
                {
                    // TemperatureEx keeps range, symbol, value and font in one Value category,
                    // then headed Numeric and Mercury groups.
                    items.Add(new DesignerActionPropertyItem("Minimum", "Minimum", "Value"));
                    items.Add(new DesignerActionPropertyItem("Maximum", "Maximum", "Value"));
                    items.Add(new DesignerActionPropertyItem("Symbol", "Symbol", "Value"));
                    items.Add(new DesignerActionPropertyItem("Value", "Value", "Value"));
                    items.Add(new DesignerActionPropertyItem("Font", "Font", "Value"));

                    items.Add(new DesignerActionHeaderItem("Numeric"));
                    items.Add(new DesignerActionPropertyItem("NumericFont", "Font", "Numeric"));
                    items.Add(new DesignerActionPropertyItem("NumericColor", "Color", "Numeric"));
                    items.Add(new DesignerActionPropertyItem("NumericSymbol", "Symbol", "Numeric"));

                    items.Add(new DesignerActionHeaderItem("Mercury"));
                    items.Add(new DesignerActionPropertyItem("Mercury", "Color", "Mercury"));
                    items.Add(new DesignerActionPropertyItem("MercuryBackground", "Background", "Mercury"));
                    items.Add(new DesignerActionPropertyItem("MercuryCover", "Cover", "Mercury"));
                }
            }
            else if (((ControlDesigner)designer).Control is VideoView)
            {
                if (tabdeveloper)
                {
                    // KeepAspectRatio is the only property entry. Start and Stop are method
                    // entries that call the members of those names on this action list, with a
                    // null description, and true also makes them designer verbs.
                    items.Add(new DesignerActionPropertyItem("KeepAspectRatio", "Keep Aspect Ratio", "Video"));
                    items.Add(new DesignerActionMethodItem(this, "Start", "Start Video", "Video", null, true));
                    items.Add(new DesignerActionMethodItem(this, "Stop", "Stop Video", "Video", null, true));
                }
            }
            else if (((ControlDesigner)designer).Control is Weather)
            {
                if (tabdeveloper)
                {
                    // Weather opens every group with a header: Behavior for APIKey and Location,
                    // then Temperature, Date and Condition, each with color and a Show switch, and
                    // finally Font.
                    items.Add(new DesignerActionHeaderItem("Behavior"));
                    items.Add(new DesignerActionPropertyItem("APIKey", "API Key", "Behavior"));
                    items.Add(new DesignerActionPropertyItem("Location", "Location", "Behavior"));

                    items.Add(new DesignerActionHeaderItem("Temperature"));
                    items.Add(new DesignerActionPropertyItem("TemperatureColor", "Color", "Temperature"));
                    items.Add(new DesignerActionPropertyItem("TemperatureSymbol", "Symbol", "Temperature"));
                    items.Add(new DesignerActionPropertyItem("TemperatureShow", "Show", "Temperature"));

                    items.Add(new DesignerActionHeaderItem("Date"));
                    items.Add(new DesignerActionPropertyItem("DateColor", "Color", "Date"));
                    items.Add(new DesignerActionPropertyItem("DateShow", "Show", "Date"));

                    items.Add(new DesignerActionHeaderItem("Condition"));
                    items.Add(new DesignerActionPropertyItem("ConditionColor", "Color", "Condition"));
                    items.Add(new DesignerActionPropertyItem("ConditionShow", "Show", "Condition"));

                    items.Add(new DesignerActionHeaderItem("Font"));
                    items.Add(new DesignerActionPropertyItem("ValueFont", "Font", "Font"));
                    items.Add(new DesignerActionPropertyItem("ValueColor", "Color", "Font"));
                    items.Add(new DesignerActionPropertyItem("ValueBackColor", "Background", "Font"));
                }
            }
            else if (((ControlDesigner)designer).Control is WebBrowser)
            {
                if (tabdeveloper)
                {
                    // WebBrowser exposes only its URL property.
                    items.Add(new DesignerActionPropertyItem("URL", "URL", "Behavior"));
                }
            }

            // This block runs for any control, matched above or not, when the expert or developer
            // tab is active or no tab strip exists. The intermediate tab alone never reaches it.
            // It adds 15 entries: 12 properties and 3 headers.
            if (tabexpert || tabdeveloper)
            {
                // ImageBackground has no header of its own. It uses the Position & Size category
                // string that the ActionButton developer block and the OnOff block also use.
                items.Add(new DesignerActionPropertyItem("ImageBackground", "Image (Background)", "Position & Size"));
                items.Add(new DesignerActionHeaderItem("Header"));
                // The Header group covers the title: its position, text, font and color.
                items.Add(new DesignerActionPropertyItem("TitlePosition", "Position", "Header"));
                items.Add(new DesignerActionPropertyItem("Text", "Text", "Header"));
                items.Add(new DesignerActionPropertyItem("Font", "Font", "Header"));
                items.Add(new DesignerActionPropertyItem("ColorTitle", "Color", "Header"));

                items.Add(new DesignerActionHeaderItem("Debug"));
                items.Add(new DesignerActionPropertyItem("ShowHeader", "Show Header", "Debug"));
                items.Add(new DesignerActionPropertyItem("ShowRegion", "Show Region", "Debug"));
                items.Add(new DesignerActionPropertyItem("ShowTitle", "Show Title", "Debug"));
                // ForeColor is presented as General Color inside the Debug group, next to
                // RegionColor.
                items.Add(new DesignerActionPropertyItem("ForeColor", "General Color", "Debug"));
                items.Add(new DesignerActionPropertyItem("RegionColor", "Region Color", "Debug"));

                items.Add(new DesignerActionHeaderItem("Common"));
                // Enabled and Visible are offered for every control that reaches this block.
                items.Add(new DesignerActionPropertyItem("Enabled", "Enabled", "Common"));
                items.Add(new DesignerActionPropertyItem("Visible", "Visible", "Common"));
            }

            // This test does not depend on the tab, so even the intermediate tab on a control with
            // no other entries can show this one item. The null test on Control guards the
            // BackgroundImage read, which would otherwise throw for a null Control.
            if (((ControlDesigner)designer).Control != null && ((ControlDesigner)designer).Control.BackgroundImage != null)
            {
                // This overload takes no description. The true flag again also registers the entry
                // as a designer verb, and the entry exists only while the control has a
                // BackgroundImage.
                items.Add(new DesignerActionMethodItem(this, "RefreshProperty", "Refresh Property", "Common", true));
            }

            // Returns the same field instance that was cleared at the start, so the next call
            // clears and refills the collection already handed out.
            return items;
        }
    }
}
