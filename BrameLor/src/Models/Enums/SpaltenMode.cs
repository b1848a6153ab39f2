/*
 * Declares a two-value enumeration: FuenfSpalten and AlleSpalten.
 */
namespace BrameLor.Models.Enums
{
	public enum SpaltenMode
	{
		FuenfSpalten,
		AlleSpalten
	}
}
