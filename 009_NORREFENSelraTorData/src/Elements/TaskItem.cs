using System;
using System.ComponentModel;
using static System.Environment;

namespace NORREFEN.SelraTor.Data.Elements {

	/// <summary>
	/// Class defining task item.
	/// </summary>
	[Serializable()]
	public sealed class TaskItem : IEquatable<TaskItem> {

        #region Fields

        /// <summary>
        /// The creator is stamped from the current environment user, domain and machine when the
        /// instance is built. The field is readonly, so it cannot be changed afterwards.
        /// </summary>
        private readonly UserInformation mCreatedBy = new UserInformation(UserName, UserDomainName, MachineName);
		private UserInformation mDoneBy;
		private string mDescription;

        #endregion

        #region Properties

        /// Task was created by.
        /// <returns>The creator information.</returns>
        public UserInformation CreatedBy {
            get { return mCreatedBy; }
        }

        /// Gets the information who handled this task or nil if not done yet.
        /// <returns>The done by information.</returns>
		public UserInformation DoneBy {
			get { return mDoneBy; }
		}

		/// Indicates whether the task was done.
		/// <returns>true if the task was closed.</returns>
		public bool Done {
			// Done comes only from DoneBy, so there is no separate flag to keep in step.
			get { return mDoneBy != null; }
		}

		/// Gets or sets the task description.
		public string Description {
			get { return mDescription; }
			set {
				mDescription = value?.Trim();
			}
		}
        #endregion

        #region Initializers

		/// Initialize new instance of the TaskItem class.
		/// <param name="description">The task item.</param>
		public TaskItem(string description) {
			Description = description;
		}

        #endregion

		#region Useful methods

		/// Mark task as done.
		public void MarkAsDone() {
			// The first call wins. Later calls keep the original DoneBy and its timestamp.
			bool exists = mDoneBy != null;

			// do not allow the same setup
			if (exists) return;

			// set done by
			mDoneBy = new UserInformation(UserName, UserDomainName, MachineName);
		}

        #endregion

        #region Overrides

		/// <summary>
		/// Returns a hashcode for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
		/// </returns>
		public override int GetHashCode() {
			int hashCode = -599588856;
			hashCode = (hashCode * -1521134295) + CreatedBy.GetHashCode();
			hashCode = (hashCode * -1521134295) + (DoneBy == null ? 0 : DoneBy.GetHashCode());
			hashCode = (hashCode * -1521134295) + (Description == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Description));
            hashCode = (hashCode * -1521134295) + Done.GetHashCode();
			return hashCode;
		}

		/// <summary>
		/// Determines whether this instance and a specified object, which must also be a TaskItem object, have the same value.
		/// </summary>
		/// <param name="obj">An System.Object to compare to this instance.</param>
		/// <returns>
		///    true if obj is a TaskItem and its value is the same as this instance; otherwise, false.
		/// </returns>
		public override bool Equals(object obj) {
			return Equals(obj as TaskItem);
		}

        /// <summary>
        /// Determines whether this instance and a specified object, which must also be a TaskItem object, have the same value.
        /// </summary>
        /// <param name="other">A TaskItem to compare to this instance.</param>
        /// <returns>
        ///    true if other is a TaskItem and its value is the same as this instance; otherwise, false.
        /// </returns>
        public bool Equals(TaskItem other) {
			// CreatedBy and DoneBy are compared by reference, because UserInformation does not
			// overload ==. Two null DoneBy values count as equal. Description is compared ignoring
			// case.
			return other != null &&
					CreatedBy == other.CreatedBy &&
					DoneBy == other.DoneBy &&
					Done == other.Done &&
					0 == string.Compare(Description, other.Description, StringComparison.OrdinalIgnoreCase);
		}

        #endregion
    }
}
