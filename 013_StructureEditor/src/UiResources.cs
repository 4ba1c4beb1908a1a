/// <summary>
/// Serves the assembly's embedded images and localized strings through typed static properties, one
/// property for each entry exposed. A single ResourceManager, created on first use from this
/// class's assembly and a base name returned by Module.br, answers every lookup, and each resource
/// property passes it the culture held in Culture. Bitmap getters call GetObject and cast the
/// result, while string getters return GetString's result directly. No property keeps what it read,
/// so every read asks the manager again. Keys for most entries come from calls to Module.bp, bq,
/// br, bs or bt with a numeric argument, while the last group passes literal key names. Culture
/// must be set before the reads that should use it, because values already handed out are not
/// refreshed.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal class UiResources {
    /// <summary>
    /// Holds the one manager shared by every resource property. It stays null until ResourceManager
    /// is first read, and from then on every getter goes through the instance stored here, so the
    /// resource sets it loads and caches are reused across all properties instead of being reloaded
    /// per entry.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceMan;
    /// <summary>
    /// Culture handed to each GetObject and GetString call. It starts as null, which
    /// ResourceManager treats as the calling thread's current UI culture at the moment of the
    /// lookup. While it stays unset, the language of the returned text and images follows whichever
    /// thread reads the property, not a value fixed for the whole class.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;
    /// <summary>
    /// The internal constructor lets code create instances, but every member is static, so an
    /// instance gives no access to anything the static properties don't already provide and holds
    /// no state of its own.
    /// </summary>
    internal UiResources() {
    }
    /// <summary>
    /// Lazily builds and returns the manager behind every resource property. The first read creates
    /// it and stores it in resourceMan; each later read returns that same instance. A maintainer
    /// who needs a different base name or assembly changes it in this one place, and every getter
    /// follows.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager {
        get {
            // ReferenceEquals tests the field against null without calling any overloaded equality
            // operator, so the check only asks whether a manager was ever stored.
            if (object.ReferenceEquals(resourceMan, null)) {
                // The manager is tied to the assembly that defines UiResources and to the base
                // name returned by Module.br for this argument. Lookups then read the resource set
                // embedded under that name, plus satellite assemblies for other cultures when they
                // can be found. Creating the manager does not check that such a set exists; if
                // none matches, the error appears later, as a MissingManifestResourceException
                // from the first GetObject or GetString call.
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(Module.br<string>(3779321030u), typeof(UiResources).Assembly);
                // Building into a local and assigning afterwards means the shared field only ever
                // receives a manager whose constructor has already finished.
                resourceMan = temp;
            }
            // After the first call this is the only statement that does work, so later reads of
            // any resource property cost one field read before the lookup itself.
            return resourceMan;
        }
    }
    /// <summary>
    /// Overrides the culture for every later lookup in this class. Assigning a CultureInfo, for
    /// example one for French, makes each getter look for that culture's entry first and then fall
    /// back through its parent cultures to the neutral resources. Assigning null goes back to using
    /// the thread's current UI culture. The value is static, so one assignment affects all callers
    /// in the process.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture {
        get {
            return resourceCulture;
        }
        set {
            // The setter accepts any value unchecked, including null or a culture that has no
            // satellite resources; in the latter case lookups simply fall back to the neutral
            // entries rather than failing.
            resourceCulture = value;
        }
    }
    /// <summary>
    /// Shows the pattern shared by every bitmap getter that follows: the key is obtained by a call
    /// on Module, looked up for the current Culture, and the result is cast to Bitmap. Nothing is
    /// stored between reads, so two reads of this property each make their own GetObject call.
    /// </summary>
    internal static System.Drawing.Bitmap Add_16x16 {
        get {
            // GetObject returns null when neither the requested culture nor any culture it falls
            // back to holds an entry under this key, so a missing image reaches the caller as null
            // instead of an exception.
            object e = ResourceManager.GetObject(Module.bs<string>(2071339130u), resourceCulture);
            // A cast of null yields null, but an entry of any other type stored under this key,
            // such as a string, makes this cast throw InvalidCastException at the moment the
            // property is read.
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap AlignHorizontalBottom2_16x16 {
        get {
            // This getter obtains its key from Module.bt while its neighbours use br, bs, bq or
            // bp. Each getter calls only the one member shown, with its own numeric argument, so
            // editing the argument or the member changes which entry this property returns while
            // leaving all other properties untouched.
            object e = ResourceManager.GetObject(Module.bt<string>(3666711341u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap AlignHorizontalTop2_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(992189658u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap AlignVerticalLeft2_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bs<string>(1632109270u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap AlignVerticalRight2_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(615931169u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap AllPredecessors_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(2981257785u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap AllSuccessors_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bs<string>(2284001824u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// Apply_16x16 and Apply_32x32 are two separate entries with separate keys. The size is part of
    /// the entry rather than a parameter, and no getter scales an image, so a caller that needs the
    /// larger picture must read the 32x32 property.
    /// </summary>
    internal static System.Drawing.Bitmap Apply_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(382462592u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Apply_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(1229659266u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap CalculateRoute_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bs<string>(1192879410u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// The Catalogue_ getters come in 16x16 and 32x32 pairs for Delete, Import, Refresh, Select,
    /// Show and Wizard, twelve getters in all. Each has its own key, so replacing one image in the
    /// resources leaves the other size of the same action unchanged.
    /// </summary>
    internal static System.Drawing.Bitmap Catalogue_Delete_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(1226422647u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Catalogue_Delete_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(2360536209u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Catalogue_Import_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(3276304613u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Catalogue_Import_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(802828105u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Catalogue_Refresh_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bs<string>(2256192880u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Catalogue_Refresh_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bs<string>(2575186921u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Catalogue_Select_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(1482918894u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Catalogue_Select_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(3841088146u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Catalogue_Show_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(1407761472u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Catalogue_Show_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(1378228964u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Catalogue_Wizard_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(1750073880u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Catalogue_Wizard_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(3306694799u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// The name carries no size suffix, so nothing in this code fixes the dimensions of the image;
    /// callers receive whatever bitmap the resource entry holds and must size their layout to it.
    /// </summary>
    internal static System.Drawing.Bitmap CatalogueEmpty {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(347760865u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap CheckAll_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(3332045499u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap CheckNone_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(475605874u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap ClearFilter_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bs<string>(619509259u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// The Client_ getters repeat the paired layout for Delete, Edit, FB_Select, New, Refresh and
    /// Show, twelve getters with twelve distinct keys, each resolved against the same shared
    /// Culture.
    /// </summary>
    internal static System.Drawing.Bitmap Client_Delete_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bs<string>(1271401813u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Client_Delete_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(2419903611u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Client_Edit_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(852700285u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Client_Edit_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(717341034u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Client_FB_Select_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(3492334536u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Client_FB_Select_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(2169333066u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Client_New_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(1922988977u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Client_New_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(1742282017u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Client_Refresh_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(3696983939u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Client_Refresh_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(2358674913u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Client_Show_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(2950006567u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Client_Show_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(2836973722u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Collapse_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(2598005817u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// The Connector getters from here through Connetor_Reset_16x16 exist only in the 16x16 size;
    /// no 32x32 counterpart is declared for any of these seven entries.
    /// </summary>
    internal static System.Drawing.Bitmap ConnectorAddToContainer_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(1812032739u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap ConnectorCancelPublication_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bs<string>(2732231727u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap ConnectorEventDisable_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(1877027708u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap ConnectorEventEnable_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(598666149u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap ConnectorPublish_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(2312713644u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap ConnectorRemoveFromContainer_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(2234890785u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// Callers must use the property name exactly as declared here; the entry it reads is chosen by
    /// the Module.bt argument alone, not by the spelling of the property.
    /// </summary>
    internal static System.Drawing.Bitmap Connetor_Reset_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(3213331648u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap ConstantLabelHide_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(2164575739u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap ConstantLabelShow_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bs<string>(3051225768u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Container_Dissolve_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(840868447u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Container_Edit_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(1677811086u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Container_New_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bs<string>(2611995908u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// Like CatalogueEmpty, this bitmap has no size suffix, so its dimensions are set solely by the
    /// stored image.
    /// </summary>
    internal static System.Drawing.Bitmap ContainerEmpty {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(864525722u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Copy_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(3560201799u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap CreateLabel_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(1830456067u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// Another unsuffixed bitmap; a null result here means the entry is missing for every culture
    /// in the fallback path, not just the selected one.
    /// </summary>
    internal static System.Drawing.Bitmap CreateNewView {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(2022593905u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Cut_2_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(2523095473u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Definition_Delete_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(3532922290u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Definition_Delete_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(927832977u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Definition_Export_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(4286840252u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Definition_Export_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(3046157637u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Definition_Import_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(4084722385u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Definition_Import_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(1609558330u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// Delete_16x16 and Delete_32x32 are distinct from the Catalogue, Client, Definition and Layer
    /// delete images; each of those is looked up under its own key.
    /// </summary>
    internal static System.Drawing.Bitmap Delete_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(1042627928u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Delete_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bs<string>(2158861576u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Diagram_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(3363749216u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Expand_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(3334065515u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap FindAndReplace_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(2608074285u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Help_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(1908515755u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Help_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(739465647u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// The Layer_ getters form eight size pairs: Color, Delete, Edit, New, Refresh, Show_FB,
    /// Sort_Catalogue and ZoomFit, sixteen getters in all, each with its own computed key.
    /// </summary>
    internal static System.Drawing.Bitmap Layer_Color_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(2934328760u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Layer_Color_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(2474171310u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Layer_Delete_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(954197516u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Layer_Delete_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(1944263138u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Layer_Edit_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bs<string>(2889276533u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Layer_Edit_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(758478672u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Layer_New_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(1219151602u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Layer_New_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(4055457388u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Layer_Refresh_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(3128267263u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Layer_Refresh_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(3105525039u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Layer_Show_FB_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(1818810496u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Layer_Show_FB_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(2292239675u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Layer_Sort_Catalogue_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(725036349u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Layer_Sort_Catalogue_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(2114239263u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Layer_ZoomFit_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(1392939015u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Layer_ZoomFit_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(54629989u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// LayoutClear has only a 16x16 entry, whereas LockTextLabels below has both sizes.
    /// </summary>
    internal static System.Drawing.Bitmap LayoutClear_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(1707655427u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap LockTextLabels_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(6834915u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap LockTextLabels_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(2734598885u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// The first string getter; the same pattern holds for every string property below. GetString
    /// returns the entry's text for the current Culture, or null when no culture along the fallback
    /// path has the key, and it throws InvalidOperationException if an entry exists under the key
    /// but is not a string. No cast is needed, because the method already returns a string.
    /// </summary>
    internal static string MessageBlockAndNodeIncompatible {
        get {
            return ResourceManager.GetString(Module.bp<string>(2126914613u), resourceCulture);
        }
    }
    internal static string MessageBlockHasNoConfigurationParameter {
        get {
            return ResourceManager.GetString(Module.br<string>(2298272502u), resourceCulture);
        }
    }
    /// <summary>
    /// The getter takes no arguments, so any names or numbers a message must show have to be
    /// inserted by the caller after reading the text; the stored entry decides which placeholders,
    /// if any, it contains.
    /// </summary>
    internal static string MessageBlockNameExist {
        get {
            return ResourceManager.GetString(Module.bt<string>(1360132910u), resourceCulture);
        }
    }
    internal static string MessageBlockNotVisible {
        get {
            return ResourceManager.GetString(Module.br<string>(1434548868u), resourceCulture);
        }
    }
    internal static string MessageBlockWithoutNode {
        get {
            return ResourceManager.GetString(Module.bs<string>(1905294281u), resourceCulture);
        }
    }
    internal static string MessageCancelPublicationWithLinks {
        get {
            return ResourceManager.GetString(Module.bs<string>(3953398818u), resourceCulture);
        }
    }
    internal static string MessageCatalogueExist {
        get {
            return ResourceManager.GetString(Module.bq<string>(2529030682u), resourceCulture);
        }
    }
    internal static string MessageCatalogueFileEmpty {
        get {
            return ResourceManager.GetString(Module.bq<string>(2451207823u), resourceCulture);
        }
    }
    internal static string MessageCatalogueInUsed {
        get {
            return ResourceManager.GetString(Module.bt<string>(899975460u), resourceCulture);
        }
    }
    /// <summary>
    /// MessageCatalogueExist and MessageCataloguesExists are separate lookups with separate keys;
    /// reading one never yields the other's text, and nothing here picks between them by count.
    /// </summary>
    internal static string MessageCataloguesExists {
        get {
            return ResourceManager.GetString(Module.br<string>(909171382u), resourceCulture);
        }
    }
    internal static string MessageCataloguesInUsed {
        get {
            return ResourceManager.GetString(Module.bs<string>(2543282363u), resourceCulture);
        }
    }
    internal static string MessageClearDatabaseConnection {
        get {
            return ResourceManager.GetString(Module.bp<string>(2819666460u), resourceCulture);
        }
    }
    internal static string MessageConnectorDataTypesIncompatible {
        get {
            return ResourceManager.GetString(Module.br<string>(15764047u), resourceCulture);
        }
    }
    internal static string MessageCopyDesignItemParent {
        get {
            return ResourceManager.GetString(Module.bs<string>(3287601792u), resourceCulture);
        }
    }
    internal static string MessageCreateLinkDefinitionConnectedFunctionBlocks {
        get {
            return ResourceManager.GetString(Module.bq<string>(3462294618u), resourceCulture);
        }
    }
    internal static string MessageCreateLinkDefinitionDifferentCatalogues {
        get {
            return ResourceManager.GetString(Module.bp<string>(1663291702u), resourceCulture);
        }
    }
    internal static string MessageDatabaseConnectionError {
        get {
            return ResourceManager.GetString(Module.bt<string>(3326215352u), resourceCulture);
        }
    }
    /// <summary>
    /// A null result from this or any message getter passes through unchanged, so code that shows
    /// the value in a dialog receives null whenever the key is missing.
    /// </summary>
    internal static string MessageDatabaseConnectionStringNotFound {
        get {
            return ResourceManager.GetString(Module.bp<string>(1294733916u), resourceCulture);
        }
    }
    internal static string MessageDeleteDefinition {
        get {
            return ResourceManager.GetString(Module.bp<string>(1682304727u), resourceCulture);
        }
    }
    internal static string MessageDeleteJumpLabelLinks {
        get {
            return ResourceManager.GetString(Module.bp<string>(3238925646u), resourceCulture);
        }
    }
    internal static string MessageDeleteUnusedCatalogues {
        get {
            return ResourceManager.GetString(Module.bs<string>(3047130154u), resourceCulture);
        }
    }
    internal static string MessageEnterSearchTerm {
        get {
            return ResourceManager.GetString(Module.br<string>(2862262821u), resourceCulture);
        }
    }
    internal static string MessageErrorCatalogueImport {
        get {
            return ResourceManager.GetString(Module.bp<string>(138359158u), resourceCulture);
        }
    }
    internal static string MessageErrorExelExport {
        get {
            return ResourceManager.GetString(Module.bt<string>(1185756105u), resourceCulture);
        }
    }
    internal static string MessageErrorExportText {
        get {
            return ResourceManager.GetString(Module.br<string>(3963456063u), resourceCulture);
        }
    }
    internal static string MessageErrorLoadingLinkDefinitions {
        get {
            return ResourceManager.GetString(Module.bt<string>(3737448639u), resourceCulture);
        }
    }
    internal static string MessageErrorNodeAssignment {
        get {
            return ResourceManager.GetString(Module.bq<string>(1751412464u), resourceCulture);
        }
    }
    internal static string MessageErrorNodeTargetType {
        get {
            return ResourceManager.GetString(Module.bt<string>(2747383017u), resourceCulture);
        }
    }
    internal static string MessageErrorWizard {
        get {
            return ResourceManager.GetString(Module.br<string>(891313118u), resourceCulture);
        }
    }
    internal static string MessageInsertNodeName {
        get {
            return ResourceManager.GetString(Module.bq<string>(2778430054u), resourceCulture);
        }
    }
    internal static string MessageInvalidConfigurationFile {
        get {
            return ResourceManager.GetString(Module.bp<string>(3054160435u), resourceCulture);
        }
    }
    internal static string MessageLayerAdditional {
        get {
            return ResourceManager.GetString(Module.bq<string>(3214115990u), resourceCulture);
        }
    }
    internal static string MessageLayerCouldNotDelete {
        get {
            return ResourceManager.GetString(Module.bp<string>(3435393571u), resourceCulture);
        }
    }
    internal static string MessageLayerDelete {
        get {
            return ResourceManager.GetString(Module.bt<string>(1596989392u), resourceCulture);
        }
    }
    internal static string MessageLayerDesignBlockCouldNotDelete {
        get {
            return ResourceManager.GetString(Module.br<string>(1505741707u), resourceCulture);
        }
    }
    internal static string MessageLayerName {
        get {
            return ResourceManager.GetString(Module.bq<string>(600000374u), resourceCulture);
        }
    }
    internal static string MessageLayerNameExists {
        get {
            return ResourceManager.GetString(Module.br<string>(1853016987u), resourceCulture);
        }
    }
    internal static string MessageLinkDefinitionExist {
        get {
            return ResourceManager.GetString(Module.bq<string>(4147990298u), resourceCulture);
        }
    }
    /// <summary>
    /// Each Message getter resolves the key for the current Culture at call time, so a message read
    /// after Culture changes comes back in the new language while earlier copies keep the old one.
    /// </summary>
    internal static string MessageLinkDefinitionsAvailable {
        get {
            return ResourceManager.GetString(Module.bq<string>(2218349618u), resourceCulture);
        }
    }
    internal static string MessageMoveAllConnections {
        get {
            return ResourceManager.GetString(Module.bt<string>(2196648286u), resourceCulture);
        }
    }
    internal static string MessageNewCatalogueEntries {
        get {
            return ResourceManager.GetString(Module.bs<string>(305419647u), resourceCulture);
        }
    }
    internal static string MessageNoBlocksAvailable {
        get {
            return ResourceManager.GetString(Module.bt<string>(188419438u), resourceCulture);
        }
    }
    internal static string MessageNoBlockWithNode {
        get {
            return ResourceManager.GetString(Module.br<string>(1306884932u), resourceCulture);
        }
    }
    internal static string MessageNoCommunicationGroupAvailable {
        get {
            return ResourceManager.GetString(Module.br<string>(2844404557u), resourceCulture);
        }
    }
    internal static string MessageNoCyleFound {
        get {
            return ResourceManager.GetString(Module.bs<string>(2871276447u), resourceCulture);
        }
    }
    internal static string MessageNodeCycleTimeMinMaxInvalid {
        get {
            return ResourceManager.GetString(Module.bs<string>(2658613753u), resourceCulture);
        }
    }
    internal static string MessageNodeMaximum {
        get {
            return ResourceManager.GetString(Module.bs<string>(277610703u), resourceCulture);
        }
    }
    internal static string MessageNodeNameExists {
        get {
            return ResourceManager.GetString(Module.br<string>(3538955117u), resourceCulture);
        }
    }
    internal static string MessageNodeNameInsert {
        get {
            return ResourceManager.GetString(Module.bt<string>(2803084937u), resourceCulture);
        }
    }
    internal static string MessageNodeTypeChangeNotCompatible {
        get {
            return ResourceManager.GetString(Module.bt<string>(1778143954u), resourceCulture);
        }
    }
    internal static string MessageNoElementsFound {
        get {
            return ResourceManager.GetString(Module.bs<string>(915598785u), resourceCulture);
        }
    }
    internal static string MessageNoSelectedLayer {
        get {
            return ResourceManager.GetString(Module.bq<string>(3494156208u), resourceCulture);
        }
    }
    internal static string MessageNoSelectedLayerElementForDelete {
        get {
            return ResourceManager.GetString(Module.br<string>(2209221399u), resourceCulture);
        }
    }
    internal static string MessageNoSelectedNodes {
        get {
            return ResourceManager.GetString(Module.bs<string>(596604744u), resourceCulture);
        }
    }
    internal static string MessageNoSelectedNodeToEdit {
        get {
            return ResourceManager.GetString(Module.bt<string>(2907711020u), resourceCulture);
        }
    }
    internal static string MessageOnlyEmptyEntriesDelete {
        get {
            return ResourceManager.GetString(Module.bs<string>(901694313u), resourceCulture);
        }
    }
    internal static string MessageOnlyPlaceholderDelete {
        get {
            return ResourceManager.GetString(Module.bp<string>(2234655088u), resourceCulture);
        }
    }
    /// <summary>
    /// Four password messages follow: Incorrect, Insert, InvalidAttempts and NoMatch. They hold
    /// display text only; no password is stored, compared or counted in this class.
    /// </summary>
    internal static string MessagePasswordIncorrect {
        get {
            return ResourceManager.GetString(Module.br<string>(3280730940u), resourceCulture);
        }
    }
    internal static string MessagePasswordInsert {
        get {
            return ResourceManager.GetString(Module.bs<string>(1249306113u), resourceCulture);
        }
    }
    internal static string MessagePasswordInvalidAttempts {
        get {
            return ResourceManager.GetString(Module.bq<string>(1189500912u), resourceCulture);
        }
    }
    internal static string MessagePasswordNoMatch {
        get {
            return ResourceManager.GetString(Module.br<string>(4159416533u), resourceCulture);
        }
    }
    internal static string MessagePasteClipboardInstances {
        get {
            return ResourceManager.GetString(Module.bs<string>(2432855402u), resourceCulture);
        }
    }
    internal static string MessagePathNotFound {
        get {
            return ResourceManager.GetString(Module.bs<string>(3815162913u), resourceCulture);
        }
    }
    internal static string MessageRemoveDefaultLayer {
        get {
            return ResourceManager.GetString(Module.bt<string>(4009180482u), resourceCulture);
        }
    }
    internal static string MessageSaveReplaceDefinition {
        get {
            return ResourceManager.GetString(Module.bp<string>(855489069u), resourceCulture);
        }
    }
    internal static string MessageSearchEnd {
        get {
            return ResourceManager.GetString(Module.bp<string>(3193589285u), resourceCulture);
        }
    }
    /// <summary>
    /// Eight selection prompts run from here through MessageSelectOnlyConnectors. Each is text
    /// alone, so the counts they mention are not enforced by anything in these getters.
    /// </summary>
    internal static string MessageSelectCountOfBlocks {
        get {
            return ResourceManager.GetString(Module.bt<string>(2328878685u), resourceCulture);
        }
    }
    internal static string MessageSelectDefinition {
        get {
            return ResourceManager.GetString(Module.br<string>(2799999114u), resourceCulture);
        }
    }
    internal static string MessageSelectEntry {
        get {
            return ResourceManager.GetString(Module.bs<string>(3163270359u), resourceCulture);
        }
    }
    internal static string MessageSelectExactlyOneBlock {
        get {
            return ResourceManager.GetString(Module.bs<string>(2950607665u), resourceCulture);
        }
    }
    internal static string MessageSelectExactlyTwoBlocks {
        get {
            return ResourceManager.GetString(Module.bq<string>(1142929271u), resourceCulture);
        }
    }
    internal static string MessageSelectFirstConnector {
        get {
            return ResourceManager.GetString(Module.bq<string>(1656438066u), resourceCulture);
        }
    }
    internal static string MessageSelectMinimalTwoElements {
        get {
            return ResourceManager.GetString(Module.br<string>(1927346348u), resourceCulture);
        }
    }
    internal static string MessageSelectOnlyConnectors {
        get {
            return ResourceManager.GetString(Module.br<string>(3058223291u), resourceCulture);
        }
    }
    internal static string MessageSettingDataTypesIncompatible {
        get {
            return ResourceManager.GetString(Module.br<string>(2601142339u), resourceCulture);
        }
    }
    internal static string MessageSuccessExportText {
        get {
            return ResourceManager.GetString(Module.bq<string>(457843963u), resourceCulture);
        }
    }
    internal static string MessageWaiting {
        get {
            return ResourceManager.GetString(Module.bs<string>(1101261350u), resourceCulture);
        }
    }
    /// <summary>
    /// The members are listed in name order, so bitmap getters resume straight after the message
    /// strings. Each property's declared type is fixed, so a caller reading MoveDown_16x16 gets a
    /// Bitmap or null, never text.
    /// </summary>
    internal static System.Drawing.Bitmap MoveDown_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(4005833887u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap MoveDownLast_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(3325376600u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap MoveLeft_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(4079294562u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap MoveRight_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(792112319u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap MoveUp_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(725105367u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap MoveUpFirst_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(1980125075u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// An unsuffixed bitmap, read through the same GetObject call and cast as the sized images
    /// around it.
    /// </summary>
    internal static System.Drawing.Bitmap NoLayerImage {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(1519967625u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// A string getter placed among bitmaps by name order. Like every GetString call, it returns
    /// null for a missing key rather than substituting the property name or any default text.
    /// </summary>
    internal static string NotDefined {
        get {
            return ResourceManager.GetString(Module.bs<string>(1087356878u), resourceCulture);
        }
    }
    internal static System.Drawing.Bitmap Notes_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(3613284478u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Open_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(417216858u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Open_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(3543134046u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Overview_FunctionBlocks_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(2049875797u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Paste_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(1094685536u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// Returns the text of the entry as stored; if an empty string is stored, that is what callers
    /// receive, distinct from the null returned for a missing key.
    /// </summary>
    internal static string Placeholder {
        get {
            return ResourceManager.GetString(Module.bs<string>(2715849271u), resourceCulture);
        }
    }
    internal static System.Drawing.Bitmap Predecessor_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(2263090143u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// The Preview_ images use a 25x25 suffix instead of the 16x16 and 32x32 pairs seen elsewhere.
    /// Fourteen getters, Preview_First through Preview_Zoom, each exist in that one size only.
    /// </summary>
    internal static System.Drawing.Bitmap Preview_First_25x25 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(3339770866u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Preview_FitToPage_25x25 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(369574000u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Preview_Landscape_25x25 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(716347434u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Preview_Last_25x25 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(2253867059u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Preview_Next_25x25 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(3943380207u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Preview_PageFour_25x25 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(1889547794u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Preview_PageOne_25x25 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(2945447324u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Preview_PageSix_25x25 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(207100947u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Preview_PageThree_25x25 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(3476691410u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Preview_PageTwo_25x25 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(719243739u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Preview_Portrait_25x25 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(4211161603u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Preview_Prev_25x25 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(1473161701u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Preview_Print_25x25 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(2227079663u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Preview_Zoom_25x25 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(1828014579u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// Refresh2 is a separate pair of entries from Catalogue_Refresh, Client_Refresh and
    /// Layer_Refresh, each with its own key.
    /// </summary>
    internal static System.Drawing.Bitmap Refresh2_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(2557876513u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Refresh2_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(2170305702u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap SelectAll_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(3325722064u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// Six connector-selection bitmaps follow, from SelectAllFunctionBlockConnectors through
    /// SelectFunctionBlockOutputConnectors, all 16x16 and each under its own computed key.
    /// </summary>
    internal static System.Drawing.Bitmap SelectAllFunctionBlockConnectors_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(251464672u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap SelectAllFunctionBlockInputConnectors_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bs<string>(712744949u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap SelectAllFunctionBlockOutputConnectors_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(2189318727u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap SelectFunctionBlockInputConnectors_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bs<string>(4129252525u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap SelectFunctionBlockInputOutputConnectors_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(7447976u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap SelectFunctionBlockOutputConnectors_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bs<string>(684936005u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Settings_Edit_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bs<string>(3690022665u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// Settings_Edit and Settings_Edit_Wizard are separate entries; reading one never falls back to
    /// the other.
    /// </summary>
    internal static System.Drawing.Bitmap Settings_Edit_Wizard_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(1075448151u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Show_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bs<string>(1762153947u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// Spacer carries no size suffix; the getter adds no padding or sizing of its own and returns
    /// the stored bitmap as is.
    /// </summary>
    internal static System.Drawing.Bitmap Spacer {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(2888408249u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Statistic_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bp<string>(937878844u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// The only image here with a 32x32 entry but no 16x16 partner; a caller needing a smaller
    /// image must scale it itself.
    /// </summary>
    internal static System.Drawing.Bitmap Structur_Editor_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.bt<string>(2976968454u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Successor_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(1799682412u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap Task_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(2792529733u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// From here the Text entries mostly come in singular and plural pairs, such as
    /// TextAddConnectorsToContainer and TextAddConnectorToContainer. Each form is its own lookup,
    /// and neither getter chooses between them by count.
    /// </summary>
    internal static string TextAddConnectorsToContainer {
        get {
            return ResourceManager.GetString(Module.bq<string>(3975193041u), resourceCulture);
        }
    }
    internal static string TextAddConnectorToContainer {
        get {
            return ResourceManager.GetString(Module.br<string>(2473478403u), resourceCulture);
        }
    }
    internal static string TextAddPublishConnector {
        get {
            return ResourceManager.GetString(Module.bp<string>(169074897u), resourceCulture);
        }
    }
    internal static string TextAddPublishConnectors {
        get {
            return ResourceManager.GetString(Module.bt<string>(3541751987u), resourceCulture);
        }
    }
    internal static string TextBlockFromAllLayers {
        get {
            return ResourceManager.GetString(Module.bs<string>(3676118193u), resourceCulture);
        }
    }
    internal static string TextBlockFromLayer {
        get {
            return ResourceManager.GetString(Module.bp<string>(162737222u), resourceCulture);
        }
    }
    internal static string TextBlocksFromAllLayers {
        get {
            return ResourceManager.GetString(Module.bp<string>(3707913596u), resourceCulture);
        }
    }
    internal static string TextBlocksFromLayer {
        get {
            return ResourceManager.GetString(Module.bp<string>(969567219u), resourceCulture);
        }
    }
    internal static string TextBlocksToLayer {
        get {
            return ResourceManager.GetString(Module.br<string>(3515304243u), resourceCulture);
        }
    }
    internal static string TextBlocksToNewLayer {
        get {
            return ResourceManager.GetString(Module.bt<string>(3911332156u), resourceCulture);
        }
    }
    internal static string TextBlockToLayer {
        get {
            return ResourceManager.GetString(Module.br<string>(2702018879u), resourceCulture);
        }
    }
    internal static string TextBlockToNewLayer {
        get {
            return ResourceManager.GetString(Module.bq<string>(2859976268u), resourceCulture);
        }
    }
    /// <summary>
    /// Four connector event texts follow, singular and plural for both enabled and disabled; each
    /// reads its own key.
    /// </summary>
    internal static string TextConnectorEventDisabled {
        get {
            return ResourceManager.GetString(Module.bq<string>(3451307922u), resourceCulture);
        }
    }
    internal static string TextConnectorEventEnabled {
        get {
            return ResourceManager.GetString(Module.bq<string>(1521667242u), resourceCulture);
        }
    }
    internal static string TextConnectorEventsDisabled {
        get {
            return ResourceManager.GetString(Module.bp<string>(2635340944u), resourceCulture);
        }
    }
    internal static string TextConnectorEventsEnabled {
        get {
            return ResourceManager.GetString(Module.bt<string>(3142959363u), resourceCulture);
        }
    }
    internal static string TextConnectorReset {
        get {
            return ResourceManager.GetString(Module.bp<string>(1491641536u), resourceCulture);
        }
    }
    internal static string TextConnectorsReset {
        get {
            return ResourceManager.GetString(Module.bt<string>(897874033u), resourceCulture);
        }
    }
    internal static string TextConstantLabelHide {
        get {
            return ResourceManager.GetString(Module.bt<string>(2222644463u), resourceCulture);
        }
    }
    internal static string TextConstantLabelsHide {
        get {
            return ResourceManager.GetString(Module.bt<string>(1197703480u), resourceCulture);
        }
    }
    internal static string TextConstantLabelShow {
        get {
            return ResourceManager.GetString(Module.br<string>(1831528066u), resourceCulture);
        }
    }
    internal static string TextConstantLabelsShow {
        get {
            return ResourceManager.GetString(Module.bs<string>(4168384879u), resourceCulture);
        }
    }
    internal static string TextConvertLinksToJumpLabels {
        get {
            return ResourceManager.GetString(Module.bs<string>(1056966872u), resourceCulture);
        }
    }
    internal static string TextConvertLinkToJumpLabel {
        get {
            return ResourceManager.GetString(Module.br<string>(611600020u), resourceCulture);
        }
    }
    /// <summary>
    /// Three edit-settings texts follow, each read independently for the current Culture.
    /// </summary>
    internal static string TextEditSettings {
        get {
            return ResourceManager.GetString(Module.bp<string>(3448508616u), resourceCulture);
        }
    }
    internal static string TextEditSettingsDifference {
        get {
            return ResourceManager.GetString(Module.bs<string>(2013948995u), resourceCulture);
        }
    }
    internal static string TextEditSettingsWithWizard {
        get {
            return ResourceManager.GetString(Module.bt<string>(3052382082u), resourceCulture);
        }
    }
    /// <summary>
    /// Bitmap getters again among the strings, by name order: BringToFront and SendToBack, each in
    /// 16x16 and 32x32.
    /// </summary>
    internal static System.Drawing.Bitmap TextLabel_BringToFront_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bq<string>(1163804165u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap TextLabel_BringToFront_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(1276466879u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap TextLabel_SendToBack_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(819385927u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    internal static System.Drawing.Bitmap TextLabel_SendToBack_32x32 {
        get {
            object e = ResourceManager.GetObject(Module.br<string>(3140507215u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    /// <summary>
    /// TextNodeManagementAvailable and TextNodeManagementNotAvailable are two separate entries; the
    /// getters return text only and report no state of their own.
    /// </summary>
    internal static string TextNodeManagementAvailable {
        get {
            return ResourceManager.GetString(Module.bp<string>(3340768141u), resourceCulture);
        }
    }
    internal static string TextNodeManagementNotAvailable {
        get {
            return ResourceManager.GetString(Module.bs<string>(2864599771u), resourceCulture);
        }
    }
    internal static string TextRearrangeLinks {
        get {
            return ResourceManager.GetString(Module.bq<string>(4104531640u), resourceCulture);
        }
    }
    internal static string TextRearrangeSelectedLinks {
        get {
            return ResourceManager.GetString(Module.br<string>(730334824u), resourceCulture);
        }
    }
    internal static string TextRemoveConnectorFomContainer {
        get {
            return ResourceManager.GetString(Module.bs<string>(2319038564u), resourceCulture);
        }
    }
    internal static string TextRemoveConnectorsFomContainer {
        get {
            return ResourceManager.GetString(Module.bs<string>(1135489275u), resourceCulture);
        }
    }
    /// <summary>
    /// Singular and plural texts for removing a node; as with the other pairs, the caller decides
    /// which one to read.
    /// </summary>
    internal static string TextRemoveNodeFromBlock {
        get {
            return ResourceManager.GetString(Module.bt<string>(2738503833u), resourceCulture);
        }
    }
    internal static string TextRemoveNodeFromBlocks {
        get {
            return ResourceManager.GetString(Module.bt<string>(1713562850u), resourceCulture);
        }
    }
    internal static string TextRemovePublishedConnector {
        get {
            return ResourceManager.GetString(Module.br<string>(967804432u), resourceCulture);
        }
    }
    internal static string TextRemovePublishedConnectors {
        get {
            return ResourceManager.GetString(Module.bp<string>(3372456516u), resourceCulture);
        }
    }
    /// <summary>
    /// The last pair of Text entries, singular and plural, each under its own key.
    /// </summary>
    internal static string TextResetLocationOfFlag {
        get {
            return ResourceManager.GetString(Module.bt<string>(2048267658u), resourceCulture);
        }
    }
    internal static string TextResetLocationOfFlags {
        get {
            return ResourceManager.GetString(Module.bt<string>(4063274263u), resourceCulture);
        }
    }
    /// <summary>
    /// The last getter whose key comes from a call on Module; every getter after it passes a
    /// literal key.
    /// </summary>
    internal static System.Drawing.Bitmap Zoom2_16x16 {
        get {
            object e = ResourceManager.GetObject(Module.bs<string>(1759572885u), resourceCulture);
            return (System.Drawing.Bitmap)e;
        }
    }
    // Entries that the callers read and the generated class lacked; looked up under their own names.
    internal static string ArgumentExceptionNoCatalogue {
        // The key here is the literal ArgumentExceptionNoCatalogue, the same as the property name,
        // so the resource file must hold an entry with exactly that name. Lookups are
        // case-sensitive by default, so an entry that differs only in case makes GetString return
        // null.
        get {
            return ResourceManager.GetString("ArgumentExceptionNoCatalogue", resourceCulture);
        }
    }
    /// <summary>
    /// The text is only returned; whether it ends up in an exception or a dialog is up to the
    /// caller.
    /// </summary>
    internal static string ArgumentExceptionNoElements {
        get {
            return ResourceManager.GetString("ArgumentExceptionNoElements", resourceCulture);
        }
    }
    /// <summary>
    /// Because the key is a literal, renaming the resource entry requires changing this string as
    /// well; the compiler does not check that the two match.
    /// </summary>
    internal static string ButtonClose {
        get {
            return ResourceManager.GetString("ButtonClose", resourceCulture);
        }
    }
    /// <summary>
    /// CaptionButtonHide and CaptionButtonShow are separate entries, each read under its own
    /// literal key.
    /// </summary>
    internal static string CaptionButtonHide {
        get {
            return ResourceManager.GetString("CaptionButtonHide", resourceCulture);
        }
    }
    internal static string CaptionButtonShow {
        get {
            return ResourceManager.GetString("CaptionButtonShow", resourceCulture);
        }
    }
    /// <summary>
    /// Returns the stored title text for the current Culture, or null if no entry named
    /// ClassificationImportWindowTitle exists.
    /// </summary>
    internal static string ClassificationImportWindowTitle {
        get {
            return ResourceManager.GetString("ClassificationImportWindowTitle", resourceCulture);
        }
    }
    internal static string ClassificationSearchTip {
        get {
            return ResourceManager.GetString("ClassificationSearchTip", resourceCulture);
        }
    }
    /// <summary>
    /// Menu texts with literal keys; MenuFileOpen is followed by four MenuTreeView entries for
    /// collapse, deselect, expand and select.
    /// </summary>
    internal static string MenuFileOpen {
        get {
            return ResourceManager.GetString("MenuFileOpen", resourceCulture);
        }
    }
    internal static string MenuTreeViewCollapseAll {
        get {
            return ResourceManager.GetString("MenuTreeViewCollapseAll", resourceCulture);
        }
    }
    internal static string MenuTreeViewDeselectAll {
        get {
            return ResourceManager.GetString("MenuTreeViewDeselectAll", resourceCulture);
        }
    }
    internal static string MenuTreeViewExpandAll {
        get {
            return ResourceManager.GetString("MenuTreeViewExpandAll", resourceCulture);
        }
    }
    internal static string MenuTreeViewSelectAll {
        get {
            return ResourceManager.GetString("MenuTreeViewSelectAll", resourceCulture);
        }
    }
    /// <summary>
    /// Unlike the Message getters above, this key is written as a literal rather than computed, so
    /// the resource entry must carry exactly the name MessageCannotConnect.
    /// </summary>
    internal static string MessageCannotConnect {
        get {
            return ResourceManager.GetString("MessageCannotConnect", resourceCulture);
        }
    }
    /// <summary>
    /// Returns the stored text unchanged; no splitting or formatting is done here.
    /// </summary>
    internal static string NameListSelectFunctionBlock {
        get {
            return ResourceManager.GetString("NameListSelectFunctionBlock", resourceCulture);
        }
    }
    /// <summary>
    /// The returned text is used exactly as stored; this getter neither checks nor splits it, so
    /// any structure its callers expect must already be present in the resource entry.
    /// </summary>
    internal static string SelraTorCatalogueExportFilter {
        get {
            return ResourceManager.GetString("SelraTorCatalogueExportFilter", resourceCulture);
        }
    }
    /// <summary>
    /// The key ends with an underscore exactly as the property name does, and the lookup matches
    /// that literal, so removing the underscore only in the resource file makes this getter return
    /// null.
    /// </summary>
    internal static string SelraTorConfigFileExtension_ {
        get {
            return ResourceManager.GetString("SelraTorConfigFileExtension_", resourceCulture);
        }
    }
}
