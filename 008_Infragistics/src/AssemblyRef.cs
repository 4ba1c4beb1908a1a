/*
 * Compile-time string constants for the resource base name, the design-time assembly reference and
 * the assembly attribute values. Public const values are embedded into any other assembly that
 * uses them at compile time, so those assemblies must be rebuilt after one of these values
 * changes.
 */
using System;

class AssemblyRef
{
	#region Resouce Reference
	public const string BaseResourceName		= "Infragistics.Win.UltraWinSpreadsheet.strings;Infragistics.Win.UltraWinSpreadsheet.strings.wf";
	#endregion Resource Reference

    #region Design reference
    public const string Design = "Infragistics.Win.v15.2.Design, Version=15.2.20152.1000, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
    #endregion Design reference

	#region Assembly Attributes

	internal const string AssemblyPrefix					= "Infragistics";
	/// <summary>
	/// BinderAssemblyName and AssemblyName hold the same value here.
	/// </summary>
	internal const string BinderAssemblyName			= "Infragistics.Win.UltraWinSpreadsheet.v15.2";
	internal const string AssemblyName				= "Infragistics.Win.UltraWinSpreadsheet.v15.2"; // excludes file extension
	internal const string AssemblyProduct				= "Infragistics.Win.UltraWinSpreadsheet";
	internal const string AssemblyDescriptionBase		= "Infragistics UltraSpreadsheet Control class library";
	internal const string Configuration					= "Release";
	internal const string ProductTitleSuffix					= "";
		
	#endregion Assembly Attributes
}
