namespace Microsoft.Xna.Framework.Graphics {
	/// <summary>
	/// Specifies how a sprite is mirrored.
	/// </summary>
	public enum SpriteEffects {
		/// <summary>
		/// These values are bit flags and can be combined; both flips together give 257.
		/// </summary>
		None = 0,
		FlipHorizontally = 1,
		FlipVertically = 256
	}
}
