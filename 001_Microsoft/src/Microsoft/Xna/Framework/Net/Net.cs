/*
 * Gives this namespace one internal class holding a private static integer.
 */
namespace Microsoft.Xna.Framework.Net
{
	internal class Net
	{
		private static int sDummy = 0;
	}
}
