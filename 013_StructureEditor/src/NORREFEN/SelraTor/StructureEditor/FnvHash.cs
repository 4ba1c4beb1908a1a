/*
 * Computes a 32-bit FNV-1a hash over a string's UTF-16 characters, and declares the editor's four
 * view kinds.
 */
using System.Windows.Forms;

internal sealed class FnvHash
{
	internal static uint ComputeHash(string s)
	{
		uint result = default(uint);
		// A null string hashes to zero.
		if (s != null)
		{
			result = 2166136261u;
			for (int index = 0; index < s.Length; index++)
			{
				result = (s[index] ^ result) * 16777619u;
			}
		}
		return result;
	}
}
namespace NORREFEN.SelraTor.StructureEditor
{
	internal enum View
	{
		Diagram,
		List,
		Notes,
		Tasks
	}
}
