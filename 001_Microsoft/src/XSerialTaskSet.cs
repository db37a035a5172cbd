//! タスクセット
public class XSerialTaskSet : XTaskSet {
    public XSerialTaskSet( bool exit )
        : base( exit ) {
    }
    public XSerialTaskSet()
        : this( false ) {
    }

    /// <summary>
    /// Steps only the first child that is not suspended; if it still runs afterwards the pass
    /// stops, and if it exited it is removed and the next child runs in the same call.
    /// </summary>
    protected override void OnTask() {
        XTask task;
        for( task = mFirst; task != null; ) {
            // 全プロセスを実行
            XTask next = task.Next;
            if( task.Status == STATUS.RUN ) {
                task.Task();
            }

            switch( task.Status ) {
            case STATUS.RUN:
                return;
            case STATUS.EXIT:
                Remove( task );
                task.Delete();
                task = next;
                break;
            case STATUS.SUSPEND:
                task = next;
                break;
            }
        }
    }
    /// <summary>
    /// Only the head child is drawn.
    /// </summary>
    protected override void OnDraw() {
        if( mFirst != null ) {
            mFirst.Draw();
        }
    }
}
