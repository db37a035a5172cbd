/*
 * Returns one Cue per name from a static dictionary shared by all sound banks, so equal names
 * always give the same instance.
 */
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Audio {
    public class SoundBank {
        static Dictionary<string, Cue> sMap = new Dictionary<string, Cue>();
        public SoundBank( AudioEngine audioEngine, string filename ) {
        }
        public Cue GetCue( string name ) {
            if( !sMap.ContainsKey( name ) ) {
                sMap[name] = new Cue();
            }
            return sMap[name];
        }
    }
}
