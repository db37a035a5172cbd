using Sce.PlayStation.Core.Graphics;

/// <summary>
/// テクスチャの取得インターフェース
/// </summary>
public interface ITexture {
    /// <summary>
    /// テクスチャの取得
    /// </summary>
    /// <returns>テクスチャ</returns>
    Texture2D Texture();
}
