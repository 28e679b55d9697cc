/*
 * Four horizontal alignments: left, right, center and justified.
 */
namespace Plossum
{
	public enum Alignment
	{
		Left,
		Right,
		Center,
		Justified
	}
}
