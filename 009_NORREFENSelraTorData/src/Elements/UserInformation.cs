using System;

namespace NORREFEN.SelraTor.Data.Elements {
	/// <summary>
	/// This is a stamp of user, domain and machine plus the local time it was made. All fields are
	/// readonly, and the constructor is internal, so stamps are created only inside this assembly.
	/// </summary>
	[Serializable()]
	public sealed class UserInformation : IEquatable<UserInformation> {

        #region Fields

        private readonly string mUsername;
		private readonly string mDomain;
		private readonly string mMachineName;
		/// <summary>
		/// This is local time from DateTime.Now and is taken once, at construction.
		/// </summary>
		private readonly DateTime mCreated;

        #endregion

        #region Properties

        /// Get username.
        /// <returns>The username.</returns>
        public string Username {
            get { return mUsername; }
        }

        /// Usermame domain.
        /// <returns>The domain</returns>
        public string Domain {
            get { return mDomain; }
        }

        /// Defines machine name.
        /// <returns>The machine information.</returns>
        public string MachineName {
            get { return mMachineName; }
        }

        /// Created time.
        /// <returns>The creation time.</returns>
        public DateTime Created {
            get { return mCreated; }
        }

        #endregion

        #region Initializers

        /// Initialize a new instance of the UserInformation class.
        /// <param name="userName">Login name of the user.</param>
        /// <param name="domain">Windows domain the user is in.</param>
        /// <param name="machineName">Computer name of the current machine.</param>
        internal UserInformation(string userName, string domain, string machineName) {
			// Null inputs stay null, while other inputs lose surrounding blanks.
			mUsername = userName?.Trim();
			mDomain = domain?.Trim();
			mMachineName = machineName?.Trim();
            // Equals includes this timestamp. Two stamps for the same user and machine made at
            // different moments are therefore not equal.
            mCreated = DateTime.Now;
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
			int hashCode = -1879587102;
			hashCode = (hashCode * -1521134295) + Created.GetHashCode();
			// Domain, machine and user name use the same case-insensitive ordinal rule as Equals,
			// so the hash and Equals agree.
			hashCode = (hashCode * -1521134295) + StringComparer.OrdinalIgnoreCase.GetHashCode(Domain);
			hashCode = (hashCode * -1521134295) + StringComparer.OrdinalIgnoreCase.GetHashCode(MachineName);
			hashCode = (hashCode * -1521134295) + StringComparer.OrdinalIgnoreCase.GetHashCode(Username);
			return hashCode;
		}

		/// <summary>
		/// Determines whether this instance and a specified object, which must also be a UserInformation object, have the same value.
		/// </summary>
		/// <param name="obj">An System.Object to compare to this instance.</param>
		/// <returns>
		///    true if obj is a UserInformation and its value is the same as this instance; otherwise, false.
		/// </returns>
		public override bool Equals(object obj) {
			return Equals(obj as UserInformation);
		}

        /// <summary>
        /// Determines whether this instance and a specified object, which must also be a UserInformation object, have the same value.
        /// </summary>
        /// <param name="other">A UserInformation to compare to this instance.</param>
        /// <returns>
        ///    true if other is a UserInformation and its value is the same as this instance; otherwise, false.
        /// </returns>
        public bool Equals(UserInformation other) {
			// Names match ignoring case, but Created must match exactly. DateTime == compares
			// ticks only and ignores Kind.
			return other != null &&
						0 == string.Compare(Username, other.Username, StringComparison.OrdinalIgnoreCase) &&
						0 == string.Compare(Domain, other.Domain, StringComparison.OrdinalIgnoreCase) &&
						0 == string.Compare(MachineName, other.MachineName, StringComparison.OrdinalIgnoreCase) &&
						Created == other.Created;
		}

        #endregion
    }
}
