/*
 * Models a cue whose IsPlaying and IsPaused always return false and whose Pause, Play, Resume and
 * Stop have empty bodies.
 */
namespace Microsoft.Xna.Framework.Audio {
    public class Cue {
        public bool IsPlaying {
            get {
                return false;
            }
        }
        public bool IsPaused {
            get {
                return false;
            }
        }

        public void Pause() {
        }
        public void Play() {
        }
        public void Resume() {
        }
        public void Stop( AudioStopOptions options ) {
        }
    }
}
