/*
 * Sorts tree nodes by the string in each node's Override.Tag, ignoring case under the invariant
 * culture, through one shared Default instance.
 */
using System.Collections;
using System.Globalization;
using Infragistics.Win.UltraWinTree;

internal sealed class NodeTagComparer : IComparer
{
    private static readonly CaseInsensitiveComparer tagComparer = new CaseInsensitiveComparer(CultureInfo.InvariantCulture);
    private NodeTagComparer()
    {
    }
    public int Compare(object x, object y)
    {
        UltraTreeNode xNode = x as UltraTreeNode;
        UltraTreeNode yNode = y as UltraTreeNode;
        int result;
        // If either argument is not an UltraTreeNode, the result is 0 (equal) and no exception is
        // thrown.
        if (xNode != null)
        {
            if (yNode != null)
            {
                result = CompareNodesByIndexTag(xNode, yNode);
                return result;
            }
        }
        result = 0;
        return result;
    }
    static NodeTagComparer()
    {
        NodeTagComparer.Default = new NodeTagComparer();
    }
    private static int CompareNodesByIndexTag(UltraTreeNode node1, UltraTreeNode node2)
    {
        // A tag that is not a string throws InvalidCastException here, and tags that differ only
        // in case, such as "Abc" and "ABC", compare as 0.
        return tagComparer.Compare((string)node1.Override.Tag, (string)node2.Override.Tag);
    }
    public static NodeTagComparer Default
    {
        get;
    }
}
