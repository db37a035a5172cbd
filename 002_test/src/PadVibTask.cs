/// <summary>
/// Drives pad vibration once per tick: it runs the task set handed out by Queue(), then sends
/// ParamAt(0) and ParamAt(1) to the pad of the current input index. When the set holds no tasks it
/// zeroes both motors and exits.
/// </summary>
internal class PadVibTask : XTask
{
    protected override void OnDelete()
    {
        mQueue.Delete();
        base.OnDelete();
    }
    
    private XVal<float>[] mVib = new XVal<float>[]{
        new XVal<float>(),
        new XVal<float>()
    };
    
    public XVal<float> ParamAt( int n ){
        // n must be 0 or 1, since mVib holds exactly two values; any other index throws.
        return mVib[n];
    }
    
    //--------------------------------------------------
    // Get vibration queue
    //
    private XParallelTaskSet mQueue = new XParallelTaskSet();
    
    public XParallelTaskSet Queue(){
        return mQueue;
    }
    

    protected override void OnTask()
    {
		int p =(int)EcoInput.eiThis().InputIndex;
        
        mQueue.Task();
        if( mQueue.Count==0 ){
            XInputMan.SetVibration( p, 0.0f, 0.0f );
            Exit();
            return;
        }
        XInputMan.SetVibration( p, mVib[0].Val, mVib[1].Val );
        

    }
    
}
