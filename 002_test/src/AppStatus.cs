/// <summary>
/// Holds static state shared across the app: two parallel task queues, the BGM player and the pause
/// flag. Each property only reads or writes a public static field, so setting the field directly
/// has the same effect. AppMain.BeginRun assigns the queues and the player, and PauseTask sets
/// Pause.
/// </summary>
class AppStatus
{
	/// <summary>
	/// 手動破壊タスクキュー
	/// </summary>
	public static XParallelTaskSet ManualTaskQueue {
		get { return sManualTaskQueue; }
		set { sManualTaskQueue = value; }
	}
	/// <summary>
	/// ロードキュー
	/// </summary>
	public static XParallelTaskSet LoadingTaskQueue {
		get { return sLoadingTaskQueue; }
		set { sLoadingTaskQueue = value; }
	}
	/// <summary>
	/// BGMプレーヤー
	/// </summary>
	public static XBGMPlayer BGMPlayer {
		get { return mBGMPlayer; }
		set { mBGMPlayer = value; }
	}
	// ポーズ中であるか
	public static bool Pause {
		get { return sPause; }
		set { sPause = value; }
	}

	public AppStatus()
	{
	}

	public static XParallelTaskSet sManualTaskQueue;
	public static XParallelTaskSet sLoadingTaskQueue;
	/// <summary>
	/// BGM再生用クラスのインスタンス
	/// </summary>
	public static XBGMPlayer mBGMPlayer;	
	public static bool sPause;
}
