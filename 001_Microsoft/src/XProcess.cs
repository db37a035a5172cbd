/// <summary>
/// Runs a per-frame step through two child sets. OnProcess is called only when the foreground
/// serial set is empty. Then the foreground set advances and the background parallel set steps all
/// its tasks. Drawing goes background, foreground, then base. Neither set exits by itself, and
/// OnDelete deletes both.
/// </summary>
public abstract class XProcess : XTask {
    //! ゲームプロセス
    private XParallelTaskSet mBGQ;
    private XSerialTaskSet mFGQ;

    public XProcess() {
        mBGQ = new XParallelTaskSet( false );
        mFGQ = new XSerialTaskSet( false );
    }
    protected override void OnDelete() {
        mFGQ.Delete();
        mBGQ.Delete();
    }

    //! プロセス通信用のFGとBG
    public XSerialTaskSet FGQ() {
        return mFGQ;
    }
    public XParallelTaskSet BGQ() {
        return mBGQ;
    }
    public XSerialTaskSet FG {
        get {
            return mFGQ;
        }
    }
    public XParallelTaskSet BG {
        get {
            return mBGQ;
        }
    }

    //! プロセス
    protected abstract void OnProcess();
    protected override void OnTask() {
        if( mFGQ.Count == 0 ) {
            OnProcess();
        }
        mFGQ.Task();
        mBGQ.Task();
    }
    //! 描画
    protected override void OnDraw() {
        mBGQ.Draw();
        mFGQ.Draw();

        base.OnDraw();
    }
}
