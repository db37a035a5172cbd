/// <summary>
/// Input source for one pad index: each VSync reads the sticks with a 0.25 dead zone and the key
/// bits from XInputMan. It can turn stick deflection past 0.5 into direction bits, and it marks
/// bits newly set since the previous frame as pressed.
/// </summary>
class XLocalInput : XInput
{
	//-------------------------------------------------
	private int mIndex;
	private bool mFirst = true;
	
	public XLocalInput(int index)
	{
		mIndex = index;
	}
	
    protected override void OnTask()
    {
    }

	protected override void OnVSync()
	{
		mLeftStick = XInputMan.LeftStickAt(mIndex, 0.25f);
		mRightStick = XInputMan.RightStickAt(mIndex, 0.25f);
        uint key = XInputMan.KeyAt(mIndex);
        if (mLeftStickToKey)
        {
            if (mLeftStick.X < -0.5f) key |= KEY_LEFT;
            if (mLeftStick.X > +0.5f) key |= KEY_RIGHT;
            if (mLeftStick.Y < -0.5f) key |= KEY_DOWN;
            if (mLeftStick.Y > +0.5f) key |= KEY_UP;
        }

        if (mRightStickToKey)
        {
            if (mRightStick.X < -0.5f) key |= KEY_LEFT;
            if (mRightStick.X > +0.5f) key |= KEY_RIGHT;
            if (mRightStick.Y < -0.5f) key |= KEY_DOWN;
            if (mRightStick.Y > +0.5f) key |= KEY_UP;
        }



		// The first frame reports no presses, so keys already held at start do not fire.
		if (mFirst) {
			mLastKey = mKey = key;
			mKeyPressed = 0;
			mFirst = false;
		} else {
			mLastKey = mKey;
			mKey = key;
			mKeyPressed = (mKey ^ mLastKey) & mKey;
		}
	}
}
