/*
 * Declares empty Game and GraphicsDeviceManager types and a ContentManager that loads "name" from
 * /Application/resource/name.png with linear filtering and clamp-to-edge wrapping.
 */
using Sce.PlayStation.Core.Graphics;

namespace Microsoft.Xna.Framework {
    public class Game {
    }
    public class GraphicsDeviceManager {
    }

    public class ContentManager {
        public virtual Texture2D LoadTexture2D( string assetName ) {
            Texture2D tex = new Texture2D( "/Application/resource/" + assetName + ".png", false );
            tex.SetFilter( TextureFilterMode.Linear );
            tex.SetWrap( TextureWrapMode.ClampToEdge );
            return tex;
        }
    }
}
