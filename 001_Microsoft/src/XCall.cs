//! 新基盤


//! 関数をタスクとして実行
public class XCall : XTask {
    //! 関数インターフェース
    public delegate void Callback();

    //! 実行関数
    private Callback mFunc;
    /// <summary>
    /// Defaults to true, so the single-argument constructor runs the callback once and then exits.
    /// </summary>
    private bool mOnce = true;      // 一回実行で終了するか

    /// <summary>
    /// With once false the callback runs on every step and the task never exits on its own.
    /// </summary>
    public XCall( Callback func, bool once ) {
        mFunc = func;
        mOnce = once;
    }

    //! 実行関数の設定
    public XCall( Callback func ) {
        mFunc = func;
    }
    //! タスク実行
    protected override void OnTask() {
        mFunc();        // 関数を実行
        if( mOnce ) {
            Exit();         // タスクを終了
        }
    }
}

//! 引数あり関数を実行
public class XCall<T1> : XTask {
    public delegate void Callback( T1 v1 );

    private Callback mFunc;
    private T1 mArg1;

    /// <summary>
    /// The argument variants always exit after a single call, with no repeat option.
    /// </summary>
    public XCall( Callback func, T1 arg1 ) {
        mFunc = func;
        mArg1 = arg1;
    }
    protected override void OnTask() {
        mFunc( mArg1 );
        Exit();
    }
}

public class XCall<T1, T2> : XTask {
    public delegate void Callback( T1 v1, T2 v2 );

    private Callback mFunc;
    private T1 mArg1;
    private T2 mArg2;

    public XCall( Callback func, T1 arg1, T2 arg2 ) {
        mFunc = func;
        mArg1 = arg1;
        mArg2 = arg2;
    }
    protected override void OnTask() {
        mFunc( mArg1, mArg2 );
        Exit();
    }
}

public class XCall<T1, T2, T3> : XTask {
    public delegate void Callback( T1 v1, T2 v2, T3 v3 );

    private Callback mFunc;
    private T1 mArg1;
    private T2 mArg2;
    private T3 mArg3;

    public XCall( Callback func, T1 arg1, T2 arg2, T3 arg3 ) {
        mFunc = func;
        mArg1 = arg1;
        mArg2 = arg2;
        mArg3 = arg3;
    }
    protected override void OnTask() {
        mFunc( mArg1, mArg2, mArg3 );
        Exit();
    }
}
