/// <summary>
/// Preに処理を実行するタスク
/// </summary>
public interface IPreTask {
    /// <summary>
    /// Pre処理
    /// </summary>
    void PreTask();
}
