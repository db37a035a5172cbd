//! なにもしないタスク
public class XNopTask : XTask {
    /// <summary>
    /// Never calls Exit itself, so it stays running until ended from outside.
    /// </summary>
    protected override void OnTask() {
    }
}
