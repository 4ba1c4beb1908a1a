[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal class ToolbarImages
{
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal ToolbarImages()
    {
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if (object.ReferenceEquals(resourceMan, null))
            {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(Module.p<string>(575757135u), typeof(ToolbarImages).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
    {
        get
        {
            return resourceCulture;
        }
        set
        {
            resourceCulture = value;
        }
    }
    
    internal static global::System.Drawing.Bitmap Backward_16x16
    {
        get
        {
            object obj = ResourceManager.GetObject(Module.p<string>(426046631u), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap Backward_32x32
    {
        get
        {
            object obj = ResourceManager.GetObject(Module.r<string>(1398191475u), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap Cancel_16x16
    {
        get
        {
            object obj = ResourceManager.GetObject(Module.o<string>(1907721110u), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap Cancel_32x32
    {
        get
        {
            object obj = ResourceManager.GetObject(Module.p<string>(2527513221u), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap Design
    {
        get
        {
            object obj = ResourceManager.GetObject(Module.o<string>(807595822u), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static string ExplorerBarGroup
    {
        get
        {
            return ResourceManager.GetString(Module.q<string>(3381582495u), resourceCulture);
        }
    }
    
    internal static string ExplorerBarItemOpenText
    {
        get
        {
            return ResourceManager.GetString(Module.o<string>(4107971686u), resourceCulture);
        }
    }
    
    internal static global::System.Drawing.Bitmap Forward_16x16
    {
        get
        {
            object obj = ResourceManager.GetObject(Module.o<string>(3158553791u), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap Forward_32x32
    {
        get
        {
            object obj = ResourceManager.GetObject(Module.t<string>(1637893494u), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap Home_16x16
    {
        get
        {
            object obj = ResourceManager.GetObject(Module.p<string>(3998539834u), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap Home_32x32
    {
        get
        {
            object obj = ResourceManager.GetObject(Module.r<string>(146359533u), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap Portal_32x32
    {
        get
        {
            object obj = ResourceManager.GetObject(Module.p<string>(2616787570u), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap Print_16x16
    {
        get
        {
            object obj = ResourceManager.GetObject(Module.o<string>(551354573u), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap Print_32x32
    {
        get
        {
            object obj = ResourceManager.GetObject(Module.q<string>(452579397u), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap Refresh_16x16
    {
        get
        {
            object obj = ResourceManager.GetObject(Module.r<string>(1227900893u), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap Refresh_32x32
    {
        get
        {
            object obj = ResourceManager.GetObject(Module.t<string>(515578580u), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
}
