/*
 * Dims registered IFading instances to a fixed opacity while Activated is true and shows them
 * fully while it is false. For instances that are Controls, the dim is lifted while the mouse is
 * over them. Register hooks the mouse events and applies the current state at once, and Unregister
 * unhooks them. Toggling Activated re-applies the opacity to every registered instance.
 */
#region

using System.Collections.Generic;
using System.Windows.Forms;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;

#endregion

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    public static class ControlsFading
    {
        public const float FadeInOpacity  = 1f;
        /// <summary>
        /// The opacity used for dimmed instances while fading is active, whereas FadeInOpacity of
        /// 1f is full opacity.
        /// </summary>
        public const float FadeOutOpacity = 0.45f;

        #region Fields

        private static readonly HashSet<IFading> _registeredFadingInstances = new HashSet<IFading>();
        private static          bool             _activated                 = true;

        #endregion

        public static bool Activated
        {
            get => _activated;
            set
            {
                if(_activated == value) return;
                _activated = value;

                // Setting Activated to true dims every instance, including one currently under the
                // mouse, until that instance's next MouseEnter.
                foreach(IFading fadingInstance in _registeredFadingInstances)
                    fadingInstance.FadingOpacity = _activated ? FadeOutOpacity : FadeInOpacity;
            }
        }

        #region Methods

        public static void Register(IFading instance)
        {
            if(instance == null) return;
            // A repeated Register neither subscribes the handlers twice nor resets the instance's
            // opacity.
            if(_registeredFadingInstances.Contains(instance)) return;

            _registeredFadingInstances.Add(instance);

            // Instances that are not Controls get no hover handling and only follow Activated.
            if(instance is Control control)
            {
                control.MouseEnter += _onFadingControlMouseEnter;
                control.MouseLeave += _onFadingControlMouseLeave;
            }

            instance.FadingOpacity = _activated ? FadeOutOpacity : FadeInOpacity;
        }

        public static void Unregister(IFading instance)
        {
            if(instance == null) return;
            if(!_registeredFadingInstances.Contains(instance)) return;

            // The instance keeps whatever opacity it has at the moment it is removed.
            _registeredFadingInstances.Remove(instance);

            if(instance is Control control)
            {
                control.MouseEnter -= _onFadingControlMouseEnter;
                control.MouseLeave -= _onFadingControlMouseLeave;
            }
        }

        private static void _onFadingControlMouseEnter(object sender,
                                                       System.EventArgs e)
        {
            if(sender is IFading fading)
            {
                // When Activated is false, every registered instance is already at full opacity,
                // so hovering changes nothing.
                if(_activated && fading.FadingOpacity != FadeInOpacity)
                    fading.FadingOpacity = FadeInOpacity;
            }
        }

        private static void _onFadingControlMouseLeave(object sender,
                                                       System.EventArgs e)
        {
            if(sender is IFading fading)
            {
                if(_activated && fading.FadingOpacity != FadeOutOpacity)
                    fading.FadingOpacity = FadeOutOpacity;
            }
        }

        #endregion
    }
}
