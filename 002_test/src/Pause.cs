/*
 * Provides two frame-driven pause controllers built on XProcess. PauseTask wraps a task in its own
 * parallel set so it can suspend it when Start is pressed or the app is restored. It then shows a
 * WGPauseTask that writes the player's choice into a shared XVal. When that choice is read, the
 * game resumes; for result 1, the music is stopped and the engine switches to the title first.
 * PauseTask2 runs its wrapped task itself each frame and switches between running and frozen on Y
 * or Cancel, while it keeps drawing the task.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

/// <summary>
/// ポーズ操作
/// </summary>
class PauseTask : XProcess
{
	/// <summary>コンストラクタ</summary>
	/// <param name="task">ポーズ時に描画しつづけるもの</param>
	public PauseTask(XTask task)
	{
		mRenderTask = new XParallelTaskSet();
		mRenderTask.Append(task);
		BGQ().Append(mRenderTask);
		mPauseQueue = new XParallelTaskSet();
		BGQ().Append(mPauseQueue);
	}
	/// @brief フレーム毎に実行されるルーチン
	protected override void OnProcess()
	{
		switch (mPhase) {
		case 0:
			if (mInput.KeyPressed(XInput.KEY_START) || test.AppMain.IsRestored) {
				// If the render set is not running, this key press ends the pause rather than
				// starting one.
				if (mRenderTask.Status != XTask.STATUS.RUN) {
					// ポーズ解除
					SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_PI);
					AppStatus.Pause = false;
					mRenderTask.Run();
					break;
				}
				// ポーズ開始
				if (Globals.enablePause) {
					if (!test.AppMain.IsRestored) {
						SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_PI);
					}
					AppStatus.Pause = true;
					mRenderTask.Suspend();
					// The result is reset before the pause screen starts, so the code that follows
					// reads only that screen's answer.
					mResult.Val = 0;
					FGQ().Append( new WGPauseTask(mResult) );
					mPhase++;
				}
			}
			break;
		case 1:
			switch (mResult.Val) {
			// ポーズ終了
			default:
				break;
			// Result 1 returns to the title: Vorbis playback stops and the title engine is started
			// before the current engine is deleted.
			case 1:
				MPVorbis.mpStop();
				EcoEngine.eeKick((int)Identifiers.WG_ENGINE.WG_ENGINE_TITLE);
				EcoEngine.eeEngine().eeKeep();
				EcoEngine.eeDeleteEngine();
				break;
			}
			AppStatus.Pause = false;
			mRenderTask.Run();
			// Anything appended to the pause queue during the pause is dropped, and phase 0 then
			// waits for the next press.
			mPauseQueue.Clear();
			mPhase = 0;
			break;
		}
	}
	int mPhase;
	XParallelTaskSet mPauseQueue;
	XParallelTaskSet mRenderTask;
	XLocalInput mInput = new XLocalInput(0);
	XVal<int> mResult = new XVal<int>(0);
}

/// <summary>
/// ポーズ処理
/// </summary>
class PauseTask2 : XProcess
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="task">一時停止検知したら止まるタスク</param>
	public PauseTask2(XTask task)
	{
		mTask = task;
		mInput = new XLocalInput(0);
		BGQ().Append(mInput);
	}

	/// <summary>
	/// フレーム毎に実行されるルーチン
	/// </summary>
	protected override void OnProcess()
	{
		switch (mPhase) {
		case 0:
			// The wrapped task advances only in phase 0. In phase 1 it is frozen, but OnDraw still
			// draws it.
			mTask.Task();
			if (mInput.KeyPressed(XInput.KEY_Y | XInput.KEY_CANCEL)) {
				mPhase++;
			}
			break;
		case 1:
			if (mInput.KeyPressed(XInput.KEY_Y | XInput.KEY_CANCEL)) {
				mPhase--;
			}
			break;
		}
	}

	/// <summary>
	/// 描画
	/// </summary>
	protected override void OnDraw()
	{
		mTask.Draw();
	}

	XTask mTask;
	XInput mInput;
	int mPhase;
}
