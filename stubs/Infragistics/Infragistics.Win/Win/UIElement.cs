// Stand-in for the Infragistics WinForms controls: UIElement, an area of a control tied to the object it
// shows (its context), so that a point can be traced back to e.g. the grid cell under the mouse.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win
{
    public class UIElement
    {
        readonly List<UIElement> children = new List<UIElement>();

        internal UIElement(UIElement parent, object context, Rectangle rect)
        {
            Parent = parent;
            Context = context;
            Rect = rect;
            parent?.children.Add(this);
        }

        internal UIElement Parent { get; }

        internal object Context { get; }

        internal Rectangle Rect { get; set; }

        internal List<UIElement> ChildElements => children;

        /// <summary>The innermost element at the point (this one when no child holds it), or null.</summary>
        public UIElement ElementFromPoint(Point point)
        {
            if (!Rect.Contains(point)) return null;
            for (int i = children.Count - 1; i >= 0; i--)
            {
                var hit = children[i].ElementFromPoint(point);
                if (hit != null) return hit;
            }
            return this;
        }

        /// <summary>The context object of the given type held by this element or the nearest one around it.</summary>
        public object GetContext(Type type)
        {
            for (var e = this; e != null; e = e.Parent)
                if (e.Context != null && type.IsInstanceOfType(e.Context))
                    return e.Context;
            return null;
        }
    }
}
