using System;

namespace NORREFEN.SelraTor.Data.Elements {
	/// <summary>
	/// Class defining informations about a person.
	/// </summary>
	[Serializable()]
	public sealed class PersonalData : IEquatable<PersonalData> {

        #region Fields

        /// <summary>
        /// Each field holds either null or a trimmed string, because the setters trim, so leading
        /// or trailing blanks never affect equality.
        /// </summary>
        private string mName;
        private string mCompany;
        private string mPhone;
        private string mEmail;
        private string mWebsite;

    #endregion

        #region Properties

        /// Name of the person.
        /// <returns>The name of the person.</returns>
        public string Name {
            get { return mName; }
            set {
				// A null value stays null and does not become empty. Equals treats null and an
				// empty string as different.
				mName = value?.Trim();
			}
		}

		/// Get or sets the company.
		/// <returns>The company.</returns>
		public string Company {
			get { return mCompany; }
			set {
				mCompany = value?.Trim();
			}
		}

		/// Get or sets the phone.
		/// <returns>The phone.</returns>
		public string Phone {
			get { return mPhone; }
			set {
				mPhone = value?.Trim();
			}
		}

		/// Get or sets the email.
		/// <returns>The email.</returns>
		public string Email {
			get { return mEmail; }
			set {
				mEmail = value?.Trim();
			}
		}

		/// Get or sets the website.
		/// <returns>The website.</returns>
		public string Website {
			get { return mWebsite; }
			set {
				mWebsite = value?.Trim();
			}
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
			int hashCode = 2027035114;
			// The hash uses the same case-insensitive ordinal rule as Equals, so instances that
			// compare equal get equal hashes. A null property adds 0. The hash follows mutable
			// properties, so changing one while the instance is a hash key leaves it filed under
			// the old hash.
			hashCode = (hashCode * -1521134295) + (Company == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Company));
			hashCode = (hashCode * -1521134295) + (Email == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Email));
			hashCode = (hashCode * -1521134295) + (Name == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Name));
			hashCode = (hashCode * -1521134295) + (Phone == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Phone));
			hashCode = (hashCode * -1521134295) + (Website == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Website));
			return hashCode;
		}

		/// <summary>
		/// Determines whether this instance and a specified object, which must also be a PersonalData object, have the same value.
		/// </summary>
		/// <param name="obj">An System.Object to compare to this instance.</param>
		/// <returns>
		///    true if obj is a PersonalData and its value is the same as this instance; otherwise, false.
		/// </returns>
		public override bool Equals(object obj) {
			return Equals(obj as PersonalData);
		}

        /// <summary>
        /// Determines whether this instance and a specified object, which must also be a PersonalData object, have the same value.
        /// </summary>
        /// <param name="other">A PersonalData to compare to this instance.</param>
        /// <returns>
        ///    true if other is a PersonalData and its value is the same as this instance; otherwise, false.
        /// </returns>
        public bool Equals(PersonalData other) {
			// All five properties must match, ignoring case. The comparison order here does not
			// need to follow the order used in GetHashCode.
			return other != null &&
					string.Compare(Name, other.Name, StringComparison.OrdinalIgnoreCase) == 0 &&
					string.Compare(Company, other.Company, StringComparison.OrdinalIgnoreCase) == 0 &&
					string.Compare(Phone, other.Phone, StringComparison.OrdinalIgnoreCase) == 0 &&
					string.Compare(Email, other.Email, StringComparison.OrdinalIgnoreCase) == 0 &&
					string.Compare(Website, other.Website, StringComparison.OrdinalIgnoreCase) == 0;
		}

        #endregion
    }
}
