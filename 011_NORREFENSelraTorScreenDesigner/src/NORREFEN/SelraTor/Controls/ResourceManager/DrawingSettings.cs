/*
 * Holds the drawing values that the controls read for the active skin, as one object per control
 * group behind a static property, each object built once with fixed defaults. Callers read a group
 * directly, as DrawingSettings.ScrollBar.ThumbBackColor, or through GetValue with a two-part text
 * path, which walks the same properties by reflection. ApplyActiveColor also walks them by
 * reflection and writes one colour into the members named Active, Active1 and ForeColorActive of
 * each group that has them. Images are not stored: the image group looks each one up in the
 * library's resources on every read. The groups are shared static state, so a value changed by one
 * caller is seen by all.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;

namespace NORREFEN.SelraTor.Controls.ResourceManager
{
    /// <summary>
    /// The drawing settings of the active skin, in groups (one static property per group). The values
    /// are the plainest working ones: white text with a black outline on dark grey surfaces, grey lines
    /// and the skin's active colour for everything active. A skin change sets the active colour
    /// (<see cref="ApplyActiveColor"/>).
    /// </summary>
    public static class DrawingSettings
    {
        /// <summary>
        /// The default active colour, read only by the initializers below. Static initializers run
        /// in the order they appear, so this field must stay above the group properties: placed
        /// below them, the groups would be built while it still holds Color.Empty. ApplyActiveColor
        /// does not change it, so members that copied it and are not named Active, Active1 or
        /// ForeColorActive (for example MenuList.FillColorSelected1 or TabControl.FrameSelected)
        /// keep this colour after a skin change.
        /// </summary>
        private static readonly Color ActiveColor = Color.DodgerBlue;
        /// <summary>
        /// Each group is created once, when the class is first used, and the property has no
        /// setter, so the instance is never swapped; callers change values by setting members of
        /// the group. GetValue and ApplyActiveColor find these properties by name, so renaming one
        /// also changes the text path that reaches it.
        /// </summary>
        public static ActionButtonSettings ActionButton { get; } = new ActionButtonSettings();
        public static BracketSettings Bracket { get; } = new BracketSettings();
        public static ComboBoxSettings ComboBox { get; } = new ComboBoxSettings();
        public static DateTimeViewSettings DateTimeView { get; } = new DateTimeViewSettings();
        public static GeneralSettings General { get; } = new GeneralSettings();
        public static GeneralImagesSettings GeneralImages { get; } = new GeneralImagesSettings();
        public static HeadlineSettings Headline { get; } = new HeadlineSettings();
        public static MenuListSettings MenuList { get; } = new MenuListSettings();
        public static MenuTileSettings MenuTile { get; } = new MenuTileSettings();
        public static MiscellaneousSettings Miscellaneous { get; } = new MiscellaneousSettings();
        public static MultiViewSettings MultiView { get; } = new MultiViewSettings();
        public static NotificationBarSettings NotificationBar { get; } = new NotificationBarSettings();
        public static NumericUpDownSettings NumericUpDown { get; } = new NumericUpDownSettings();
        public static OnOffSettings OnOff { get; } = new OnOffSettings();
        public static OverviewChartSettings OverviewChart { get; } = new OverviewChartSettings();
        public static PopupSettings Popup { get; } = new PopupSettings();
        public static RGBControllerSettings RGBController { get; } = new RGBControllerSettings();
        public static RaffstoreExSettings RaffstoreEx { get; } = new RaffstoreExSettings();
        public static ScrollBarSettings ScrollBar { get; } = new ScrollBarSettings();
        public static SensorBarSettings SensorBar { get; } = new SensorBarSettings();
        public static SensorBarExSettings SensorBarEx { get; } = new SensorBarExSettings();
        public static StandbyInformationSettings StandbyInformation { get; } = new StandbyInformationSettings();
        public static StateButtonSettings StateButton { get; } = new StateButtonSettings();
        public static StateElementSettings StateElement { get; } = new StateElementSettings();
        public static TabControlSettings TabControl { get; } = new TabControlSettings();
        public static TemperatureSettings Temperature { get; } = new TemperatureSettings();
        public static TemperatureExSettings TemperatureEx { get; } = new TemperatureExSettings();
        public static VideoViewSettings VideoView { get; } = new VideoViewSettings();
        public static WeatherSettings Weather { get; } = new WeatherSettings();

        /// <summary>The value at "Group.Member", for example "ScrollBar.ThumbBackColor"; null when unknown.</summary>
        public static object GetValue(string path)
        {
            // Null, empty and blank paths return null before Split is reached.
            if (string.IsNullOrWhiteSpace(path))
                return null;
            var parts = path.Split('.');
            // Exactly two parts are needed: "ScrollBar.ThumbBackColor" gives "ScrollBar" and
            // "ThumbBackColor", while "ScrollBar" alone or "A.B.C" gives one or three parts and
            // returns null. "ScrollBar." gives two parts with an empty second one, which matches
            // no property and ends as null below.
            if (parts.Length != 2)
                return null;
            // The first part must name a public static property of this class; the lookup is
            // case-sensitive, so "scrollbar" finds nothing, and the null-conditional turns that
            // into a null result.
            var group = typeof(DrawingSettings).GetProperty(parts[0], BindingFlags.Public | BindingFlags.Static)?.GetValue(null);
            // The member is looked up on the group's runtime type, which includes members
            // inherited from TextColorSettings, so "ActionButton.ForeColor" works; a value type
            // such as Color comes back boxed.
            return group?.GetType().GetProperty(parts[1])?.GetValue(group);
        }

        /// <summary>Gives every active colour of every group (Active, Active1, ForeColorActive) the skin's colour.</summary>
        public static void ApplyActiveColor(Color color)
        {
            // Walks all public static properties of this class, which are the 29 group properties.
            // Any public static property added later is walked too, and its value must not be
            // null, because GetType is called on it without a check.
            foreach (var groupProperty in typeof(DrawingSettings).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                var group = groupProperty.GetValue(null);
                // Only these three exact names are written; look-alikes such as
                // ForeColorOutlineActive, IconColorActive or FillColorSelected1 are left as they
                // are.
                foreach (var name in new[] { "Active", "Active1", "ForeColorActive" })
                {
                    // The lookup includes inherited members, so groups derived from
                    // TextColorSettings get ForeColorActive from the base class. Groups with none
                    // of the names, such as Bracket, Headline, ScrollBar or GeneralImages, are not
                    // changed; Weather gets only Active, General gets Active1 and ForeColorActive,
                    // and MenuTile gets Active and ForeColorActive.
                    var property = group.GetType().GetProperty(name);
                    // The type check keeps a member of the same name but another type from
                    // receiving a Color, which SetValue would reject with an exception; the
                    // CanWrite check skips members without a setter.
                    if (property != null && property.PropertyType == typeof(Color) && property.CanWrite)
                        property.SetValue(group, color);
                }
            }
        }

        /// <summary>
        /// Looks the name up in the library's resource manager. When no resource has that name, or
        /// it is not an Image, a new blank 16 by 16 bitmap is returned instead of null, so drawing
        /// code gets an image either way.
        /// </summary>
        private static Image GeneralImage(string name)
        {
            return NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.ResourceManager.GetObject(name) as Image
                   ?? new Bitmap(16, 16);
        }

        /// <summary>The text colours that most groups share: white text with a black outline, the active colour when active.</summary>
        public abstract class TextColorSettings
        {
            /// <summary>
            /// The base of the groups that draw outlined text. A derived group inherits these four
            /// members, so ApplyActiveColor and GetValue reach ForeColorActive through the derived
            /// type. ForeColorOutlineActive stays black on a skin change because ApplyActiveColor
            /// does not write it.
            /// </summary>
            public Color ForeColor { get; set; } = Color.White;
            public Color ForeColorActive { get; set; } = ActiveColor;
            public Color ForeColorOutline { get; set; } = Color.Black;
            public Color ForeColorOutlineActive { get; set; } = Color.Black;
        }

        /// <summary>
        /// Font sizes here and below use the Font(string, float) constructor, so they are in
        /// points. Each group builds its own Font instances, so setting one group's font leaves the
        /// other groups unchanged.
        /// </summary>
        public sealed class ActionButtonSettings : TextColorSettings
        {
            public Font Font { get; set; } = new Font("Arial", 10f);
            public Color Frame { get; set; } = Color.Gray;
            public Color FramePressed { get; set; } = Color.Gray;
            public Color Surface { get; set; } = Color.FromArgb(64, 64, 64);
            public Color SurfacePressed { get; set; } = Color.FromArgb(64, 64, 64);
        }

        public sealed class BracketSettings
        {
            public Color Line { get; set; } = Color.Gray;
        }

        public sealed class ComboBoxSettings : TextColorSettings
        {
            public Font Font { get; set; } = new Font("Arial", 10f);
            public Font FontItem { get; set; } = new Font("Arial", 10f);
            public Color Line { get; set; } = Color.Gray;
        }

        public sealed class DateTimeViewSettings : TextColorSettings
        {
            public Font FontDayOfMonth { get; set; } = new Font("Arial", 36f);
            public Font FontTime { get; set; } = new Font("Arial", 24f);
            public Font FontWeekday { get; set; } = new Font("Arial", 16f);
            public Color Line { get; set; } = Color.Gray;
        }

        /// <summary>
        /// General has Active1 rather than Active, and ApplyActiveColor names Active1 explicitly;
        /// Inactive, BackColor and Replace keep their values on a skin change.
        /// </summary>
        public sealed class GeneralSettings : TextColorSettings
        {
            public Color Active1 { get; set; } = ActiveColor;
            public Color BackColor { get; set; } = Color.FromArgb(64, 64, 64);
            public ImageLayout BackgroundImageLayout { get; set; } = ImageLayout.None;
            public SmoothingMode DrawingMode { get; set; } = SmoothingMode.AntiAlias;
            public Font FontRegular { get; set; } = new Font("Arial", 10f);
            public Color Inactive { get; set; } = Color.Gray;
            public Color Replace { get; set; } = Color.White;
        }

        /// <summary>
        /// Each property calls GeneralImage again on every read and nothing is cached here; a
        /// missing resource yields a new blank bitmap on each read. These members have no setters,
        /// so ApplyActiveColor never touches them.
        /// </summary>
        public sealed class GeneralImagesSettings
        {
            public Image ArrowDown => GeneralImage("ArrowDown");
            public Image ArrowUp => GeneralImage("ArrowUp");
            public Image RGBControllerBrightness => GeneralImage("RGBControllerBrightness");
            public Image RGBControllerOn => GeneralImage("RGBControllerOn");
            public Image RGBControllerOnActive => GeneralImage("RGBControllerOnActive");
            public Image RGBControllerRGBW => GeneralImage("RGBControllerRGBW");
            public Image RGBControllerRandom => GeneralImage("RGBControllerRandom");
            public Image RGBControllerRandomActive => GeneralImage("RGBControllerRandomActive");
            public Image Ranking => GeneralImage("Ranking");
            public Image SensorAirQuality => GeneralImage("SensorAirQuality");
            public Image SensorBrightness => GeneralImage("SensorBrightness");
            public Image SensorDewPoint => GeneralImage("SensorDewPoint");
            public Image SensorHumidity => GeneralImage("SensorHumidity");
            public Image SensorMovement => GeneralImage("SensorMovement");
            public Image ThermometerFrame => GeneralImage("ThermometerFrame");
            public Image TimeSwitch_64x64 => GeneralImage("TimeSwitch_64x64");
        }

        /// <summary>
        /// Not derived from TextColorSettings, so it has no ForeColorActive and ApplyActiveColor
        /// leaves this group unchanged.
        /// </summary>
        public sealed class HeadlineSettings
        {
            public Font Font { get; set; } = new Font("Arial", 14f);
            public Color ForeColor { get; set; } = Color.White;
            public Color ForeColorOutline { get; set; } = Color.Black;
            public Color Line { get; set; } = Color.Gray;
            public LineStyle LineStyle { get; set; } = LineStyle.Solid;
        }

        public sealed class MenuListSettings : TextColorSettings
        {
            public Point ActiveIconOffset { get; set; } = Point.Empty;
            public Color BackColor { get; set; } = Color.FromArgb(64, 64, 64);
            public Color FillColorIndirect { get; set; } = Color.FromArgb(64, 64, 64);
            /// <summary>
            /// Starts as the default active colour, but this name is not one that ApplyActiveColor
            /// writes, so it keeps that colour after a skin change unless set directly;
            /// FillColorSelected2 behaves the same.
            /// </summary>
            public Color FillColorSelected1 { get; set; } = ActiveColor;
            public Color FillColorSelected2 { get; set; } = ActiveColor;
            public Color FillColorShadow1 { get; set; } = Color.FromArgb(64, 64, 64);
            public Color FillColorShadow2 { get; set; } = Color.FromArgb(64, 64, 64);
            public Font Font { get; set; } = new Font("Arial", 10f);
            public Color ForeColorIndirect { get; set; } = Color.White;
            public Color ForeColorOutlineIndirect { get; set; } = Color.Black;
            public Color LineInner { get; set; } = Color.Gray;
            public Color LineOuter { get; set; } = Color.Gray;
            public bool ShowShadow { get; set; } = true;
            public int TextImageOffset { get; set; } = 50;
            public int TextOffset { get; set; } = 10;
        }

        public sealed class MenuTileSettings : TextColorSettings
        {
            public Color Active { get; set; } = ActiveColor;
            public Font Font { get; set; } = new Font("Arial", 10f);
            public Color Inactive { get; set; } = Color.Gray;
            public float InactiveOpacity { get; set; } = 0.5f;
        }

        /// <summary>
        /// Heating starts as the active colour but keeps it on a skin change, since
        /// ApplyActiveColor writes no member named Heating. Cooling is a separate fixed colour.
        /// </summary>
        public sealed class MiscellaneousSettings
        {
            public Color Cooling { get; set; } = Color.DeepSkyBlue;
            public float DisabledOpacity { get; set; } = 0.5f;
            public Color Heating { get; set; } = ActiveColor;
        }

        public sealed class MultiViewSettings
        {
            public Color Active { get; set; } = ActiveColor;
            public Font FontNumber { get; set; } = new Font("Arial", 16f);
            public Color ForeColor { get; set; } = Color.White;
            public Color ForeColorOutline { get; set; } = Color.Black;
            public Color Inactive { get; set; } = Color.Gray;
            public Color InactiveBackground { get; set; } = Color.Gray;
        }

        /// <summary>
        /// On a skin change only Active follows the new colour; FillColorSelected1 and
        /// FillColorSelected2 keep their defaults.
        /// </summary>
        public sealed class NotificationBarSettings
        {
            public Color Active { get; set; } = ActiveColor;
            public Color FillColorCounter1 { get; set; } = Color.FromArgb(64, 64, 64);
            public Color FillColorCounter2 { get; set; } = Color.FromArgb(64, 64, 64);
            public int FillColorGradientAngleCounter { get; set; } = 90;
            public int FillColorGradientAngleSelection { get; set; } = 90;
            public Color FillColorSelected1 { get; set; } = ActiveColor;
            public Color FillColorSelected2 { get; set; } = ActiveColor;
            public Font Font { get; set; } = new Font("Arial", 10f);
            public Font FontNumber { get; set; } = new Font("Arial", 16f);
            public Color ForeColor { get; set; } = Color.White;
            public Color ForeColorOutline { get; set; } = Color.Black;
            public Color Inactive { get; set; } = Color.Gray;
        }

        public sealed class NumericUpDownSettings : TextColorSettings
        {
            public Font Font { get; set; } = new Font("Arial", 10f);
            public Font FontNumber { get; set; } = new Font("Arial", 16f);
            public Color Line { get; set; } = Color.Gray;
        }

        /// <summary>
        /// Both Active and the inherited ForeColorActive are written by ApplyActiveColor, so both
        /// follow the skin.
        /// </summary>
        public sealed class OnOffSettings : TextColorSettings
        {
            public Color Active { get; set; } = ActiveColor;
            public Color ActiveBackground { get; set; } = Color.FromArgb(64, 64, 64);
            public Font Font { get; set; } = new Font("Arial", 10f);
            public Color Inactive { get; set; } = Color.Gray;
            public Color InactiveBackground { get; set; } = Color.Gray;
        }

        /// <summary>
        /// No member here matches the names that ApplyActiveColor writes, so this group keeps its
        /// colours on a skin change. ShowGrid and ShowLegend default to true.
        /// </summary>
        public sealed class OverviewChartSettings
        {
            public StringAlignment BarGraphValueAlignment { get; set; } = StringAlignment.Center;
            public Color ChartMarkerBorder { get; set; } = Color.Gray;
            public Font Font { get; set; } = new Font("Arial", 10f);
            public Font FontBarGraphValue { get; set; } = new Font("Arial", 10f);
            public Font FontLegend { get; set; } = new Font("Arial", 10f);
            public Color ForeColor { get; set; } = Color.White;
            public Color ForeColorOutline { get; set; } = Color.Black;
            public Color GridColor { get; set; } = Color.Gray;
            public Color LegendEllipseBorder { get; set; } = Color.Gray;
            public bool ShowGrid { get; set; } = true;
            public bool ShowLegend { get; set; } = true;
        }

        public sealed class PopupSettings : TextColorSettings
        {
            public Color BackColor { get; set; } = Color.FromArgb(48, 48, 48);
            /// <summary>
            /// Alpha 128 of 255 over black, so the overlay is about half transparent.
            /// </summary>
            public Color BackColorOverlay { get; set; } = Color.FromArgb(128, Color.Black);
            public Color QuestionIconColor { get; set; } = Color.Gray;
            public Font FontHeadline1 { get; set; } = new Font("Arial", 18f);
            public Font FontHeadline2 { get; set; } = new Font("Arial", 12f);
            public Color Active { get; set; } = ActiveColor;
            public int BorderWidth { get; set; } = 2;
            public Color ErrorIconColor { get; set; } = Color.Gray;
            public Font Font { get; set; } = new Font("Arial", 10f);
            /// <summary>
            /// Not one of the written names, so it keeps the default active colour when the skin
            /// changes, while Active and the inherited ForeColorActive follow the skin.
            /// </summary>
            public Color ForeColorActiveTabControl { get; set; } = ActiveColor;
            public Color ForeColorOutlineActiveTabControl { get; set; } = Color.Black;
            public Color ForeColorOutlineTabControl { get; set; } = Color.Black;
            public Color ForeColorTabControl { get; set; } = Color.White;
            public Color Inactive { get; set; } = Color.Gray;
            public Color InactiveIcon { get; set; } = Color.Gray;
            public Color InformationIconColor { get; set; } = Color.Gray;
            public Color Line { get; set; } = Color.Gray;
            public Color WarningIconColor { get; set; } = Color.Gray;
        }

        public sealed class RGBControllerSettings
        {
            public Color Active { get; set; } = ActiveColor;
            public Color BorderColor { get; set; } = Color.Gray;
            public Font Font { get; set; } = new Font("Arial", 10f);
            public Color ForeColor { get; set; } = Color.White;
            public Color ForeColorOutline { get; set; } = Color.Black;
            public Color Line { get; set; } = Color.Gray;
            public Color PresetEmpty { get; set; } = Color.Gray;
        }

        public sealed class RaffstoreExSettings
        {
            public Color FillColor1 { get; set; } = Color.FromArgb(64, 64, 64);
            public Color FillColor2 { get; set; } = Color.FromArgb(64, 64, 64);
            public int FillColorGradientAngle { get; set; } = 90;
            public Font FontNumber { get; set; } = new Font("Arial", 16f);
            public Color ForeColor { get; set; } = Color.White;
            public Color ForeColorOutline { get; set; } = Color.Black;
            public Color InactiveBackground { get; set; } = Color.Gray;
        }

        /// <summary>
        /// GetValue("ScrollBar.ThumbBackColor") returns the boxed ThumbBackColor of this group,
        /// which is Color.FromArgb(64, 64, 64) until it is set.
        /// </summary>
        public sealed class ScrollBarSettings
        {
            public Color ThumbBackColor { get; set; } = Color.FromArgb(64, 64, 64);
            public Color ThumbBorderColor { get; set; } = Color.Gray;
            public Color TrackBackColor { get; set; } = Color.FromArgb(64, 64, 64);
        }

        public sealed class SensorBarSettings
        {
            public Font Font { get; set; } = new Font("Arial", 10f);
            public Font FontNumber { get; set; } = new Font("Arial", 16f);
            public Color ForeColor { get; set; } = Color.White;
            public Color ForeColorOutline { get; set; } = Color.Black;
            public Color IconColor { get; set; } = Color.Gray;
            public Color Line { get; set; } = Color.Gray;
        }

        /// <summary>
        /// ChartLine, ChartMarker, IconColorActive and RankingColorActive start as the active
        /// colour, but ApplyActiveColor writes none of them, so this group does not follow a skin
        /// change.
        /// </summary>
        public sealed class SensorBarExSettings
        {
            public Color ChartArea1 { get; set; } = Color.FromArgb(64, 64, 64);
            public Color ChartArea2 { get; set; } = Color.FromArgb(64, 64, 64);
            public Color ChartLine { get; set; } = ActiveColor;
            public Color ChartMarker { get; set; } = ActiveColor;
            public Color ChartMarkerBorder { get; set; } = Color.Gray;
            public Font Font { get; set; } = new Font("Arial", 10f);
            public Font FontNumber { get; set; } = new Font("Arial", 16f);
            public Color ForeColor { get; set; } = Color.White;
            public Color ForeColorOutline { get; set; } = Color.Black;
            public Color GridColor { get; set; } = Color.Gray;
            public Color IconColorActive { get; set; } = ActiveColor;
            public Color IconColorInactive { get; set; } = Color.Gray;
            public Color Line { get; set; } = Color.Gray;
            public Point LocationImage { get; set; } = Point.Empty;
            public Point LocationThermometer { get; set; } = Point.Empty;
            public Color RankingColorActive { get; set; } = ActiveColor;
            public Color RankingColorInactive { get; set; } = Color.Gray;
        }

        public sealed class StandbyInformationSettings
        {
            public Color Active { get; set; } = ActiveColor;
            public Color ForeColor { get; set; } = Color.White;
            public Color ForeColorOutline { get; set; } = Color.Black;
        }

        public sealed class StateButtonSettings
        {
            public Color Active { get; set; } = ActiveColor;
            public Font Font { get; set; } = new Font("Arial", 10f);
            public Color ForeColor { get; set; } = Color.White;
            public Color ForeColorOutline { get; set; } = Color.Black;
            public Color Inactive { get; set; } = Color.Gray;
            public Color Line { get; set; } = Color.Gray;
        }

        public sealed class StateElementSettings
        {
            public Color Active { get; set; } = ActiveColor;
            public Color BorderColor { get; set; } = Color.Gray;
            public Color Inactive { get; set; } = Color.Gray;
        }

        /// <summary>
        /// On a skin change only the inherited ForeColorActive follows the new colour;
        /// FrameSelected and SurfaceSelected keep the default active colour.
        /// </summary>
        public sealed class TabControlSettings : TextColorSettings
        {
            public Font Font { get; set; } = new Font("Arial", 10f);
            public Color Frame { get; set; } = Color.Gray;
            public Color FrameSelected { get; set; } = ActiveColor;
            public Color Surface { get; set; } = Color.FromArgb(64, 64, 64);
            public Color SurfaceSelected { get; set; } = ActiveColor;
            public Color TaskBarColor1 { get; set; } = Color.FromArgb(64, 64, 64);
            public Color TaskBarColor2 { get; set; } = Color.FromArgb(64, 64, 64);
            public Color TaskBarLine { get; set; } = Color.Gray;
        }

        /// <summary>
        /// Has no Active member, so only the inherited ForeColorActive follows a skin change;
        /// Heating keeps its default.
        /// </summary>
        public sealed class TemperatureSettings : TextColorSettings
        {
            public Font Font { get; set; } = new Font("Arial", 10f);
            public Font FontNumber { get; set; } = new Font("Arial", 16f);
            public Color Heating { get; set; } = ActiveColor;
            public Color Inactive { get; set; } = Color.Gray;
            public Color Line { get; set; } = Color.Gray;
            public Point LocationThermometer { get; set; } = Point.Empty;
        }

        /// <summary>
        /// ForeColorValue and ForeColorOutlineValue sit beside the inherited ForeColor members;
        /// only Active and ForeColorActive are written on a skin change.
        /// </summary>
        public sealed class TemperatureExSettings : TextColorSettings
        {
            public Color Active { get; set; } = ActiveColor;
            public Font Font { get; set; } = new Font("Arial", 10f);
            public Font FontNumber { get; set; } = new Font("Arial", 16f);
            public Color ForeColorOutlineValue { get; set; } = Color.Black;
            public Color ForeColorValue { get; set; } = Color.White;
            public Color Inactive { get; set; } = Color.Gray;
            public Color Line { get; set; } = Color.Gray;
            public Point LocationThermometer { get; set; } = Point.Empty;
        }

        /// <summary>
        /// MotionAlertColor starts as the active colour but keeps it on a skin change, since no
        /// member here has a name that ApplyActiveColor writes.
        /// </summary>
        public sealed class VideoViewSettings
        {
            public Font Font { get; set; } = new Font("Arial", 10f);
            public Color ForeColor { get; set; } = Color.White;
            public Color ForeColorOutline { get; set; } = Color.Black;
            public Color Header { get; set; } = Color.Gray;
            public Color MotionAlertColor { get; set; } = ActiveColor;
            public Color MotionDetectionFillColor { get; set; } = Color.FromArgb(64, 64, 64);
        }

        /// <summary>
        /// Not derived from TextColorSettings; it declares ForeColorOutlineActive itself but has no
        /// ForeColorActive, so ApplyActiveColor writes only Active here.
        /// </summary>
        public sealed class WeatherSettings
        {
            public Color Active { get; set; } = ActiveColor;
            public Font FontBeaufort { get; set; } = new Font("Arial", 10f);
            public Font FontTemperatureActual { get; set; } = new Font("Arial", 10f);
            public Font FontTemperatureActualUnit { get; set; } = new Font("Arial", 10f);
            public Font FontTemperatureForecast { get; set; } = new Font("Arial", 10f);
            public Font FontWeekDayFull { get; set; } = new Font("Arial", 10f);
            public Font FontWeekDayShort { get; set; } = new Font("Arial", 10f);
            public Color ForeColor { get; set; } = Color.White;
            public Color ForeColorOutline { get; set; } = Color.Black;
            public Color ForeColorOutlineActive { get; set; } = Color.Black;
            public Color Line { get; set; } = Color.Gray;
        }
    }
}
