/// <summary>
/// Lists the two directions a compression step can run: compress or decompress.
/// </summary>
public enum CompressionMode {
    Compress,
    Decompress
}
