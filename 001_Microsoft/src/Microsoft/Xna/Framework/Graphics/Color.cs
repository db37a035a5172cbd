/*
 * Stores an RGBA colour as four bytes. It can be built from bytes, from floats in 0 to 1, or from
 * another colour with a new alpha. ToVector4 converts it back to 0 to 1 floats.
 */
using Sce.PlayStation.Core;

namespace Microsoft.Xna.Framework.Graphics {
    public struct Color {

        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public Color( byte _r, byte _g, byte _b, byte _a ) {
            R = _r;
            G = _g;
            B = _b;
            A = _a;
        }

        /// <summary>
        /// Float channels are scaled by 255 and truncated, so 0.5 becomes 127 and ToVector4 gives
        /// back about 0.498.
        /// </summary>
        public Color( float _r, float _g, float _b, float _a ) {
            R = (byte)( _r * 255.0f );
            G = (byte)( _g * 255.0f );
            B = (byte)( _b * 255.0f );
            A = (byte)( _a * 255.0f );
        }

        public Color( Color color, float _a ) {
            R = color.R;
            G = color.G;
            B = color.B;
            A = (byte)( _a * 255.0f );
        }

        public static Color Black = new Color( 0x00, 0x00, 0x00, 0xff );
        public static Color White = new Color( 0xff, 0xff, 0xff, 0xff );
        public static Color Red = new Color( 0xff, 0x00, 0x00, 0xff );

        public Vector4 ToVector4() {
            return new Vector4( R / 255.0f, G / 255.0f, B / 255.0f, A / 255.0f );
        }
    }
}
