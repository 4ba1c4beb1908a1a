using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using NORREFEN.Helper;
using System.Security.Cryptography;
using System.Diagnostics.CodeAnalysis;


namespace NORREFEN.ModeOne.Data.RightsManagement
{
	[Serializable]
	public class ModeOneUser : IComparable
	{
		#region Member
		#region Private

		private const string CryptKey = "PLACEHOLDER_CRYPT_KEY_24";

		private bool mActive = true;
		private string mDescription = string.Empty;
		private string mEmail = string.Empty;
		private string mFirstName = string.Empty;
		private bool mHasLockingDate = false;
		private string mLastName = string.Empty;
		private DateTime mLockingDate = DateTime.Today;
		private string mName = string.Empty;
		private int mNo = 0;
		private string mPassword = string.Empty;
		private string mPhone = string.Empty;
		private bool mUserCantChangePassword = false;
		private bool mUserMustChangePassword = true;
		private bool mWasChanged = false;
		private Collection<ModeOneRight> AddedRights = new Collection<ModeOneRight>();
		private Collection<ModeOneUserRole> AddedRoles = new Collection<ModeOneUserRole>();

		#endregion
		#region Public

		public Collection<String> NamesOfAddedRoles = new Collection<string>();

		#endregion
		#endregion


		#region Constructor
		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="ModeOneUser"/>-Klasse
		/// </summary>
		public ModeOneUser()
		{
		}
		#endregion


		#region Properties
		/// <summary>
		/// Ruft ab oder legt fest, ob der Benutzer aktiv ist oder nicht
		/// </summary>
		public bool Active
		{
			get
			{
				if (this.HasLockingDate && this.mActive)
				{
					if (this.LockingDate < DateTime.Now)
					{
						this.mActive = false;
						this.mHasLockingDate = false;
						this.mWasChanged = true;
					}
				}

				return this.mActive;
			}
			set
			{
				this.mActive = value;
				this.mWasChanged = true;
			}
		}

		/// <summary>
		/// Ruft die Beschreibung ab oder legt diese fest
		/// </summary>
		public string Description
		{
			get
			{
				return this.mDescription;
			}
			set
			{
				this.mDescription = value;
				this.mWasChanged = true;
			}
		}

		/// <summary>
		/// Ruft die E-Mail-Adresse des Benutzers ab oder legt diese fest
		/// </summary>
		public string Email
		{
			get
			{
				return this.mEmail;
			}
			set
			{
				this.mEmail = value;
				this.mWasChanged = true;
			}
		}

		/// <summary>
		/// Ruft den Vornamen des Benutzers ab oder legt diesen fest
		/// </summary>
		public string FirstName
		{
			get
			{
				return this.mFirstName;
			}
			set
			{
				this.mFirstName = value;
				this.mWasChanged = true;
			}
		}

		/// <summary>
		/// Ruft ab, ob das Benutzerkonto ein Sperrdatum hat oder dauerhaft ist. Bei Benutzerkonten mit einem Sperrdatum wird das Benutzerkonto gesperrt, sobald dieses erreicht ist. 
		/// </summary>
		public bool HasLockingDate
		{
			get
			{
				return mHasLockingDate;
			}
			set
			{
				mHasLockingDate = value;
				this.mWasChanged = true;
			}
		}

		/// <summary>
		/// Ruft den Nachnamen des Benutzers ab oder legt diesen fest
		/// </summary>
		public string LastName
		{
			get
			{
				return this.mLastName;
			}
			set
			{
				this.mLastName = value;
				this.mWasChanged = true;
			}
		}

		/// <summary>
		/// Ruft das Sperrdatum ab oder legt dieses fest. Bei Benutzerkonten mit einem Sperrdatum wird das Benutzerkonto gesperrt, sobald dieses erreicht ist.
		/// </summary>
		public DateTime LockingDate
		{
			get
			{
				return this.mLockingDate;
			}
			set
			{
				this.mLockingDate = value;
				this.mWasChanged = true;
			}
		}

		/// <summary>
		/// Ruft den Benutzernamen ab oder legt diesen fest
		/// </summary>
		public string Name
		{
			get
			{
				return this.mName;
			}
			set
			{
				this.mName = value;
				this.mWasChanged = true;
			}
		}

		/// <summary>
		/// Ruft die eindeutige Nummer des Benutzers ab oder legt diese fest
		/// </summary>
		public int No
		{
			get
			{
				return this.mNo;
			}
			set
			{
				this.mNo = value;
			}
		}

