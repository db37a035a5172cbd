/*
 * Three stick dead-zone modes: none, independent axes, circular.
 */
namespace Microsoft.Xna.Framework.Input {
	public enum GamePadDeadZone {
		None,
		IndependentAxes,
		Circular
	}
}
