/*
 * Line offset choices Centered, Inner and Outer; Centered is 0 and the default.
 */
namespace SeltaVex
{
	public enum LineOffset
	{
		Centered,
		Inner,
		Outer
	}
}
