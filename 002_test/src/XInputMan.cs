/*
 * Holds two helpers. VSyncRegistry keeps a static, lock-guarded list of IVSync objects and calls
 * VSync on each in Process. XInputMan copies hardware pad state into a status array that is read
 * by index. XInputMan.Process fills only slot 0 from GamePad 0, so it has to run each frame before
 * KeyAt, LeftStickAt and the other readers.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using System.Collections.Generic;

class VSyncRegistry
{
	private static object sLockObj = new object();
	private static List<IVSync> sList = new List<IVSync>();
	
	private IVSync	mVSync;
	
	public VSyncRegistry(IVSync vsync)
	{
		mVSync = vsync;
		lock (sLockObj) {
			sList.Add(vsync);
		}
	}
	
	public void Delete()
	{
		lock (sLockObj) {
			sList.Remove(mVSync);
		}
		mVSync = null;
	}
	
	/// <summary>
	/// The lock is held during every callback. A VSync that adds or removes a registry entry
	/// changes sList inside the foreach, which makes the enumerator throw
	/// InvalidOperationException.
	/// </summary>
	public static void Process()
	{
		lock (sLockObj) {
			foreach (IVSync xs in sList) {
				xs.VSync();
			}
		}
	}
}

class XInputMan
{
	private XInputMan()
	{
	}
	
	private class PadStatus
	{
		public bool				enableVibration;
		public uint				key;
		public int				vibCount;
		public Vector2			leftStick;
		public Vector2			rightStick;
		public float			leftTrigger;
		public float			rightTrigger;
	}
	
	/// <summary>
	/// Four slots for pad indexes 0 to 3; an index outside that range makes the accessors throw
	/// IndexOutOfRangeException.
	/// </summary>
	private static PadStatus[]	sPadStatus = new PadStatus[]{new PadStatus(), new PadStatus(), new PadStatus(), new PadStatus()};
	
	public static void Process()
	{
		// ハードウェアからキー情報取り込み
		uint key = 0;
		GamePadData gpd = GamePad.GetData(0);
		if ((gpd.Buttons & GamePadButtons.Up)		!= 0) key |= XInput.KEY_UP;
		if ((gpd.Buttons & GamePadButtons.Down)		!= 0) key |= XInput.KEY_DOWN;
		if ((gpd.Buttons & GamePadButtons.Left)		!= 0) key |= XInput.KEY_LEFT;
		if ((gpd.Buttons & GamePadButtons.Right)	!= 0) key |= XInput.KEY_RIGHT;
		// Circle becomes KEY_A and Cross becomes KEY_B, the pairing that XInput.Init relies on.
		if ((gpd.Buttons & GamePadButtons.Circle)	!= 0) key |= XInput.KEY_A;
		if ((gpd.Buttons & GamePadButtons.Cross)	!= 0) key |= XInput.KEY_B;
		if ((gpd.Buttons & GamePadButtons.Triangle)	!= 0) key |= XInput.KEY_X;
		if ((gpd.Buttons & GamePadButtons.Square)	!= 0) key |= XInput.KEY_Y;
		if ((gpd.Buttons & GamePadButtons.L)		!= 0) key |= XInput.KEY_L;
		if ((gpd.Buttons & GamePadButtons.R)		!= 0) key |= XInput.KEY_R;
		if ((gpd.Buttons & GamePadButtons.Start)	!= 0) key |= XInput.KEY_START;
		if ((gpd.Buttons & GamePadButtons.Select)	!= 0) key |= XInput.KEY_BACK;
		sPadStatus[0].key = key;
		
		// スティック系
		sPadStatus[0].leftStick.X = gpd.AnalogLeftX;
		// Vertical axes are negated, flipping the sign of the hardware Y value.
		sPadStatus[0].leftStick.Y = -gpd.AnalogLeftY;
		sPadStatus[0].rightStick.X = gpd.AnalogRightX;
		sPadStatus[0].rightStick.Y = -gpd.AnalogRightY;
	}
	
	public static uint KeyAt(int n) {
		return sPadStatus[n].key;
	}
	
	public static void SetVibration(int n, float left, float right)
	{
	}

    public static void EnableVibrationAt(int n)
    {
    }
	
	public static void DisableVibrationAt(int n)
	{
	}
	
	public static Vector2 LeftStickAt(int n, float a)
	{
		return CalcStick(ref sPadStatus[n].leftStick, n, a);
	}
	
	public static Vector2 RightStickAt(int n, float a)
	{
		return CalcStick(ref sPadStatus[n].rightStick, n, a);
	}
	
	public static float LeftTriggerAt(int n)
	{
		return sPadStatus[n].leftTrigger;
	}
	
	public static float RightTriggerAt(int n)
	{
		return sPadStatus[n].rightTrigger;
	}
	
	/// <summary>
	/// Same dead-zone scaling as XInput.StickCalc: magnitudes at or below a return zero, and larger
	/// ones are rescaled to (r - a) / (1 - a), capped at 1.
	/// </summary>
	private static Vector2 CalcStick(ref Vector2 v, int n, float a)
	{
		float r = v.X * v.X + v.Y * v.Y;
		if (r > a * a) {
			r = (float)System.Math.Sqrt(r);
			float t = (r - a) / (1.0f - a); if (t > 1) { t = 1; }
			float angle = (float)System.Math.Atan2(v.Y, v.X);
			return new Vector2((float)System.Math.Cos(angle) * t, (float)System.Math.Sin(angle) * t);
		} else {
			return new Vector2(0, 0);
		}
	}
}
