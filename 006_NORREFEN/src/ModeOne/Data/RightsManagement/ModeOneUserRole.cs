using System;

namespace NORREFEN.ModeOne.Data.RightsManagement
{
	/// <summary>
	/// Eine Benutzerrolle, die einem <see cref="ModeOneUser"/> zugeordnet wird (ModeOneUser hält sie in seiner
	/// Liste der zugeordneten Rollen und wird mit ihr serialisiert)
	/// </summary>
	[Serializable]
	public class ModeOneUserRole
	{
	}
}
