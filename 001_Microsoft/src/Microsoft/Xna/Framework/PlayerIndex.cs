/*
 * Names four player slots; One is value 0 and Four is 3.
 */
namespace Microsoft.Xna.Framework {
	public enum PlayerIndex {
		One,
		Two,
		Three,
		Four
	}
}
