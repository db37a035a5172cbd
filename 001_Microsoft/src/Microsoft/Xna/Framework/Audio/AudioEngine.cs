/*
 * Hands out audio categories by name from one static dictionary shared by every engine, creating
 * each on first request. The constructor and Update have empty bodies.
 */
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Audio {
    public class AudioEngine {
        //! システムカテゴリ
        static Dictionary<string, AudioCategory> sMap = new Dictionary<string, AudioCategory>();
        public AudioEngine( string settingsFile ) {
        }
        public AudioCategory GetCategory( string name ) {
            if( !sMap.ContainsKey( name ) ) {
                sMap[name] = new AudioCategory();
            }
            return sMap[name];
        }

        public void Update() {
        }
    }
}
