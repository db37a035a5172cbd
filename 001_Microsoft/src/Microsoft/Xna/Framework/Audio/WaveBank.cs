/*
 * Provides two wave bank constructors with empty bodies that keep none of their arguments.
 */
namespace Microsoft.Xna.Framework.Audio {
    public class WaveBank {

        public WaveBank( AudioEngine audioEngine, string nonStreamingWaveBankFilename ) {
        }
        public WaveBank( AudioEngine audioEngine, string streamingWaveBankFilename, int offset, short packetsize ) {
        }

    }
}
