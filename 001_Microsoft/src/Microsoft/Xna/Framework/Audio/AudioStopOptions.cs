namespace Microsoft.Xna.Framework.Audio {
	/// <summary>
	/// Specifies how to stop the currently playing audio.
	/// </summary>
	public enum AudioStopOptions {
		/// <summary>
		/// Stop as authored.
		/// </summary>
		AsAuthored,

		/// <summary>
		/// Stop immediately.
		/// </summary>
		Immediate
	}
}
