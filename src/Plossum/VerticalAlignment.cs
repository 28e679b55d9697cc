/*
 * Three vertical alignments: top, bottom and middle.
 */
namespace Plossum
{
	public enum VerticalAlignment
	{
		Top,
		Bottom,
		Middle
	}
}
