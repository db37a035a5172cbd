/*
 * Debug menu for choosing one of three looping music tracks with up and down and toggling playback
 * with decide, while it shows the left stick position, screen size and maximum texture size. The
 * constructor puts the input reader and text indicators on the queue returned by BGQ(). Each
 * OnProcess call reads keys, wraps the cursor, moves the cursor marker and then refreshes the
 * stick readout. Cancel stops music and exits.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;

class TestMenuTask : XProcess {
  /// <summary>
  /// Text drawn at a character-cell position; Print replaces the text, and OnDraw redraws the
  /// current text.
  /// </summary>
  class DebugIndicator : XTask {
    int mX;
    int mY;
    string mStr;
    public int X{ get { return mX;} set { mX = value;}}
    public int Y{ get { return mY;} set { mY = value;}}
    public DebugIndicator(int x, int y, string str){
      mX = x;
      mY = y;
      mStr = str;
    }
    public string GetString(){
      return mStr;
    }
    public void Print(string str){
      mStr = str;
    }
    protected override void OnTask (){
    }
    protected override void OnDraw (){
      PrintFacade.Locate(mX, mY);
      PrintFacade.PrintS(mStr, 0.0f);
    }
  }
  
  XLocalInput mInput;
  int mPhase;
  int mCursor;
  DebugIndicator mCursorInd;
  DebugIndicator mAnalogInd;
  public TestMenuTask(){
    mInput = new XLocalInput(0);
    BGQ().Append(mInput);
    BGQ().Append(new DebugIndicator(3, 3, "BGM1"));
    BGQ().Append(new DebugIndicator(3, 4, "BGM2"));
    BGQ().Append(new DebugIndicator(3, 5, "BGM3"));
    mAnalogInd = new DebugIndicator(3, 10, "");
    BGQ().Append(mAnalogInd);

    mCursorInd = new DebugIndicator(2, 3, ">");
    BGQ().Append(mCursorInd);
    int screenWidth = Globals.graphics.Screen.Width;
    int screenHeight = Globals.graphics.Screen.Height;
    BGQ().Append(new DebugIndicator(2, 12, string.Format("SCREEN {0},{1}", screenWidth, screenHeight)));
    BGQ().Append(new DebugIndicator(2, 13, string.Format("MaxTextureSize {0}", Globals.graphics.Caps.MaxTextureSize)));
  }

  protected override void OnProcess (){
    switch(mPhase){
      case 0:
      if(mInput.KeyPressed(XInput.KEY_DOWN)){
         mCursor = mCursor + 1;
      }
      if(mInput.KeyPressed(XInput.KEY_UP)){
         mCursor = mCursor - 1;
      }
      // Wraps the cursor into 0..2, for example -1 becomes (-1 + 3) % 3 = 2 and 3 becomes 0.
      mCursor = (mCursor + 3) % 3;
      if(mInput.KeyPressed(XInput.KEY_DECIDE)){
        switch(mCursor){
          case 0:
          // Decide toggles: it starts the chosen track looping if nothing is playing, otherwise it
          // stops whatever plays, even a different track.
          if( !MPVorbis.IsPlaying()){
            AppStatus.BGMPlayer.Play("c70_1", true, 0.0, 0.0);
          } else {
            MPVorbis.mpStop();
          }
          break;
          case 1:
          if( !MPVorbis.IsPlaying()){
            AppStatus.BGMPlayer.Play("c70_2", true, 0.0, 0.0);
          } else {
            MPVorbis.mpStop();
          }
          break;
          case 2:
          if( !MPVorbis.IsPlaying()){
            AppStatus.BGMPlayer.Play("c70_5", true, 0.0, 0.0);
          } else {
            MPVorbis.mpStop();
          }
          break;
        }
      }
      if(mInput.KeyPressed(XInput.KEY_CANCEL)){
        MPVorbis.mpStop();
        Exit();
        return;
      }
      // Cursor rows 0..2 map to indicator rows 3..5, which hold the BGM labels set up in the
      // constructor.
      mCursorInd.Y = mCursor + 3;
      break;
    }
    // Runs after the phase switch on every call except the cancel path, which returns early.
    Update();
  }
  void Update(){
    mAnalogInd.Print(string.Format("STICK {0},{1}", InputFacade.LeftStick().X, InputFacade.LeftStick().Y));
  }

  void PlayBGM1(){
    MPVorbis.mpPlay("c70_1", true, 0.0, 0.0);
  }
  void PlayBGM2(){
    MPVorbis.mpPlay("c70_2", true, 0.0, 0.0);
  }

  void ReadTest()
  {
    int[][] table = {new int[] {35, 0, 0, 18, 20, 6, 7}};
    byte[] data = System.IO.File.ReadAllBytes("/Application/resource/font.png");
    Sce.PlayStation.Core.Graphics.Texture2D tex = new Sce.PlayStation.Core.Graphics.Texture2D(data, false);
    tex.Dispose();
  }
}
