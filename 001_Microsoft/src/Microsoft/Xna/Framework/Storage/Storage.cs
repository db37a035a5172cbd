/*
 * Gives this namespace one internal class holding a private static integer.
 */
namespace Microsoft.Xna.Framework.Storage
{
	internal class Storage
	{
		private static int sDummy = 0;
	}
}
