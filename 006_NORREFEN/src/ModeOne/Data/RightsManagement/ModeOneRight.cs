using System;

namespace NORREFEN.ModeOne.Data.RightsManagement
{
	[Serializable]
	public class ModeOneRight : IComparable
	{
		#region Member
		#region Private

		private string mDescription;
		private string mRightName;
		private string mSourceName;

		#endregion
		#endregion


		#region Constructor
		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="ModeOneRight"/>-Klasse
		/// </summary>
		/// <param name="sourceName">Die Herkunft des Rechts (das bedeutet, zu welcher Ressource und somit zu welchem Modul und welcher Komponente es gehört).</param>
		/// <param name="rightName">Der Name des Rechts. Darüber wird das Recht im Modul und im Administrationsanwendung identifiziert.</param>
		public ModeOneRight(string sourceName, string rightName)
		{
			this.mSourceName = sourceName;
			this.mRightName = rightName;
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="ModeOneRight"/>-Klasse
		/// </summary>
		/// <param name="sourceName">Die Herkunft des Rechts (das bedeutet, zu welcher Resource und somit zu welchem Modul und welcher Komponente es gehört).</param>
		/// <param name="rightName">Der Name des Rechts. Darüber wird das Recht im Modul und im Administrationsanwendung identifiziert.</param>
		/// <param name="description">Die Beschreibung des Rechts mit seinem Sinn: dieser Text taucht auch im Administrationsanwendung auf.</param>
		public ModeOneRight(string sourceName, string rightName, string description)
		{
			this.mSourceName = sourceName;
			this.mRightName = rightName;
			this.mDescription = description;
		}
		#endregion


		#region Properties
		/// <summary>
		/// Ruft die Beschreibung des Rechts mit seinem Sinn ab
		/// </summary>
		public string Description
		{
			get
			{
				return this.mDescription;
			}
		}

		/// <summary>
		/// Ruft den Namen des Rechts ab. Darüber wird das Recht im Modul und im Administrationsanwendung identifiziert.
		/// </summary>
		public string RightName
		{
			get
			{
				return this.mRightName;
			}
		}

		/// <summary>
		/// Ruft die Herkunft des Rechts fer, das bedeutet, zu welcher Resource und somit zu welchem Modul und welcher Komponente es gehört
		/// </summary>
		public string SourceName
		{
			get
			{
				return this.mSourceName;
			}
		}
		#endregion


		#region IComparable-Member
		public int CompareTo(object obj)
		{
			if (obj == null)
			{
				return 1;
			}
			if (obj.GetType() != typeof(ModeOneRight))
			{
				return 1;
			}

			ModeOneRight Other = (ModeOneRight)obj;

			return string.Compare(this.SourceName + this.RightName, Other.SourceName + Other.RightName);
		}
		#endregion


		#region Object overrides

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (obj.GetType() != typeof(ModeOneRight))
			{
				return false;
			}

			ModeOneRight Other = (ModeOneRight)obj;

			return (string.Compare(this.SourceName + this.RightName, Other.SourceName + Other.RightName) == 0);
		}

		public override int GetHashCode()
		{
			return StringComparer.CurrentCulture.GetHashCode(this.SourceName + this.RightName);
		}
		#endregion
	}
}
