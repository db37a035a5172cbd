/*
 * Provides an audio category whose SetVolume has an empty body.
 */
namespace Microsoft.Xna.Framework.Audio {
    public class AudioCategory {
        public void SetVolume( float volume ) {
        }
    }
}
