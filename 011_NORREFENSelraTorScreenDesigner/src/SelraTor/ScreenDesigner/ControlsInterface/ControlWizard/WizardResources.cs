/*
 * Exposes images and one string from the assembly's embedded resources through static properties,
 * all sharing a single lazily created ResourceManager. Each property asks that manager for an
 * entry by name and passes the value of Culture. Setting Culture first therefore changes which
 * localized entry later lookups return; while it is null, the manager uses the current UI culture.
 */
namespace SelraTor.ScreenDesigner.ControlsInterface.ControlWizard {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class WizardResources {
        
        /// <summary>
        /// Created on first use of ResourceManager and reused afterwards; there is no locking, so
        /// two threads arriving at once may each build one, and the last assignment is kept.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null until Culture is set, which makes every lookup fall back to the thread's current UI
        /// culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal WizardResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name of the resource set comes from the Module.am call, and
                    // resources are looked up in the assembly that contains this class.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(global::SelraTor.ScreenDesigner.ControlsInterface.NoWizardFound.Module.am<string>(1353454359u), typeof(WizardResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static global::System.Drawing.Bitmap Alphabetical {
            get {
                // GetObject returns null when no entry has that name, and the cast then yields
                // null; an entry of another type makes the cast throw InvalidCastException. The
                // other Bitmap properties follow the same pattern with different name arguments.
                object obj = ResourceManager.GetObject(global::SelraTor.ScreenDesigner.ControlsInterface.NoWizardFound.Module.am<string>(1925204703u), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Beginner {
            get {
                object obj = ResourceManager.GetObject(global::SelraTor.ScreenDesigner.ControlsInterface.NoWizardFound.Module.am<string>(1237736347u), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Categories {
            get {
                object obj = ResourceManager.GetObject(global::SelraTor.ScreenDesigner.ControlsInterface.NoWizardFound.Module.ak<string>(567188324u), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Developer {
            get {
                object obj = ResourceManager.GetObject(global::SelraTor.ScreenDesigner.ControlsInterface.NoWizardFound.Module.am<string>(922931672u), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Expert {
            get {
                object obj = ResourceManager.GetObject(global::SelraTor.ScreenDesigner.ControlsInterface.NoWizardFound.Module.aj<string>(1705532682u), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Intermediate {
            get {
                object obj = ResourceManager.GetObject(global::SelraTor.ScreenDesigner.ControlsInterface.NoWizardFound.Module.al<string>(1071484104u), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string NoWizardFound {
            get {
                // GetString returns null for a missing name and throws InvalidOperationException
                // if the entry found is not a string.
                return ResourceManager.GetString(global::SelraTor.ScreenDesigner.ControlsInterface.NoWizardFound.Module.al<string>(1786261956u), resourceCulture);
            }
        }
    }
}
