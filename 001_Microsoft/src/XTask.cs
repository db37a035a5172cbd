/// <summary>
/// Base for cooperative tasks driven by an outside caller. Each step the caller invokes Task, which
/// runs the subclass's OnTask, and Draw, which calls OnDraw only while the task is shown. Status
/// starts as RUN; Run, Suspend and Exit only set it, so acting on it is up to the caller. Prev and
/// Next let a caller chain tasks into a list. CreateExitTask returns a task that, on its first
/// step, marks both the target and itself EXIT.
/// </summary>
public abstract class XTask
{
	/*
	 * 起動時のメソッド(オーバーライド用)
	 */
	protected abstract void OnTask();

	/*
	 * 起動時のメソッド
	 */
	public void Task()
	{
		OnTask();
	}

	/* 描画時のメソッド(オーバーライド用)
	 */
	protected virtual void OnDraw()
	{
	}

	/*
	 * 描画時のメソッド
	 */
	public void Draw()
	{
		if ( mShow ) {
			OnDraw();
		}
	}

	/*
	 * 破棄時のメソッド(オーバーライド用)
	 */
	protected virtual void OnDelete()
	{
	}

	/*
	 * 破棄時のメソッド
	 */
	public void Delete()
	{
		OnDelete();
	}

	/*
	 * 常駐しているタスクの個数
	 */
	private static int sCount = 0;
	public static int Count {
		get { return sCount; }
	}

	/* 起動状態
	 */
	private XTask.STATUS mStatus = XTask.STATUS.RUN;

	/* 起動
	 */
	public void Run()
	{
		mStatus = XTask.STATUS.RUN;
	}

	/* 起動を抑止
	 */
	public void Suspend()
	{
		mStatus = XTask.STATUS.SUSPEND;
	}

	/*
	 * タスクを破棄する
	 */
	public void Exit()
	{
		mStatus = XTask.STATUS.EXIT;
	}

	/*
	 * タスクの起動状況を返
	 */
	public XTask.STATUS Status {
		get {	return mStatus;	}
	}

	/*
	 * ステータス
	 */
	public enum STATUS
	{
		RUN,			// 起動
		SUSPEND,		// 中止
		EXIT,			// 内部で処理を閉じようとしている状態
	};

	/*
	 * 次のエントリへのリンク
	 */
	private XTask mPrev = null;
	private XTask mNext = null;
	public XTask Next {
		get { return mNext; }
		set { mNext = value; }
	}
	public XTask Prev {
		get { return mPrev; }
		set { mPrev = value; }
	}

	private bool mShow = true;

	public void Show()
	{
		mShow = true;
	}

	public void Hide()
	{
		mShow = false;
	}

	public bool IsHidden {
		get { return !mShow; }
		set { mShow = !value; }
	}

	/*
	 * 機能停止タスクを生成
	 */
	public XTask CreateExitTask()
	{
		return new XTask.ExitTask(this);
	}

	/*
	 * 機能停止タスク
	 */
	class ExitTask : XTask
	{
		XTask	mTask;

		public ExitTask(XTask task)
		{
			mTask = task;
		}

		protected override void OnTask()
		{
			mTask.Exit();
			Exit();
		}
	}
}
