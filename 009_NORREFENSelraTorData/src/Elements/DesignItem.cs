/*
 * Provides the shared base for the design items (containers, function blocks and text labels) held
 * by one SelraTorElements collection. An item built with a parent is added to the collection's
 * list for its kind and then handed to that parent. The location and color setters store the new
 * value and report it to the collection through the notify method that matches the item's runtime
 * type. The color setters replace an empty color, and in most cases a transparent one, with that
 * kind's default. ValidateEqualParent checks whether a group of items share one parent.
 */
namespace NORREFEN.SelraTor.Data.Elements {
  using System;
  using System.Linq;
  using System.Drawing;
  using System.ComponentModel;
  [Serializable]
  public abstract class DesignItem {
    protected const string CategoryData       = "Data";
    protected const string CategoryAppearance = "Appearance";
    /// <summary>
    /// Set once in the constructor, which throws on null, so it is never null afterwards.
    /// </summary>
    protected readonly SelraTorElements mElements;
    protected SelraTorContainer         mParent;
    protected PointF                   mLocation;
    protected Color                    mBackColor = Color.White;
    protected Color                    mForeColor = Color.Black;
    protected string                   mDescription;
    /// <summary>
    /// Excluded from serialization, so Tag reads null on a deserialized item.
    /// </summary>
    [NonSerialized]
    private   object                   mTag;
    public abstract SelraTorContainer Parent {
      get;
      internal set;
    }
    [Description("Get or sets the description.")]
    public abstract string Description {
      get;
      set;
    }
    public SelraTorElements Elements {
      get {
        return mElements;
      }
    }
    [Description("Get or sets the location.")]
    public virtual PointF Location {
      get {
        return mLocation;
      }
      set {
        // Skips the notification when the value has not changed. The type checks below run in a
        // fixed order, and an item of any other derived type stores the location without
        // notifying.
        if (mLocation == value) {
          return;
        }
        mLocation = value;
        SelraTorContainer container = this as SelraTorContainer;
        if (container != null) {
          mElements.NotifyContainerChanged(container, "mLocation");
          return;
        }
        SelraTorFunctionBlock functionBlock = this as SelraTorFunctionBlock;
        if (functionBlock != null) {
          mElements.NotifyFunctionBlockChanged(functionBlock, "mLocation");
          return;
        }
        SelraTorTextLabel textLabel = this as SelraTorTextLabel;
        if (textLabel != null) {
          mElements.NotifyTextLabelChanged(textLabel, "mLocation");
        }
      }
    }
    [Category(CategoryAppearance)]
    [Description("Get or sets the background color.")]
    public virtual Color BackColor {
      get {
        return mBackColor;
      }
      set {
        SetBackColor(value, true);
      }
    }
    [Category(CategoryAppearance)]
    [Description("Get or sets the foreground color.")]
    public virtual Color ForeColor {
      get {
        // An empty stored color is passed back through the setter. SetForeColor does not stop
        // early for empty input, so a container, function block or text label swaps in its default
        // and sends a change notification before the value is returned.
        if (mForeColor.IsEmpty) {
          ForeColor = Color.Empty;
        }
        return mForeColor;
      }
      set {
        SetForeColor(value, true);
      }
    }
    [Description("Any type derived from the Object class can be assigned to this property. It includes data for the DesignItem. The default is null.")]
    public object Tag {
      get {
        return mTag;
      }
      set {
        if (mTag == value) {
          return;
        }
        mTag = value;
      }
    }
    /// <summary>
    /// Runs the chained constructor first, so the collection is known before registration. A null
    /// parent fails on parent.Elements. Registration happens inside the base constructor, but the
    /// type checks in RegisterDesignItem use the runtime type, so the derived kind is still
    /// recognised.
    /// </summary>
    protected DesignItem(SelraTorContainer parent) : this(parent.Elements) {
      mParent = parent;
      DesignItem.RegisterDesignItem(this, mParent);
    }
    internal DesignItem(SelraTorElements elements) {
      // A null collection is rejected with ArgumentException rather than ArgumentNullException.
      mElements = elements ??
                  throw new System.ArgumentException("Argument null.");
    }
    /// <summary>
    /// Adds the item to exactly one internal list, checking function block, then container, then
    /// text label. An item already in its list is skipped, so calling this twice does not duplicate
    /// it. Any item, whatever its kind, is then passed to a non-null parent.
    /// </summary>
    internal static void RegisterDesignItem(DesignItem designItem, SelraTorContainer parent) {
      if (designItem == null) {
        throw new ArgumentException("Design Item can’t be null.", "designItem");
      }
      SelraTorElements elements = designItem.Elements;
      SelraTorFunctionBlock functionBlock = designItem as SelraTorFunctionBlock;
      if (functionBlock != null) {
        if (!System.Linq.Enumerable.Contains<SelraTorFunctionBlock>(elements.ElementFunctionBlocks, functionBlock)) {
          elements.mElementFunctionBlocks.Add(functionBlock);
        }
      } else {
        SelraTorContainer container = designItem as SelraTorContainer;
        if (container != null) {
          if (!System.Linq.Enumerable.Contains<SelraTorContainer>(elements.ElementContainers, container)) {
            elements.mElementContainers.Add(container);
          }
        } else {
          SelraTorTextLabel textLabel = designItem as SelraTorTextLabel;
          if (textLabel != null) {
            if (!System.Linq.Enumerable.Contains<SelraTorTextLabel>(elements.ElementTextLabels, textLabel)) {
              elements.mElementTextLabels.Add(textLabel);
            }
          }
        }
      }
      if (parent != null) {
        parent.AddDesignItems(false, false, new DesignItem[]
        {
                designItem
        });
      }
    }
    internal void SetBackColor(Color color, bool sendEvent) {
      // Returns early only for an unchanged, non-empty color. Empty input always goes on, so the
      // default can be applied.
      if (mBackColor == color && !color.IsEmpty) {
        return;
      }
      SelraTorContainer container = this as SelraTorContainer;
      if (container != null) {
        if (color == Color.Transparent || color.IsEmpty) {
          color = SelraTorContainer.DefaultBackColor;
        }
        mBackColor = color;
        if (sendEvent) {
          mElements.NotifyContainerChanged(container, "mBackColor");
        }
        return;
      }
      SelraTorFunctionBlock functionBlock = this as SelraTorFunctionBlock;
      if (functionBlock != null) {
        if (color == Color.Transparent || color.IsEmpty) {
          color = SelraTorFunctionBlockCatalogue.DefaultBackColor;
        }
        mBackColor = color;
        if (sendEvent) {
          mElements.NotifyFunctionBlockChanged(functionBlock, "mBackColor");
        }
        return;
      }
      SelraTorTextLabel textLabel = this as SelraTorTextLabel;
      if (textLabel != null) {
        // Only empty is replaced here. Example: Color.Transparent stays as a text label's
        // background, but becomes the default on a container or function block.
        if (color.IsEmpty) {
          color = SelraTorTextLabel.DefaultBackColor;
        }
        mBackColor = color;
        if (sendEvent) {
          mElements.NotifyTextLabelChanged(textLabel, "mBackColor");
        }
        return;
      }
      // Other derived kinds keep the color exactly as given, with no default applied and no
      // notification sent.
      mBackColor = color;
    }
    internal void SetForeColor(Color color, bool sendEvent) {
      if (mForeColor == color && !color.IsEmpty) {
        return;
      }
      SelraTorContainer container = this as SelraTorContainer;
      if (container != null) {
        if (color == Color.Transparent || color.IsEmpty) {
          color = SelraTorContainer.DefaultForeColor;
        }
        mForeColor = color;
        if (sendEvent) {
          mElements.NotifyContainerChanged(container, "mForeColor");
        }
        return;
      }
      SelraTorFunctionBlock functionBlock = this as SelraTorFunctionBlock;
      if (functionBlock != null) {
        if (color == Color.Transparent || color.IsEmpty) {
          color = SelraTorFunctionBlockCatalogue.DefaultForeColor;
        }
        mForeColor = color;
        if (sendEvent) {
          mElements.NotifyFunctionBlockChanged(functionBlock, "mForeColor");
        }
        return;
      }
      SelraTorTextLabel textLabel = this as SelraTorTextLabel;
      if (textLabel != null) {
        if (color == Color.Transparent || color.IsEmpty) {
          color = SelraTorTextLabel.DefaultForeColor;
        }
        mForeColor = color;
        if (sendEvent) {
          mElements.NotifyTextLabelChanged(textLabel, "mForeColor");
        }
        return;
      }
      mForeColor = color;
    }
    /// <summary>
    /// Takes the parent of the first item, or null if the array is empty or its first entry is
    /// null, and returns true only if every item's parent matches it. A null entry counts as having
    /// a null parent. Example: items with parents P, P, Q give false, and an empty array gives
    /// true.
    /// </summary>
    public static bool ValidateEqualParent(params DesignItem[] designItems) {
      SelraTorContainer parent = System.Linq.Enumerable.FirstOrDefault<DesignItem>(designItems)?.Parent;
      return !System.Linq.Enumerable.Any<DesignItem>(designItems, (DesignItem x) => (x != null ? x.Parent : null) != parent);
    }
  }
}
