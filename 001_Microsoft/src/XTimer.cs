/// <summary>
/// Counts down once per step and exits at zero, so times 0 and 1 both exit on the first step.
/// </summary>
public class XTimer : XTask
{
	private int		mTime;

	public XTimer(uint time)
	{
		mTime = (int)time;
	}

	public XTimer(int time)
	{
		mTime = time;
	}

	protected override void OnTask()
	{
		// 残り時間をデクリメントし、0以下になったら終了
		if ( --mTime <= 0 ) {
			Exit();
		}
	}

	protected override void OnDraw()
	{
	}
}
