/*
 * Gives this namespace one internal class holding a private static integer.
 */
namespace Microsoft.Xna.Framework.GamerServices
{
	internal class GamerServices
	{
		private static int sDummy = 0;
	}
}
