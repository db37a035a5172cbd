//! タスクセット
public abstract class XTaskSet : XTask {
    /// <summary>
    /// Children form a doubly linked list through each XTask's Prev and Next, and mCount tracks its
    /// length.
    /// </summary>
    protected uint mCount = 0;
    protected XTask mFirst = null;
    protected XTask mLast = null;

    //! 終了したら消滅する？
    private bool mExit = false;

    //! コンストラクタ
    public XTaskSet( bool exit ) {
        // When true, Remove calls Exit on this set as the count reaches zero.
        mExit = exit;
    }

    protected override void OnDelete() {
        // タスク列の削除
        Clear();
    }

    //! タスク実行関数
    # region TASK_MANAGE

    // タスク挿入
    public XTaskSet Insert( XTask task ) {
        // mCount++ tests the old count, so the first task becomes both head and tail; later tasks
        // go in front.
        if( mCount++ == 0 ) {
            mFirst = mLast = task;
        } else {
            task.Next = mFirst;
            mFirst.Prev = task;
            mFirst = task;
        }

        return this;
    }
    // タスク連結
    public XTaskSet Append( XTask task ) {
        // Adds at the tail; like Insert it expects a task whose Prev and Next are null, as Remove
        // leaves them, and it does not reset task.Next.
        if( mCount++ == 0 ) {
            mFirst = mLast = task;
        } else {
            mLast.Next = task;
            task.Prev = mLast;
            mLast = task;
        }
        return this;
    }
    /// <summary>
    /// Appends in argument order and returns this so calls can chain.
    /// </summary>
    public XTaskSet Append( XTask t1, XTask t2 ) {
        Append( t1 );
        Append( t2 );
        return this;
    }
    public XTaskSet Append( XTask t1, XTask t2, XTask t3 ) {
        Append( t1 );
        Append( t2 );
        Append( t3 );
        return this;
    }
    public XTaskSet Append( XTask t1, XTask t2, XTask t3, XTask t4 ) {
        Append( t1 );
        Append( t2 );
        Append( t3 );
        Append( t4 );
        return this;
    }

    //! タスク削除
    //! タスクの削除
    //! Child -> Parent
    public void Remove( XTask task ) {
        // Assumes the task belongs to this set; removing from an empty set wraps the unsigned
        // count. The removed task's Prev and Next links are cleared.
        if( --mCount == 0 ) {
            mFirst = mLast = null;

            // 子プロセスが全て終了したら自動終了
            if( mExit ) {
                Exit();
            }
        } else {
            // With the count still above zero, a head or tail task always has a neighbour that
            // becomes the new end.
            if( mFirst == task ) {
                mFirst = mFirst.Next;
                mFirst.Prev = null;
            } else if( mLast == task ) {
                mLast = mLast.Prev;
                mLast.Next = null;
            } else {
                task.Prev.Next = task.Next;
                task.Next.Prev = task.Prev;
            }
        }
        task.Prev = task.Next = null;
    }

    /// <summary>
    /// Deletes children without calling Remove, so the count drops straight to 0 and Exit is not
    /// triggered even when the exit flag is set.
    /// </summary>
    public void Clear() {
        for( XTask t = mFirst; t != null; t = t.Next ) {
            t.Delete();
        }

        mFirst = mLast = null;
        mCount = 0;
    }

    public uint Count {
        get {
            return mCount;
        }
    }

    /// <summary>
    /// 子プロセスが全て終了するまで待機
    /// </summary>
    public XTask CreateWaitEmptyTask() {
        // The returned task exits on the first step that finds this set empty; placed in a serial
        // set, it holds later tasks back until then.
        return new WaitEmptyTask( this );
    }
    private class WaitEmptyTask : XTask {
        XTaskSet mTaskSet;

        public WaitEmptyTask( XTaskSet taskSet ) {
            mTaskSet = taskSet;
        }
        protected override void OnTask() {
            if( mTaskSet.Count == 0 ) {
                Exit();
            }
        }
    }
    public XTask CreateClearTask() {
        // Returns a one-shot XCall that clears this set when it is stepped.
        return new XCall( Clear );
    }
    #endregion
}
