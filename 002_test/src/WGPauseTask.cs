// ウィザーズガーデン用ポーズ画面

using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Two-option pause menu whose highlighted index lives in the caller-supplied XVal, so the choice
/// stays readable through that shared object.
/// </summary>
class WGPauseTask : XProcess {
  int mPhase;
  XVal<int> mResult;
  List<EcoAsciiString> mList = new List<EcoAsciiString>();
  XLocalInput mInput;
  
  public WGPauseTask(XVal<int> result){
    mResult = result;
    BGQ().Append(new EcoAsciiString("PAUSE", 7, 5, 4));
    mList.Add(new EcoAsciiString("RESUME", 12, 16, 2));
    mList.Add(new EcoAsciiString("RETURN TO TITLE", 12, 18, 2));
    foreach(EcoAsciiString x in mList){
      BGQ().Append(x);
    }
    mInput = new XLocalInput((int)EcoInput.eiThis().InputIndex);
    mInput.LeftStickToKey = true;
    BGQ().Append(mInput);
  }
  protected override void OnDelete(){
    base.OnDelete();
  }
  protected override void OnProcess (){
    uint keyCode = mInput.KeyPressed();
    switch(mPhase){
      case 0:
      // Decide or start confirms with a sound; phase 1 then queues XTimer(15) and phase 2 exits.
      if((keyCode & (XInput.KEY_DECIDE | XInput.KEY_START)) != 0){
        SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_PI);
        mPhase++;
      } else if((keyCode & XInput.KEY_CANCEL) != 0){
        // Cancel forces index 0 (RESUME) and queues XTimer(15) followed by the task CreateExitTask
        // returns.
        mResult.Val = 0;
        FGQ().Append(new XTimer(15), CreateExitTask() );
        return;
      } else if((keyCode & (XInput.KEY_UP | XInput.KEY_DOWN)) != 0){
        // XOR flips between 0 and 1, so up and down both toggle, for example 1 ^ 1 = 0.
        mResult.Val = mResult.Val ^ 1;
        SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_PI);
      }
      break;
      case 1:
      FGQ().Append(new XTimer(15));
      mPhase++;
      break;
      case 2:
      Exit();
      break;
    }
    // The entry matching mResult.Val is drawn red and the rest white.
    for(int i = 0; i < mList.Count; i++){
      mList[i].Color = (i == mResult.Val) ? Color.Red : Color.White;
    }
  }
}
