/*
 * Hands music playback requests from any thread over to a background call. Play records a single
 * pending request under a lock and refuses a new one while a request is still pending. Each frame,
 * OnProcess queues PlayFunc as a background call while a request is pending. PlayFunc copies the
 * request under the lock, starts playback through MPVorbis, and then clears the name so Play
 * accepts the next request.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;

class XBGMPlayer : XProcess
{
	struct PlayStatus
	{
		public string name;
		public bool loop;
		public double start;
		public double end;
		public PlayStatus(string _name, bool _loop, double st, double ed)
		{
			name = _name;
			loop = _loop;
			start = st;
			end = ed;
		}
	}
	PlayStatus mPlayStatus;
	public bool Play(string name, bool loop, double st = 0, double ed = 0)
	{
		lock (mLockObj) {
			// A non-null name marks a request as pending, and Play returns false instead of
			// overwriting it.
			if (mPlayStatus.name != null) return false;
			mPlayStatus.name = name;
			mPlayStatus.loop = loop;
			mPlayStatus.start = st;
			mPlayStatus.end = ed;
		}
		return true;
	}
	/// <summary>
	/// やっぱりスレッドではおかしなことになるので排他制御を行う
	/// </summary>
	public bool IsWaiting()
	{
		bool v;
		lock (mLockObj) {
			v = (mPlayStatus.name != null);
		}
		return v;
	}
	/// <summary>
	/// スレッドで再生を開始して再生開始を戻すと固まるので、
	/// 自分でロードタスクを起動し、別のスレッドから再生処理を開始する。
	/// 停止などは普通に、指定されたスレッドで実行してよい。
	/// </summary>
	protected override void OnProcess()
	{
		if (mPlayStatus.name != null) {
			FGQ().Append(new XBGCall(PlayFunc));
		}
	}

	private object mLockObj = new object();
	private void PlayFunc()
	{
		PlayStatus ps;
		// スレッド処理はこのように排他して使う
		lock (mLockObj) {
			ps.name = mPlayStatus.name;
			ps.loop = mPlayStatus.loop;
			ps.start = mPlayStatus.start;
			ps.end = mPlayStatus.end;
		}
		MPVorbis.mpPlay(ps.name, ps.loop, ps.start, ps.end);

		lock (mLockObj) {
			mPlayStatus.name = null;
		}
	}
}
