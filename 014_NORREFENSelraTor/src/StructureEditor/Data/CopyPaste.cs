/*
 * Holds one copy or cut of design items and decides which containers may receive it. A copy is
 * pasted into the object's own Elements at once, with jump label references filled. A cut leaves
 * the items where they are and only records them and their containers, which CanPaste then checks.
 * Any wizard properties are set on Elements last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.StructureEditor.Data
{
	public class CopyPaste
	{
		#region Constructors -----------------------------------------------------------------

		public CopyPaste(bool cut, SelraTorContainer parent, IEnumerable<DesignItem> designItems, IReadOnlyDictionary<string, object> wizardProperties)
		{
			Cut = cut;

			this.Parent = parent ?? throw new ArgumentException("parent");
			this.DesignItems = designItems ?? throw new ArgumentException("designItems");

			// The constructor stores no copies of the cut items; CutOutDesignItems collects what
			// GetDesignItems returns for each one.
			if (!Cut)
				Elements.PasteDesignItems(DesignItems, null, PasteMode.Insert, fillJumpLabelReference: true);
			else
			{
				foreach (var designItem in DesignItems)
					cutOutDesignItems.AddRange(SelraTorElements.GetDesignItems(designItem));

				// Gathers every cut container and each container GetContainers gives for it,
				// skipping duplicates, so CanPaste can refuse all of them as targets.
				foreach (var continer in DesignItems.OfType<SelraTorContainer>())
				{
					if (!containers.Contains(continer))
						containers.Add(continer);

					foreach (var innerContiner in continer.GetContainers())
						if (!containers.Contains(innerContiner))
							containers.Add(innerContiner);
				}
			}

			// A null dictionary skips this step.
			if (wizardProperties != null)
				foreach (var wizardProperty in wizardProperties)
					Elements.SetWizardProperty(wizardProperty.Key, wizardProperty.Value);
		}

		#endregion

		#region Properties and indexers ------------------------------------------------------

		private readonly List<SelraTorContainer> containers = new List<SelraTorContainer>();

		public IEnumerable<DesignItem> DesignItems { get; }
		public SelraTorContainer Parent { get; }

		public bool Cut { get; }

		public SelraTorElements Elements { get; } = new SelraTorElements();
		public IList<SelraTorVariable> Links { get; } = new List<SelraTorVariable>();

		private readonly List<DesignItem> cutOutDesignItems = new List<DesignItem>();

		public IReadOnlyList<DesignItem> CutOutDesignItems => cutOutDesignItems;

		public bool Processing { get; set; }

		#endregion

		#region Methods ----------------------------------------------------------------------

		/// <summary>
		/// Returns false when there are no items. A copy fits any container. A cut fits only a
		/// container with the same Elements as Parent that is neither the first item's parent nor
		/// one of the recorded containers.
		/// </summary>
		public bool CanPaste(SelraTorContainer container)
		{
			if (container == null)
				throw new ArgumentException("container");

			var result = false;
			var cut = false;
			var otherElements = false;
			var sameContainer = false;

			if (DesignItems.Any())
			{
				cut = Cut;

				if (!cut)
					result = true;
				else
				{
					otherElements = Parent.Elements != container.Elements;

					if (otherElements)
						result = false;
					else
					{
						// Only the first item's parent is compared.
						sameContainer = DesignItems.First().Parent == container;

						if (sameContainer)
							result = false;
						else if (containers.Contains(container))
							result = false;
						else
							result = true;
					}
				}
			}
			else
				result = false;

			return result;
		}
		#endregion
	}
}
