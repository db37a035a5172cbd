//! 並列実行タスク
public class XParallelTaskSet : XTaskSet {
    /// <summary>
    /// With exit true the set exits itself once its last child is removed.
    /// </summary>
    public XParallelTaskSet( bool exit )
        : base( exit ) {
    }
    public XParallelTaskSet()
        : this( false ) {
    }

    /// <summary>
    /// One pass over every child: RUN children step, EXIT children are unlinked and deleted,
    /// SUSPEND children are skipped.
    /// </summary>
    protected override void OnTask() {
        XTask task;
        for( task = mFirst; task != null; ) {
            // 全プロセスを実行
            switch( task.Status ) {
            case STATUS.RUN:
                task.Task();
                task = task.Next;
                break;
            case STATUS.EXIT:
                // 終了したやつは削除します
                XTask next = task.Next;
                Remove( task );
                task.Delete();
                task = next;
                break;
            case STATUS.SUSPEND:
                task = task.Next;
                break;
            }
        }
    }
    protected override void OnDraw() {
        for( XTask task = mFirst; task != null; task = task.Next ) {
            task.Draw();
        }
    }
}
