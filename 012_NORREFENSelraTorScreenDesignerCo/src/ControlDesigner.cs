/*
 * Gives controls their design-time behaviour in a Windows Forms designer: which move and resize
 * handles they get, which action list they show, and how mouse hits are handled. For MenuList,
 * MenuListEx and TabControl hosts, each hit test also turns on design mode for their pages or
 * items, so controls placed on those pages can be edited. Verbs starts empty, and OnInvokeMethod
 * runs the component's public instance method whose name equals a verb's text.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    using NORREFEN.SelraTor.ScreenDesigner.Controls;
    using System;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using Collections;

    public class ControlDesigner : NORREFEN.SelraTor.ScreenDesigner.Controls.ScrollableControlDesigner
    {
        readonly DesignerVerbCollection _verbs;

        public override DesignerVerbCollection Verbs
        {
            get { return _verbs; }
        }

        public override SelectionRules SelectionRules
        {
            get
            {
                // A Panel acting as a page of a TabControl, MenuList or MenuListEx gets no
                // handles, so it cannot be dragged or resized apart from its host.
                if (Control is Panel && Control.Parent != null && (Control.Parent is TabControl || Control.Parent is MenuList || Control.Parent is MenuListEx))
                {
                    return SelectionRules.None;
                }

                // Every other control can be moved and resized from all four sides.
                return SelectionRules.Moveable | SelectionRules.Visible | SelectionRules.TopSizeable | SelectionRules.BottomSizeable | SelectionRules.LeftSizeable | SelectionRules.RightSizeable;
            }

        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // A new collection is built on every get, holding only a ControlActionList bound
                // to this designer.
                var designerActionLists = new DesignerActionListCollection { new ControlActionList(this) };


                return designerActionLists;
            }
        }


        public ControlDesigner()
        {
            AutoResizeHandles = true;
            _verbs = new DesignerVerbCollection();
        }


        protected override bool GetHitTest(Point point)
        {
            // The point arrives in screen coordinates and is converted so it can be compared with
            // DisplayRectangle, which is in client coordinates.
            var clientPoint = Control.PointToClient(point);
            Rectangle rectangle;

            // For these container types, true is returned for any point inside the display area,
            // which lets the control itself handle the click at design time.
            if (Control is MenuList)
            {
                var menuList = Control as MenuList;

                rectangle = menuList.DisplayRectangle;
                // Page discovery runs again on each hit test, so items added since the last hit
                // have their pages linked here.
                FindDesignerControlls(menuList.Items);
                return rectangle.Contains(clientPoint);
            }

            if (Control is MenuListEx)
            {
                var menuListEx = Control as MenuListEx;

                foreach (var menuListExItem in menuListEx.Items)
                {
                    if (menuListExItem != null)
                    {
                        EnableDesignMode(menuListExItem, menuListExItem.Name);
                    }
                }

                rectangle = menuListEx.DisplayRectangle;
                return rectangle.Contains(clientPoint);
            }

            {
                TabControl tabControl;

                if (Control is TabControl)
                {
                    tabControl = Control as TabControl;
                    // Each tab page is enabled for design under its own name, so controls dropped
                    // onto it can be designed.
                    foreach (TabControlItem tabControlItem in tabControl.TabPages)
                    {

                        if (tabControlItem != null)
                        {
                            EnableDesignMode(tabControlItem, tabControlItem.Name);
                        }

                    }

                    rectangle = tabControl.DisplayRectangle;
                    return rectangle.Contains(clientPoint);
                }
            }

            // All other controls keep the base designer's hit test.
            return base.GetHitTest(point);
        }

        /// <summary>
        /// Walks the item tree depth first and stops on a null or empty collection. An item without
        /// a page is linked to the child control whose key equals the item's GUID. Every linked
        /// page is then enabled for design.
        /// </summary>
        private void FindDesignerControlls(MenuListItemCollection itemCollection)
        {
            if (itemCollection == null || itemCollection.Count == 0) return;

            foreach (MenuListItem menuListItem in itemCollection)
            {
                if (menuListItem.MenuListPage == null && Control.Controls.ContainsKey(menuListItem.GUID))
                {
                    menuListItem.MenuListPage = Control.Controls[menuListItem.GUID] as Panel;
                    // Only panels linked during this pass are hidden; items that already had a
                    // page keep their current visibility.
                    menuListItem.MenuListPage.Visible = false;
                }

                if (menuListItem.MenuListPage != null)
                {
                    EnableDesignMode(menuListItem.MenuListPage, menuListItem.MenuListPage.Name);
                }

                bool hasChildItems;

                if (menuListItem.Items != null)
                {
                    hasChildItems = menuListItem.Items.Count > 0;
                }
                else
                {
                    hasChildItems = false;
                }

                if (hasChildItems)
                {
                    FindDesignerControlls(menuListItem.Items);
                }
            }


        }




        void OnInvokeMethod(object sender, EventArgs e)
        {
            var designerVerb = sender as DesignerVerb;
            if (designerVerb == null)
            {
                return;
            }

            // The search covers only public instance methods and matches the verb text ordinally,
            // so it is case-sensitive: a verb "Reset" does not match a method "reset".
            MethodInfo[] methodInfos = base.Component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public);

            object[] customAttributes;
            int i = 0;

            for (; i < methodInfos.Length; i++)
            {
                MethodInfo methodInfo = methodInfos[i];

                if (string.Compare(designerVerb.Text, methodInfo.Name, StringComparison.Ordinal) != 0)
                {
                    continue;
                }

                customAttributes = methodInfo.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), true);

                bool isBrowsable;

                // A method with no BrowsableAttribute counts as browsable. A method marked
                // Browsable(false) is skipped, and the loop moves on to any later method with the
                // same name.
                if (customAttributes == null || customAttributes.Length == 0)
                {
                    isBrowsable = true;
                }
                else
                {
                    isBrowsable = ((System.ComponentModel.BrowsableAttribute)customAttributes[0]).Browsable;
                }

                if (isBrowsable)
                {
                    // The method is called with no arguments, so the first browsable match must
                    // take no parameters, or Invoke throws TargetParameterCountException.
                    methodInfo.Invoke(base.Component, null);
                    // The loop stops after the first browsable match, so later same-named
                    // overloads are never called.
                    return;
                }
            }
        }
    }
}
