/*
 * Gives this namespace one internal class holding a private static integer.
 */
namespace Microsoft.Xna.Framework.Graphics
{
	internal class Graphics
	{
		private static int sDummy = 0;
	}
}
