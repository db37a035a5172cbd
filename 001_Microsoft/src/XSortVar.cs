/// <summary>
/// ソート用ID付きのローカル変数
/// </summary>
public struct XSortVar<T> {
    /// <summary>
    /// Payload sorted by key.
    /// </summary>
    public T val;
    public float key;
}
