[System.Diagnostics.DebuggerNonUserCode()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal class ImageResources {
    
    private static System.Resources.ResourceManager resourceMan;
    
    private static System.Globalization.CultureInfo resourceCulture;
    
    internal ImageResources() {
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static System.Resources.ResourceManager ResourceManager {
        get {
            if ((resourceMan == null)) {
                System.Resources.ResourceManager temp = new System.Resources.ResourceManager("\u2A33\u3B15\u7DD5\u3B43\u6656\u13F8\uB620\u8E8A\uD936\uA076\u9E64\u3FA7\u6175\u68DC\uBA52\uD335\uE5F1\u75FF\u93E7\uFCC4\u12FF\uE09B\uE1E4\uA54F\u6F76", typeof(ImageResources).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static System.Globalization.CultureInfo Culture {
        get {
            return resourceCulture;
        }
        set {
            resourceCulture = value;
        }
    }
    
    internal static System.Drawing.Bitmap CollapseDefault {
        get {
            object obj = ResourceManager.GetObject("\u3FAB\uF1EC\u0C11\u0194\uFD81\u3909\u17A0\u0938", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap ExpandDefault {
        get {
            object obj = ResourceManager.GetObject("\u8038\uC0A7", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap ExtendDefault {
        get {
            object obj = ResourceManager.GetObject("\u18A0\u02CD\u9A3B\uE04F\uF1B2\u2485\u995B", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap ReduceDefault {
        get {
            object obj = ResourceManager.GetObject("\uF333\u57CC\u2A75\u82D1\u1F24\u6C94\u2CB2\u7BF6\u5810\u1F96\u8C24\u86E8\uFDED\u3F68\uFA3F\u2973", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
}
