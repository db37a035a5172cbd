/*
 * Tasks that animate a value over a fixed number of steps. Each OnTask call advances a step
 * counter and writes the value for step/total into an XVal holder shared with the owner. On the
 * last step they write the exact end value and exit. Classes with a pow field ease through
 * XEtc.TimeToValFloat; the others interpolate linearly.
 */
using Sce.PlayStation.Core;

public class ValAnimeTaskFloat : XTask
{
	private XVal<float>	mVar;
	private float	mSt;
	private float	mEd;
	private uint	mTime;
	private uint	mTimeAll;
	private float	mPow;

	/// <summary>
	/// The shorter constructor passes pow 1, which TimeToValFloat treats as linear.
	/// </summary>
	public ValAnimeTaskFloat(XVal<float> var, float st, float ed, uint time)
	: this(var, st, ed, time, 1.0f)
	{
	}

	public ValAnimeTaskFloat(XVal<float> var, float st, float ed, uint time, float pow)
	{
		mVar = var;
		mSt = st;
		mEd = ed;
		mTime = 0;
		mTimeAll = time;
		mPow = pow;
	}

	/// <summary>
	/// The counter is incremented before the test, so the first call already shows step 1. With
	/// time 4 the values are at 1/4, 2/4 and 3/4, then exactly mEd; time 0 or 1 jumps straight to
	/// mEd.
	/// </summary>
	protected override void OnTask()
	{
		if ( ++mTime >= mTimeAll ) {
			mVar.Val = mEd;
			Exit();
		} else {
			mVar.Val = XEtc.TimeToValFloat((float)mTime / mTimeAll, mSt, mEd, mPow, false);
		}
	}
}

public class ValAnimeTaskColor : XTask
{
	private XVal<Microsoft.Xna.Framework.Graphics.Color>	mVar;
	private Microsoft.Xna.Framework.Graphics.Color	mSt;
	private Microsoft.Xna.Framework.Graphics.Color	mEd;
	private uint	mTime;
	private uint	mTimeAll;
	private float	mPow;

	public ValAnimeTaskColor ( XVal<Microsoft.Xna.Framework.Graphics.Color> var, Microsoft.Xna.Framework.Graphics.Color st, Microsoft.Xna.Framework.Graphics.Color ed, uint time )
	: this ( var, st, ed, time, 1.0f )
	{
	}

	public ValAnimeTaskColor ( XVal<Microsoft.Xna.Framework.Graphics.Color> var, Microsoft.Xna.Framework.Graphics.Color st, Microsoft.Xna.Framework.Graphics.Color ed, uint time, float pow )
	{
		mVar = var;
		mSt = st;
		mEd = ed;
		mTime = 0;
		mTimeAll = time;
		mPow = pow;
	}

	protected override void OnTask ()
	{
		if ( ++mTime >= mTimeAll ) {
			mVar.Val = mEd;
			Exit ();
		}else{
			// Each of the four channels is eased separately in its float form, and the results are
			// packed back into a Color.
			Vector4 s = mSt.ToVector4();
			Vector4 e = mEd.ToVector4();
			float t = (float)mTime / mTimeAll;

			mVar.Val = new Microsoft.Xna.Framework.Graphics.Color (XEtc.TimeToValFloat(t, s.X, e.X, mPow, false),
																   XEtc.TimeToValFloat(t, s.Y, e.Y, mPow, false),
																   XEtc.TimeToValFloat(t, s.Z, e.Z, mPow, false),
																   XEtc.TimeToValFloat(t, s.W, e.W, mPow, false));
		}
	}
}

public class ValAnimeTaskVector3 : XTask
{
	private XVal<Vector3>	mVar;
	private Vector3	mSt;
	private Vector3	mEd;
	private uint	mTime;
	private uint	mTimeAll;
	private float	mPow;

	public ValAnimeTaskVector3 ( XVal<Vector3> var, Vector3 st, Vector3 ed, uint time )
	: this (var, st, ed, time, 1.0f)
	{
	}

	public ValAnimeTaskVector3 ( XVal<Vector3> var, Vector3 st, Vector3 ed, uint time, float pow)
	{
		mVar = var;
		mSt = st;
		mEd = ed;
		mTime = 0;
		mTimeAll = time;
		mPow = pow;
	}

	protected override void OnTask ()
	{
		if ( ++mTime >= mTimeAll ) {
			mVar.Val = mEd;
			Exit ();
		} else {
			// Only the progress is eased from 0 to 1, and Lerp applies that one factor to all
			// three components, so the path stays a straight line.
			float t = XEtc.TimeToValFloat((float)mTime / mTimeAll, 0, 1, mPow, false);
			mVar.Val = Vector3.Lerp(mSt, mEd, t);
		}
	}
}

public class ValAnimeTaskF32 : XTask
{
	private XVal<float>	mVar;
	private float  mSt;
	private float  mEd;
	private uint	mTime;
	private uint	mTimeAll;

	public ValAnimeTaskF32(XVal<float> var, float st, float ed, uint time)
	{
		mVar = var;
		mSt = st;
		mEd = ed;
		mTime = 0;
		mTimeAll = time;
	}

	protected override void OnTask()
	{
		if ( ++mTime >= mTimeAll ) {
			mVar.Val = mEd;
			Exit();
		} else {
			// Plain linear step with no easing; for example st 0, ed 10, time 4 gives 2.5, 5, 7.5,
			// then 10.
			mVar.Val = mSt + (mEd - mSt) * (float)mTime / mTimeAll;
		}
	}
}

class ValAnimeTask : XTask
{
	private XVal<object>	mVar;
	private float  mSt;
	private float  mEd;
	private uint	mTime;
	private uint	mTimeAll;

	public ValAnimeTask(XVal<object> var, float st, float ed, uint time)
	{
		mVar = var;
		mSt = st;
		mEd = ed;
		mTime = 0;
		mTimeAll = time;
	}

	protected override void OnTask()
	{
		if ( ++mTime >= mTimeAll ) {
			mVar.Val = mEd;
			Exit();
		} else {
			// The float result is boxed into the object holder, so readers must unbox it as float.
			mVar.Val = mSt + (mEd - mSt) * (float)mTime / mTimeAll;
		}
	}
}

public class ValAnimeTaskMPoint : XTask
{
	private	Vector2	mVar;
	private	Vector2	mSt;
	private	Vector2	mEd;
	private	uint	mTime;
	private	uint	mTimeAll;

	public ValAnimeTaskMPoint(ref Vector2 var, Vector2 st, Vector2 ed, uint time)
	{
		mVar = var;
		mSt = new Vector2(st.X, st.Y);
		mEd = new Vector2(ed.X, ed.Y);
		mTime = 0;
		mTimeAll = time;
	}

	protected override void OnTask()
	{
		if ( ++mTime >= mTimeAll ) {
			mVar.X = mEd.X;
			mVar.Y = mEd.Y;
			Exit();
		} else {
			mVar.X = mSt.X + (mEd.X - mSt.X) * (float)mTime / mTimeAll;
			mVar.Y = mSt.Y + (mEd.Y - mSt.Y) * (float)mTime / mTimeAll;
		}
	}
}
