using System.Collections.Generic;
using Infragistics.Win.UltraWinExplorerBar;

namespace NORREFEN.ModeOne.Data.Interfaces
{
    /// <summary>
    /// The explorer bar of the MODEone host (<see cref="IModeOneMain.ExplorerBar"/>): the modules add their
    /// groups and items to it, each at a position; lower positions come first.
    /// </summary>
    public class ModeOneExplorerBar : UltraExplorerBar
    {
        private readonly Dictionary<object, int> positions = new Dictionary<object, int>();

        /// <summary>
        /// Adds a group at its position. When a group with the same key is already there, that group is handed
        /// back instead, so modules can share it.
        /// </summary>
        public void AddGroup(ref UltraExplorerBarGroup group, int position)
        {
            if (Groups.Exists(group.Key))
            {
                group = Groups[group.Key];
                return;
            }

            int index = 0;
            while (index < Groups.Count && GetPosition(Groups[index]) <= position)
                index++;
            positions[group] = position;
            Groups.Insert(index, group);
        }

        /// <summary>
        /// Adds an item to a group at its position.
        /// </summary>
        public void AddItem(UltraExplorerBarItem item, UltraExplorerBarGroup group, int position)
        {
            int index = 0;
            while (index < group.Items.Count && GetPosition(group.Items[index]) <= position)
                index++;
            positions[item] = position;
            group.Items.Insert(index, item);
        }

        private int GetPosition(object groupOrItem)
        {
            int position;
            return positions.TryGetValue(groupOrItem, out position) ? position : int.MaxValue;
        }
    }
}
