using System;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
   /// <summary>Mark a control property for its' exposure in certain user modes</summary>
   /// <seealso cref="System.Attribute" />
   [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
   public sealed class ControlUserModeAttribute : Attribute
   {
      public ControlUserModes Mode { get; } = ControlUserModes.Beginner;

      /// <summary>Initializes a new instance of the <see cref="ControlUserModeAttribute" /> class.</summary>
      /// <param name="mode">The user mode for exposure and use of the property.</param>
      public ControlUserModeAttribute(ControlUserModes mode) => this.Mode = mode;
   }
}
