namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Globalization;
	using System.Resources;

	/// <summary>
	/// A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode]
	internal class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal Resources()
		{
		}

		/// <summary>
		/// Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Resources.Resources", typeof(Resources).Assembly);
				}

				return resourceMan;
			}
		}

		/// <summary>
		/// Overrides the current thread's CurrentUICulture property for all
		/// resource lookups using this strongly typed resource class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		/// <summary>
		/// Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static Bitmap CollapseDefault
		{
			get
			{
				object obj = ResourceManager.GetObject("CollapseDefault", resourceCulture);
				return (Bitmap)obj;
			}
		}

		/// <summary>
		/// Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static Bitmap ExpandDefault
		{
			get
			{
				object obj = ResourceManager.GetObject("ExpandDefault", resourceCulture);
				return (Bitmap)obj;
			}
		}

		/// <summary>
		/// Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static Bitmap ExtendDefault
		{
			get
			{
				object obj = ResourceManager.GetObject("ExtendDefault", resourceCulture);
				return (Bitmap)obj;
			}
		}

		/// <summary>
		/// Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static Bitmap ReduceDefault
		{
			get
			{
				object obj = ResourceManager.GetObject("ReduceDefault", resourceCulture);
				return (Bitmap)obj;
			}
		}
	}
}
