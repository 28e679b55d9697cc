/*
 * Three cropping choices: from the left, the right, or both.
 */
namespace Plossum
{
	public enum Cropping
	{
		Left,
		Right,
		Both
	}
}
