/*
 * Two states a button can report: released or pressed.
 */
namespace Microsoft.Xna.Framework.Input {
	public enum ButtonState {
		Released,
		Pressed
	}
}
