/*
 * Runs a callback on a thread-pool thread while a task tracks it. On its first step the task
 * queues the work and advances its phase. On each later step it calls Exit once the worker has set
 * the finished flag after OnThread returns, so the task ends only on a step after the work
 * completes. Each XBGCall variant stores a callback and zero to three arguments at construction
 * and invokes them from OnThread, off the thread that steps tasks.
 */
using System.Threading;

public abstract class XThread : XTask {
    private Thread mThread;
    /// <summary>
    /// 0 means the work is not yet queued, 1 means waiting for the worker to finish.
    /// </summary>
    private uint mPhase;

    private bool mExit;

    protected override void OnTask() {
        switch( mPhase ) {
        case 0:
            // mPhase advances right after queuing, so the work is queued only once however often
            // the task is stepped.
            ThreadPool.QueueUserWorkItem( new WaitCallback( ThreadProc ) );
            // ThreadPool速いよー！
            ++mPhase;
            break;
        case 1:
            if( mExit ) {
                Exit();
            }
            break;
        }
    }

    private void ThreadProc( object state ) {
        OnThread();
        // Set only after OnThread returns, which is what phase 1 polls.
        mExit = true;
    }

    //! スレッドで実行する処理
    protected abstract void OnThread();
}

//! スレッドで関数を実行する
public class XBGCall : XThread {
    //! 関数インターフェース
    public delegate void Callback();

    private Callback mFunc;

    //! 実行関数の設定
    public XBGCall( Callback func ) {
        mFunc = func;
    }
    //! スレッドで実行
    protected override void OnThread() {
        mFunc();
    }
}

//! スレッドで引数あり関数を実行
public class XBGCall<T1> : XThread {
    public delegate void Callback( T1 v1 );

    private Callback mFunc;
    private T1 mArg1;

    /// <summary>
    /// Arguments are captured here, so later changes to the caller's variables do not reach the
    /// callback.
    /// </summary>
    public XBGCall( Callback func, T1 arg1 ) {
        mFunc = func;
        mArg1 = arg1;
    }
    protected override void OnThread() {
        mFunc( mArg1 );
    }
}

public class XBGCall<T1, T2> : XThread {
    public delegate void Callback( T1 v1, T2 v2 );

    private Callback mFunc;
    private T1 mArg1;
    private T2 mArg2;

    public XBGCall( Callback func, T1 arg1, T2 arg2 ) {
        mFunc = func;
        mArg1 = arg1;
        mArg2 = arg2;
    }
    protected override void OnThread() {
        mFunc( mArg1, mArg2 );
    }
}

public class XBGCall<T1, T2, T3> : XThread {
    public delegate void Callback( T1 v1, T2 v2, T3 v3 );

    private Callback mFunc;
    private T1 mArg1;
    private T2 mArg2;
    private T3 mArg3;

    public XBGCall( Callback func, T1 arg1, T2 arg2, T3 arg3 ) {
        mFunc = func;
        mArg1 = arg1;
        mArg2 = arg2;
        mArg3 = arg3;
    }
    protected override void OnThread() {
        mFunc( mArg1, mArg2, mArg3 );
    }
}
