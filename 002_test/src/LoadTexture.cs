/*
 * Loads a PNG from the application resource folder into a texture over two process steps. The
 * first step queues a call to ReadFunc that reads the file bytes, and the second builds a
 * linear-filtered, repeat-wrapped Texture2D from them.
 */
using Sce.PlayStation.Core.Graphics;

class LoadTexture : XProcess {
  int mPhase;
  string mFile;
  byte[] mData;
  public Sce.PlayStation.Core.Graphics.Texture2D Texture { get { return mTex;}}
  Sce.PlayStation.Core.Graphics.Texture2D mTex;
  public LoadTexture(string file){
    mFile = file;
  }
  protected override void OnProcess (){
    switch(mPhase){
      case 0:
      FGQ().Append(new XBGCall(ReadFunc));
      mPhase++;
      break;
      case 1:
      mTex = new Sce.PlayStation.Core.Graphics.Texture2D(mData, false);
      mTex.SetFilter(TextureFilterMode.Linear);
      mTex.SetWrap(TextureWrapMode.Repeat);
      mData = null;
      // Phase -1 matches no case, so later OnProcess calls do nothing and the Texture property
      // keeps its value.
      mPhase = -1;
      break;
    }
  }
  void ReadFunc(){
    mData = System.IO.File.ReadAllBytes("/Application/resource/" + mFile + ".png");
  }
}
