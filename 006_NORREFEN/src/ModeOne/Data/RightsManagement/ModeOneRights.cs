/*
 * Keeps one process-wide static collection of rights, created empty, and exposes only how many it
 * currently holds.
 */
using System.Collections.ObjectModel;

namespace NORREFEN.ModeOne.Data.RightsManagement
{
	public static class ModeOneRights {

		#region Member
		#region Private

		private static Collection<ModeOneRight> mRights = new Collection<ModeOneRight>();
		#endregion
		#endregion


		#region Properties

		public static int Count
		{
			get
			{
				return mRights.Count;
			}
		}
		#endregion
	}
}
