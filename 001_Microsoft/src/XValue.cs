/// <summary>
/// Reference boxes that let tasks and their owners share one value; XSyncVal locks every get and
/// set.
/// </summary>
public class XVal<T>
{
	private T mVal;

	public XVal(T v)
	{
		mVal = v;
	}

	public XVal()
	{
	}

	public T Val {
		get { return mVal; }
		set { mVal = value; }
	}
}

class XSyncVal<T>
{
	private T mVal;
	private object mObject = new object();

	public XSyncVal(T v)
	{
		mVal = v;
	}

	public T Val {
		get { lock (mObject) {return mVal;}}
		set { lock (mObject) {mVal = value;}}
	}
}
