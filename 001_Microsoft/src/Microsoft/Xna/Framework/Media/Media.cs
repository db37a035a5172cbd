/*
 * Gives this namespace one internal class holding a private static integer.
 */
namespace Microsoft.Xna.Framework.Media
{
	internal class Media
	{
		private static int sDummy = 0;
	}
}