		/// <summary>
		/// Ruft das Passwort des Benutzers ab oder legt dieses fest
		/// </summary>
		public string Password
		{
			[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
			get
			{
				return this.mPassword;
			}
			set
			{
				try
				{
					CryptTripleDES.DecryptToString(value, CryptKey);
					this.mPassword = value;
				} catch (Exception Ex) when (Ex is CryptographicException || Ex is ArgumentException) // Mono reports a cipher text of a wrong length as ArgumentException
				{
					this.mPassword = CryptTripleDES.EncryptToString(value + '\x01' + value, CryptKey);
				}
				this.mWasChanged = true;
			}
		}

		/// <summary>
		/// Ruft die Telefonnummer des Benutzers ab oder legt diese fest
		/// </summary>
		public string Phone
		{
			get
			{
				return this.mPhone;
			}
			set
			{
				this.mPhone = value;
				this.mWasChanged = true;
			}
		}

		/// <summary>
		/// Ruft ab, ob der Benutzer sein Passwort ändern kann, oder nicht. 
		/// </summary>
		public bool UserCantChangePassword
		{
			get
			{
				return this.mUserCantChangePassword;
			}
			set
			{
				this.mUserCantChangePassword = value;
				this.mWasChanged = true;
			}
		}

		/// <summary>
		/// Ruft ab oder legt fest, ob der Benutzer sein Passwort bei der nächsten Anmeldung ändern muss
		/// </summary>
		public bool UserMustChangePassword
		{
			get
			{
				return this.mUserMustChangePassword;
			}
			set
			{
				this.mUserMustChangePassword = value;
				this.mWasChanged = true;
			}
		}

		/// <summary>
		/// Wurde der Benutzer geändert?
		/// </summary>
		public bool WasChanged
		{
			get
			{
				return this.mWasChanged;
			}
		}
		#endregion


		#region Internal-Methods
		internal static ModeOneUser FromLogin(string userAccount)
		{
			ModeOneUser Value;
			MemoryStream SerBin = null;
			BinaryFormatter Formatter;

			userAccount = CryptTripleDES.DecryptToString(userAccount, CryptKey);
			userAccount = userAccount.Replace("%20", " ");

			SerBin = new MemoryStream(Encoding.GetEncoding(1252).GetBytes(userAccount));

			try
			{
				Formatter = new BinaryFormatter();
				Formatter.Binder = new LoginSerializationBinder();
				Value = new ModeOneUser();
				SerBin.Position = 0L;
				Value = (ModeOneUser)Formatter.Deserialize(SerBin);
			} finally
			{
				if (SerBin != null)
				{
					SerBin.Close();
				}
			}

			return Value;
		}
		#endregion


		#region Private-Types
		/// <summary>
		/// Lässt beim Deserialisieren nur die Typen des Benutzerobjekts zu
		/// </summary>
		private sealed class LoginSerializationBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type Found = Type.GetType(typeName + ", " + assemblyName, false);

				if (Found == null || !IsAllowedType(Found))
				{
					throw new SerializationException("Type not allowed: " + typeName);
				}

				return Found;
			}

			private static bool IsAllowedType(Type type)
			{
				if (type.IsArray)
				{
					return IsAllowedType(type.GetElementType());
				}
				if (type.IsGenericType)
				{
					Type Definition = type.GetGenericTypeDefinition();
					if (Definition != typeof(Collection<>) && Definition != typeof(List<>) && Definition != typeof(Nullable<>))
					{
						return false;
					}
					foreach (Type Argument in type.GetGenericArguments())
					{
						if (!IsAllowedType(Argument))
						{
							return false;
						}
					}
					return true;
				}
				if (type.Assembly == typeof(ModeOneUser).Assembly)
				{
					return true;
				}

				return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime)
					|| type == typeof(decimal) || type == typeof(TimeSpan) || type == typeof(Guid);
			}
		}
		#endregion


		#region IComparable Member
		public int CompareTo(object obj)
		{
			if (obj == null)
			{
				return 1;
			}
			if (obj.GetType() != typeof(ModeOneUser))
			{
				return 1;
			}

			ModeOneUser Other = (ModeOneUser)obj;

			return string.Compare(this.Name, Other.Name);
		}
		#endregion


		#region Object overrides

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (obj.GetType() != typeof(ModeOneUser))
			{
				return false;
			}

			ModeOneUser Other = (ModeOneUser)obj;

			return (string.Compare(this.Name, Other.Name) == 0);
		}

		public override int GetHashCode()
		{
			return this.Name == null ? 0 : StringComparer.CurrentCulture.GetHashCode(this.Name);
		}
		#endregion
	}
}
