/*
 * Drives a frame loop around one static main task. Update steps the task only while its status is
 * RUN and reports whether it did. Draw first calls every registered pre-draw task, then draws the
 * main task. Pre-tasks and pre-draw tasks keep themselves in static lists, added on construction
 * and removed by Delete or OnDelete. SetTask or the constructor must set the main task before
 * Update, Draw or Release runs.
 */
using System.Collections.Generic;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;

//! プリタスク
//! 毎フレーム処理する。ゲーム開始時実行される。
public class XPreTask {
    //! システムリスト
    private static List<IPreTask> sList = new List<IPreTask>();

    //! 追加
    private IPreTask mTask;
    public XPreTask( IPreTask task ) {
        mTask = task;
        sList.Add( task );
    }
    //! 削除
    public void Delete() {
        // After Delete mTask is null, so a second Delete removes nothing.
        sList.Remove( mTask );
        mTask = null;
    }

    //! 実行
    public static void Process() {
        // Runs in registration order; PreTask must not add or delete pre-tasks, since changing a
        // List during foreach throws.
        foreach( var v in sList ) {
            v.PreTask();
        }
    }
}

//! ドローコールタスク
//! Draw実行前に実行される
public abstract class XPreDrawTask : XTask {
    //! 描画用のタスクリスト
    private static List<XPreDrawTask> sTask = new List<XPreDrawTask>();

    /// <summary>
    /// Every instance registers itself here and stays listed until OnDelete.
    /// </summary>
    public XPreDrawTask() {
        sTask.Add( this );
    }
    protected override void OnDelete() {
        base.OnDelete();
        sTask.Remove( this );
    }
    /// <summary>
    /// Sealed and empty, so derived classes draw only through OnPreDraw, which PreDraw calls before
    /// the main task draws.
    /// </summary>
    protected sealed override void OnDraw() {
    }

    protected abstract void OnPreDraw();
    public static void PreDraw() {
        foreach( var v in sTask ) {
            v.OnPreDraw();
        }
    }
}

//----------------------------------------------------------------
// ループ関数
public class XLooper {
    private static XTask sTask;                 //!< メインタスク

    public static void Init() {
    }
    public static void Release() {
        sTask.Delete();
    }

    //! コンストラクタ
    public XLooper() { }

    /// <summary>
    /// Sets the shared static main task; the instance itself holds nothing.
    /// </summary>
    public XLooper( XTask task ) {
        sTask = task;
    }

    //! タスクの設定
    public static void SetTask( XTask task ) {
        sTask = task;
    }
    public static XTask Task {
        get {
            return sTask;
        }
    }

    //! ゲームループ
    public static bool Update() {
        // シーケンスによって処理変化
        bool run = sTask.Status == XTask.STATUS.RUN;
        // Once the main task leaves RUN it is no longer stepped and Update returns false.
        if( run ) {
            sTask.Task();
        }

        return run;
    }

    public static void Draw() {
        XPreDrawTask.PreDraw();

        sTask.Draw();
    }
}
