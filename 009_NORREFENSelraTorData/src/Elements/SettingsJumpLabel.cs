/*
 * Holds the appearance state of one jump label: back and fore colours, location, bounds and
 * control points, tied to the label that owns it. The colour setters swap transparent or empty
 * colours for fixed defaults. SetBackColor and SetForeColor pass a colour to the matching jump
 * label in each related design block. CopyFrom copies another label's settings, with an option to
 * move the copy to the origin.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace NORREFEN.SelraTor.Data.Elements;

[Serializable]
public sealed class SettingsJumpLabel : SettingsBase
{
    private readonly JumpLabelBase mParent;

    public static Color DefaultBackColor
    {
        get
        {
            return Color.White;
        }
    }

    public static Color DefaultForeColor
    {
        get
        {
            return Color.Black;
        }
    }

    [Category("Data")]
    public JumpLabelBase Parent => mParent;

    [Category("Data")]
    [Description("Connector instance.")]
    public override SelraTorConnector Connector => mParent.Connector;

    [Category("Data")]
    [Description("Connector instance.")]
    public SelraTorConnector Target
    {
        get
        {
            // Only a JumpLabelTarget parent has a target, so any other kind of label gives null
            // here.
            JumpLabelTarget jumpLabelTarget = mParent as JumpLabelTarget;
            return ((jumpLabelTarget == null) ? null : jumpLabelTarget.Target);
        }
    }

    [Category("Appearance")]
    [Description("Get or sets the background color")]
    public override Color BackColor
    {
        get
        {
            return mBackColor;
        }
        set
        {
            if (mBackColor != value)
            {
                // A transparent or empty colour is stored as white, so the background is never
                // see-through; for example, assigning Color.Transparent stores Color.White.
                if (value == Color.Transparent | value.IsEmpty)
                {
                    value = DefaultBackColor;
                }
                mBackColor = value;
            }
        }
    }

    [Category("Appearance")]
    [Description("Get or sets the foreground color.")]
    [DefaultValue(typeof(Color), "Black")]
    public override Color ForeColor
    {
        get
        {
            return mForeColor;
        }
        set
        {
            if (mForeColor != value)
            {
                // The same fallback applies to the foreground, with black as the default.
                if (value == Color.Transparent | value.IsEmpty)
                {
                    value = DefaultForeColor;
                }
                mForeColor = value;
            }
        }
    }

    internal SettingsJumpLabel(JumpLabelBase parent)
    {
        // A null parent is refused here because Connector, Target and both colour-spreading
        // methods dereference mParent.
        mParent = ((parent == null) ? throw new ArgumentException(Module1.bt<string>(3265453155u)) : parent);
        mBackColor = DefaultBackColor;
        mForeColor = DefaultForeColor;
    }

    public override void SetBackColor(Color color, bool recursive = false)
    {
        // When recursive, the blocks to search start with the function block's parents. The
        // label's own block goes first and the function block last, but only if the own block is
        // not already in that list.
        List<DesignBlock> blocks = new List<DesignBlock>();
        if (recursive)
        {
            blocks.AddRange((IEnumerable<DesignBlock>)Connector.FunctionBlock.GetParents());
        }
        if (!blocks.Contains(mParent.Parent))
        {
            blocks.Insert(0, mParent.Parent);
            blocks.Add((DesignBlock)Connector.FunctionBlock);
        }
        foreach (DesignBlock item in blocks)
        {
            // Each block looks up its own label for the same connector and target, and blocks
            // without one are skipped. Assigning through Settings.BackColor keeps the
            // transparent-to-default rule.
            JumpLabelBase jumpLabel = item.GetJumpLabel(Connector, Target);
            if (jumpLabel != null)
            {
                jumpLabel.Settings.BackColor = color;
            }
        }
    }

    public override void SetForeColor(Color color, bool recursive = false)
    {
        // The block list is built the same way as in SetBackColor.
        List<DesignBlock> blocks = new List<DesignBlock>();
        if (recursive)
        {
            blocks.AddRange((IEnumerable<DesignBlock>)Connector.FunctionBlock.GetParents());
        }
        if (!blocks.Contains(mParent.Parent))
        {
            blocks.Insert(0, mParent.Parent);
            blocks.Add((DesignBlock)Connector.FunctionBlock);
        }
        foreach (DesignBlock item in blocks)
        {
            JumpLabelBase jumpLabel = item.GetJumpLabel(Connector, Target);
            if (jumpLabel != null)
            {
                jumpLabel.Settings.ForeColor = color;
            }
        }
    }

    /// <summary>
    /// Clone keeps the original's location rather than resetting it.
    /// </summary>
    public void Clone(SettingsJumpLabel original)
    {
        CopyFrom(original);
    }

    internal void CopyFrom(SettingsJumpLabel original, bool resetLocation = false)
    {
        mBackColor = original.BackColor;
        mForeColor = original.ForeColor;
        // With resetLocation the copy moves to the origin but keeps the original's size; for
        // example, an original at (40,20) sized 80x30 gives bounds (0,0,80,30).
        mLocation = (resetLocation ? PointF.Empty : original.Location);
        PointF location = mLocation;
        RectangleF bounds = original.Bounds;
        mBounds = new RectangleF(location, bounds.Size);
        // The original's control points are taken only when the location is kept and this instance
        // has none yet, so existing points are never overwritten.
        if (!resetLocation && mControlPoints == null)
        {
            mControlPoints = original.ControlPoints;
        }
    }
}
