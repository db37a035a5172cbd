/*
 * Builds and runs a scrollable help screen from a text resource embedded in the assembly. The
 * static Init must run first: it computes the shared wrap width and horizontal shift, loads the
 * resource lines, drops lines starting with "//" and rewrites the first '#' tag of each line into
 * a #{...#} highlight pair. On its first processed frame an instance lays out every line as text
 * runs, sprites or boxes, keeping each created view with its unscrolled position in mObj and the
 * content height in mMaxY, and adds scroll arrows. On later frames input moves a vertical offset
 * that is clamped to the content; the arrows show which directions remain, every view is moved by
 * the offset, and a fade-in alpha is applied until A, B or START sets the flag read through
 * IsFinished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.Graphics;
using Sce.PlayStation.Core;

class ManualTask : XProcess
{
    /// <summary>
    /// Width available for one line of text; SetString passes WIDTH minus the width already used on
    /// the current line to the font's line breaker. Set by Init.
    /// </summary>
    static int WIDTH;
    /// <summary>
    /// Horizontal shift added to every stored object position by the ObjStruct constructor; set by
    /// Init and taken back out when a line is centred.
    /// </summary>
    static int OFFSET_X;


    XBoxButton mButton;

    /// <summary>
    /// Set once A, B or START is pressed; from then on OnProcess does nothing, so the views stay
    /// where they were last placed.
    /// </summary>
    bool        mFinished = false;
    /// <summary>
    /// Scroll arrows, index 0 at the smaller Y and index 1 at the larger, created in phase 0; each
    /// is shown only while content remains beyond its end.
    /// </summary>
    ManualArrowTask[] mArrow = new ManualArrowTask[2];
    /// <summary>
    /// Second arrow pair at the same positions, built with an extra 0.4 argument and shown or
    /// hidden together with mArrow.
    /// </summary>
    ManualArrowTask[] mArrowHi = new ManualArrowTask[2];
    /// <summary>
    /// 0 lays the content out on the first processed frame; 1 handles input on every frame after
    /// that.
    /// </summary>
    int         mPhase = 0;

    MFont       mFont;

    /// <summary>
    /// Manual lines shared by all instances; filled by Init, which must run before any instance
    /// reaches phase 0.
    /// </summary>
    static List<string> sTextArray;
    /// <summary>
    /// Every view placed by the layout, with its position before scrolling; OnProcess moves each
    /// one by mOffset and sets its alpha every frame.
    /// </summary>
    List<ObjStruct> mObj;
    Dictionary<string, XTexture> mTexture;

    XMixInput   mInput;
    /// <summary>
    /// Fade value from 0 to 1, written into the alpha of every laid-out view each frame.
    /// </summary>
    float       mAlpha = 0;
    float       mAlphaAdd = 0;
    /// <summary>
    /// Frames the fade takes: with 15 the step is 1/15, so alpha reaches 1 on the fifteenth frame.
    /// </summary>
    float       mAlphaFrame = 15;
    /// <summary>
    /// Vertical spacing: added between lines, per wrapped line inside SetString and for blank
    /// lines, and also used as the scale for stick scrolling.
    /// </summary>
    float       mLineHeight = 40f;
    /// <summary>
    /// The Y reached after the last laid-out item, used for the lower scroll limit.
    /// </summary>
    float       mMaxY;

    MBoxFill    mBoxView;

    /// <summary>
    /// Scroll position; only Y changes, and it is subtracted from every stored coordinate.
    /// </summary>
    Vector2     mOffset;


    struct ObjStruct
    {
        public MView  view;
        public Vector2 coord;

        /// <summary>
        /// Stores the view with its intended position and applies the OFFSET_X shift here, so every
        /// caller passes unshifted coordinates.
        /// </summary>
        public ObjStruct(MView _view, Vector2 _coord)
        {
            view = _view;
            coord = _coord;
            coord.X += OFFSET_X;
        }
    }
    
    
    /// <summary>
    /// Must be called before the first instance is processed, since phase 0 reads sTextArray and
    /// the layout uses WIDTH and OFFSET_X.
    /// </summary>
    public static void Init()
    {
        // Example with both screen widths at 960: baseLeft = 480 - 320 = 160, WIDTH = 960 - 200 =
        // 760 and OFFSET_X = 480 - 160 - 380 = -60.
        int baseLeft = Globals.graphics.Screen.Width / 2 - 320;
        WIDTH = (int)Globals.screenSize.X - 200;
        OFFSET_X = (int)Globals.screenSize.X / 2 - baseLeft - WIDTH / 2;

        // Each call starts a new list, so calling Init again reloads the lines instead of
        // appending to them.
        sTextArray = new List<string>();

        Assembly assembly = Assembly.GetExecutingAssembly();

        // Reads the embedded resource line by line and keeps every line, empty ones included;
        // empty lines later become blank vertical space.
        using (StreamReader reader = new StreamReader(assembly.GetManifestResourceStream("PSSChiebura.resource.manual.txt")))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                sTextArray.Add(line);
            }
        }

        // One pass that filters out comment lines and rewrites one tag in each remaining line.
        for (int i = 0; i < sTextArray.Count; i++)
        {
            // RemoveAt with i-- makes the loop look at the same index again, which now holds the
            // following line.
            if (sTextArray[i].Length >= 2 && sTextArray[i].Substring(0, 2) == "//")
            {
                // 「//」で始まる行は描画しないので削除。
                sTextArray.RemoveAt(i--);
            }
            else
            {
                // Only the first '#' of the line is looked at, so only the first tag per line is
                // rewritten; later tags stay as written and SetString consumes them without
                // placing text.
                int yenStart = sTextArray[i].IndexOf('#');
                int yenWidthIndex = sTextArray[i].IndexOf(':', yenStart + 1);                   // 次が「：」なら「モーション用タグ」なので、名前解決をしない。
                int yenWidthIndex2 = sTextArray[i].IndexOf('#', yenStart + 1);
                // The tag name ends at whichever comes first after the opening '#': a ':' or the
                // next '#'. With no ':' after it, the next '#' is used.
                int yenEnd = (yenWidthIndex < 0) ? yenWidthIndex2 : Math.Min(yenWidthIndex, yenWidthIndex2);
                if (yenStart != -1)
                {
                    // Example: for "Push #A# now" the name is "A"; for "#L_STICK:0.3#" it is
                    // "L_STICK".
                    string text = sTextArray[i].Substring(yenStart + 1, yenEnd - yenStart - 1);

                    // Known names are replaced by their display labels; any other name is kept as
                    // written.
                    switch (text)
                    {
                    case "L_STICK": text = "左スティック"; break;
                    case "A": text = "○ボタン"; break;
                    }

                    int yenEnd2 = sTextArray[i].IndexOf('#', yenStart + 1);
                    // Rebuilds the line as the prefix, "#{", the name, "#}", then the text after
                    // the closing '#', so any ':' suffix is dropped. Example: "Push #A# now"
                    // becomes "Push #{○ボタン#} now", and SetString draws the label in the highlight
                    // colour.
                    sTextArray[i] = sTextArray[i].Substring(0, yenStart) + "#{" + text + "#}" + sTextArray[i].Substring(yenEnd2 + 1);
                }
            }
        }
    }
    

    //-------------------------------------------------------------------------------------
    //
    //      コンストラクタ
    //
    //-------------------------------------------------------------------------------------
    public ManualTask()
    {
        // The font draws from the manual texture using the FONT_PARAM table.
        mFont = new MFont(SpriteLoader.Textures[(uint)Identifiers.TextureId.WG_TEX_MANUAL], FONT_PARAM, 0);

        mInput = new XMixInput();
        // The input object is appended to the process queue; phase 1 reads mInput.
        BGQ().Append(mInput);

        mObj = new List<ObjStruct>();
        mTexture = new Dictionary<string, XTexture>();


        // Fade step per frame; mAlpha starts at 0, so the page fades in.
        mAlphaAdd = 1f / mAlphaFrame;

        mButton = new XBoxButton();
        BGQ().Append(mButton);
    }
    
    public bool IsFinished()
    {
        return mFinished;
    }
    
    protected override void OnDelete()
    {
        base.OnDelete();
    }
    
    /// <summary>
    /// Runs the fade, then the one-time layout or the input phase, then the scroll clamp and the
    /// repositioning of all views. Phase 0 has to run before the code after the switch, which uses
    /// the arrows it creates; this holds because mPhase starts at 0.
    /// </summary>
    protected override void OnProcess()
    {
        if (mFinished)
        {
        }
        else
        {
            // Moves alpha by one step and stops at the end it is heading for, 1 when rising or 0
            // when falling, by setting the step to zero.
            if (mAlphaAdd != 0)
            {
                mAlpha += mAlphaAdd;
                if (mAlphaAdd > 0)
                {
                    if (mAlpha >= 1)
                    {
                        mAlpha = 1;
                        mAlphaAdd = 0;
                    }
                }
                else
                {
                    if (mAlpha <= 0)
                    {
                        mAlpha = 0;
                        mAlphaAdd = 0;
                    }
                }
            }
            switch (mPhase)
            {
            case 0:
                // Arrow Y positions scale with screen height: on a 544-pixel-high screen they are
                // 240 - 240 = 0 and 240 + 240 = 480.
                mArrow[0] = new ManualArrowTask(true, 320, 240 - 240 * Globals.screenSize.Y / 544);
                mArrow[1] = new ManualArrowTask(false, 320, 240 + 240 * Globals.screenSize.Y / 544);
                BGQ().Append(mArrow[0], mArrow[1]);

                // Layout starts at x 16 and y 72, and y grows by each item's height.
                float x = 16;
                float y = 72;

                // Each line is a blank (one line height of space), an '@' command, or text handed
                // to SetString.
                for (int i = 0; i < sTextArray.Count; i++)
                {
                    if (sTextArray[i].Length > 0)
                    {
                        if (sTextArray[i][0] == '@')
                        {
                            // Command lines have the form @name:argument; the name runs from after
                            // '@' to the first ':', and the argument is the rest of the line.
                            int c = sTextArray[i].IndexOf(":", 1);
                            string pFunc = sTextArray[i].Substring(1, c - 1);
                            string pArg = sTextArray[i].Substring(c + 1);

                            switch (pFunc)
                            {
                            // Draws one region of the manual texture, indented by mLineHeight, and
                            // moves y down by the region's height.
                            case "sprite":
                                XRect[] rect = new XRect[] {
                                                 new XRect(  0, 576,  94, 114),
                                                 new XRect(256, 576, 222, 276),
                                                 new XRect(  0, 720, 202,  38),
                                                 new XRect(  0, 784, 164,  16),
                                                 new XRect(128, 576,  68,  76)
                                             };
                                // The argument's first character is skipped and the rest is parsed
                                // as an index into the five rectangles; for "@sprite:s2" the index
                                // is 2 and y grows by 38.
                                XRect r = rect[int.Parse(pArg.Substring(1))];
                                XTexture tex1 = SpriteLoader.Textures[(uint)Identifiers.TextureId.WG_TEX_MANUAL];
                                MSprite sp = new MSprite(tex1, new MPoint(r.x, r.y), new MPoint(r.w, r.h));
                                BGQ().Append(sp);
                                sp.SetCenter(0, 0);
                                mObj.Add(new ObjStruct(sp, new Vector2(x + mLineHeight, y)));
                                y += r.h;
                                break;
                            // Places a 1-pixel dot texture scaled by 100 and tinted red, indented
                            // like sprites, and reserves 100 pixels of height; the argument is
                            // ignored.
                            case "box":
                                MSprite sp2 = new MSprite(Globals.dotTexture, new MPoint(0, 0), new MPoint(1, 1));
                                BGQ().Append(sp2);
                                sp2.SetCenter(0, 0);
                                sp2.SetScale(100);
                                sp2.SetColor(Color.Red);
                                mObj.Add(new ObjStruct(sp2, new Vector2(x + mLineHeight, y)));
                                y += 100;
                                break;
                            }
                        }
                        else
                        {
                            // SetString lays out text lines at the current y; the Y of its result
                            // is the height added by wrapping, so a line that wraps twice advances
                            // y by 40 + 80 = 120.
                            string str = sTextArray[i];
                            float height = SetString(str, new Vector2(x, y)).Y;
                            y += mLineHeight + height;
                        }
                    }
                    else
                    {
                        y += mLineHeight;
                    }
                }
                mMaxY = y;

                mArrowHi[0] = new ManualArrowTask(true, 320, 240 - 240 * Globals.screenSize.Y / 544, 0.4f);
                mArrowHi[1] = new ManualArrowTask(false, 320, 240 + 240 * Globals.screenSize.Y / 544, 0.4f);
                BGQ().Append(mArrowHi[0], mArrowHi[1]);

                // Phase 0 runs once; from the next frame on, only input is handled.
                mPhase++;
                break;
            case 1:
                // A, B or START ends the screen at once, before any scrolling is applied this
                // frame.
                if (mInput.Key(XInput.KEY_A | XInput.KEY_B | XInput.KEY_START))
                {
                    mFinished = true;
                    return;
                }
                // Up and down step 8 pixels, right and left step 128. Pressing both of a pair in
                // the same frame cancels out.
                if (mInput.Key(XInput.KEY_DOWN))
                {
                    mOffset.Y += 8;
                }
                if (mInput.Key(XInput.KEY_UP))
                {
                    mOffset.Y -= 8;
                }
                if (mInput.Key(XInput.KEY_RIGHT))
                {
                    mOffset.Y += 128;
                }
                if (mInput.Key(XInput.KEY_LEFT))
                {
                    mOffset.Y -= 128;
                }
                // The stick scrolls in proportion to its Y reading, scaled by the line height: a
                // reading of 0.5 moves the offset back by 20 pixels, toward the start of the
                // content.
                mOffset.Y -= mInput.LeftStick(0.05f).Y * mLineHeight;
                break;
            }

            // Scroll range runs from the sprite batch's Y offset to where the last item plus a
            // 64-pixel margin reaches the bottom of the screen. Example with mMaxY 1200, screen
            // height 544 and offset 0: the range is 0 to 720.
            float miny = Globals.spriteBatch.Offset.Y;
            float maxy = mMaxY - Globals.screenSize.Y + Globals.spriteBatch.Offset.Y + 64;
            // The clamp comes after input, so a press past either end is undone in the same frame.
            mOffset.Y = VectorMath2.Clamp(mOffset.Y, miny, maxy);
            // An arrow is opaque while content remains beyond its end and transparent once the
            // offset sits on that limit.
            mArrow[0].SetAlpha((mOffset.Y > miny) ? 1 : 0);
            mArrow[1].SetAlpha((mOffset.Y < maxy) ? 1 : 0);
            mArrowHi[0].SetAlpha((mOffset.Y > miny) ? 1 : 0);
            mArrowHi[1].SetAlpha((mOffset.Y < maxy) ? 1 : 0);
            // Runs every frame and moves each view to its stored position minus the scroll offset.
            for (int i = 0; i < mObj.Count; i++)
            {
                mObj[i].view.SetCoord(mObj[i].coord - mOffset);
                Vector4 vec = mObj[i].view.GetColor().ToVector4();
                // Keeps each view's RGB and replaces only its alpha with the fade value, so the
                // text colours set by SetString survive.
                mObj[i].view.SetColor(new Color(vec.X, vec.Y, vec.Z, mAlpha));
            }
        }
    }

    //-------------------------------------------------------------------------------------
    //
    //      文字列を表示（自動分解, 色変更機能付）
    //      str     文字列
    //      offset  最初の表示開始座標
    //      return  次のオブジェクトを表示する座標の差分（Ｘは無視して次の行を計算している。）
    //
    //-------------------------------------------------------------------------------------
    private Vector2 SetString(string str, Vector2 offset)
    {
        // Colour and alignment start fresh on each call, so #{ and $CENTER$ apply only to the rest
        // of this one line.
        Color col = Color.White;
        int mode = -1; // -1で左寄せ、0で中央寄せ

        float lineWidth = 0;
        // この行の最初のオブジェクト
        int lineStart = mObj.Count;

        // 改行幅取得に用いる
        Vector2 size = new Vector2(0, 0);

        // Consumes str from the front: each pass removes a $...$ tag, a #...# tag or a run of
        // plain text, until nothing remains.
        while (str.Length != 0)
        {

            if (str[0] == '$')
            { // $制御文字$
                int dollarIndex = str.IndexOf('$', 1);
                string tag = str.Substring(1, dollarIndex - 1);
                str = str.Substring(dollarIndex + 1);

                // Unknown $ tags are removed without effect.
                switch (tag)
                {
                case "CENTER":
                    mode = 0;
                    break;
                case "LEFT":
                    mode = -1;
                    break;
                }

            }
            else if (str[0] == '#')
            { // #色変更タグ#

                // #{ and #} switch the colour of the following text to the highlight colour and
                // back to white; these are the pairs that Init produces.
                switch (str[1])
                {
                case '{':
                    col = new Color(64, 192, 255, 255);
                    str = str.Substring(2);
                    continue;
                case '}':
                    col = Color.White;
                    str = str.Substring(2);
                    continue;
                }

                // コロンの位置
                int yIndex = str.IndexOf(':', 1);
                // 終了の#の位置
                int yenIndex = str.IndexOf('#', 1);



                // なぞの機能
                float buttonPos = 0.5f;
                string tag;
                // For other #name# or #name:number# tags, the number is parsed only when the colon
                // lies inside the tag; the whole tag is then removed from str and nothing is
                // placed.
                if (yIndex >= 0 && yIndex < yenIndex)
                {
                    string widthStr = str.Substring(yIndex + 1, yenIndex - yIndex - 1);
                    buttonPos = float.Parse(widthStr);
                    tag = str.Substring(1, yIndex - 1);

                }
                else
                {

                    tag = str.Substring(1, yenIndex - 1);
                }


                str = str.Substring(yenIndex + 1);


            } // 制御文字もそうでなければ。
            else
            {
                // A text run stops at the next '#', so colour tags take effect partway through a
                // line.
                int yenIndex = str.IndexOf('#');
                int maxLength = yenIndex == -1 ? str.Length : yenIndex;
                string buffer = str.Substring(0, maxLength);
                // LineDiv gets the buffer and the width still free on the current line (WIDTH
                // minus size.X).
                int newlineIndex = mFont.LineDiv(buffer, WIDTH - size.X);

                string newStr;
                // The result is handled three ways. 0 places the whole buffer without a break. A
                // positive count places that many characters and then breaks. -1 breaks without
                // placing anything, so the loop tries the same text again on a new line with the
                // full width.
                switch (newlineIndex)
                {
                default: newStr = buffer.Substring(0, newlineIndex); break;
                case 0: newStr = buffer; break;
                case -1: size.X = 0; size.Y += mLineHeight; lineWidth = 0; lineStart = mObj.Count; continue;
                }

                // size holds the pen position relative to offset: X along the current line, and Y
                // for the lines wrapped so far.
                Vector2 pos = size + offset;
                Vector2 size2 = mFont.Size(newStr);
                // lineWidth is the width of the runs placed so far on this line.
                lineWidth += size2.X;
                // Example with screen width 960, batch offset 0 and OFFSET_X -60: a 200-wide first
                // run gets pos.X 440, stored as 380, so it spans 380 to 580. A 100-wide second run
                // gets 590, stored as 530, while the first moves to 330, so together they span 330
                // to 630 around 480.
                if (mode == 0)
                {
                    // When centring, the screen-centre position is computed and the OFFSET_X that
                    // ObjStruct adds is taken back out, so the line ends up centred on the real
                    // screen. The run follows the earlier runs of the line, which move left by
                    // half its width.
                    pos.X = Globals.screenSize.X / 2 - lineWidth / 2 - Globals.spriteBatch.Offset.X - OFFSET_X + size.X;
                    for (int j = lineStart; j < mObj.Count; j++)
                    {
                        ObjStruct o = mObj[j];
                        o.coord.X -= size2.X / 2;
                        mObj[j] = o;
                    }
                }
                // Each run becomes its own view in the current colour, added to the queue and to
                // mObj.
                ManualIndicator indicator = new ManualIndicator(mFont);
                indicator.Print(newStr);
                indicator.SetColor(col);
                BGQ().Append(indicator);

                mObj.Add(new ObjStruct(indicator, pos));

                // After a break the pen returns to the line start one line height lower, and
                // centring restarts with the next object; otherwise the pen moves right by the
                // run's width.
                if (newlineIndex > 0)
                {
                    size.X = 0;
                    size.Y += mLineHeight;
                    lineWidth = 0;
                    lineStart = mObj.Count;
                }
                else
                {
                    size.X += size2.X;
                }

                // Drops the placed characters; the rest of the buffer and any tag after it are
                // handled on the next pass.
                str = str.Substring(newStr.Length);

            } // end if 制御文字かそうでないか
        } // 文字列がなくなるまで

        return size;
    }

    /// <summary>
    /// Glyph table passed to MFont together with the manual texture in the constructor; each row
    /// holds seven integers.
    /// </summary>
    static int[][] FONT_PARAM = new int[][]{
            new int[]{ 35, 0, 0, 15, 22, 4, 2},
            new int[]{ 36, 15, 0, 14, 28, 5, 0},
            new int[]{ 40, 29, 0, 8, 28, 5, 0},
            new int[]{ 41, 37, 0, 8, 28, 5, 0},
            new int[]{ 46, 45, 0, 5, 8, 5, 17},
            new int[]{ 47, 50, 0, 13, 26, 5, 1},
            new int[]{ 48, 63, 0, 13, 22, 5, 2},
            new int[]{ 49, 76, 0, 11, 22, 6, 2},
            new int[]{ 50, 87, 0, 12, 22, 6, 2},
            new int[]{ 51, 99, 0, 12, 22, 6, 2},
            new int[]{ 52, 111, 0, 14, 22, 5, 2},
            new int[]{ 53, 125, 0, 12, 22, 6, 2},
            new int[]{ 54, 137, 0, 12, 22, 6, 2},
            new int[]{ 56, 149, 0, 12, 22, 6, 2},
            new int[]{ 58, 161, 0, 5, 16, 5, 6},
            new int[]{ 61, 166, 0, 14, 9, 5, 11},
            new int[]{ 64, 180, 0, 19, 22, 4, 2},
            new int[]{ 65, 199, 0, 17, 22, 5, 2},
            new int[]{ 66, 216, 0, 16, 22, 6, 2},
            new int[]{ 67, 232, 0, 17, 22, 5, 2},
            new int[]{ 68, 249, 0, 16, 22, 6, 2},
            new int[]{ 69, 265, 0, 13, 22, 6, 2},
            new int[]{ 73, 278, 0, 8, 22, 4, 2},
            new int[]{ 74, 286, 0, 13, 22, 5, 2},
            new int[]{ 75, 299, 0, 15, 22, 6, 2},
            new int[]{ 76, 314, 0, 13, 22, 6, 2},
            new int[]{ 77, 327, 0, 18, 22, 6, 2},
            new int[]{ 78, 345, 0, 15, 22, 6, 2},
            new int[]{ 79, 360, 0, 18, 22, 5, 2},
            new int[]{ 80, 378, 0, 15, 22, 6, 2},
            new int[]{ 82, 393, 0, 16, 22, 6, 2},
            new int[]{ 83, 409, 0, 16, 22, 5, 2},
            new int[]{ 84, 425, 0, 16, 22, 5, 2},
            new int[]{ 87, 441, 0, 20, 22, 5, 2},
            new int[]{ 89, 461, 0, 16, 22, 5, 2},
            new int[]{ 95, 477, 0, 11, 4, 4, 24},
            new int[]{ 97, 488, 0, 12, 17, 5, 7},
            new int[]{100, 500, 0, 12, 23, 5, 1},
            new int[]{101,   0, 28, 13, 17, 5, 7},
            new int[]{103,  13, 28, 11, 21, 5, 7},
            new int[]{105,  24, 28, 4, 23, 6, 1},
            new int[]{108,  28, 28, 6, 23, 6, 1},
            new int[]{110,  34, 28, 12, 17, 6, 7},
            new int[]{111,  46, 28, 13, 17, 5, 7},
            new int[]{112,  59, 28, 12, 21, 6, 7},
            new int[]{114,  71, 28, 9, 17, 6, 7},
            new int[]{115,  80, 28, 12, 17, 5, 7},
            new int[]{116,  92, 28, 10, 22, 4, 2},
            new int[]{119, 102, 28, 18, 17, 5, 7},
           new int[]{9675, 120, 28, 26, 25, 6, 1},
           new int[]{9679, 146, 28, 26, 25, 6, 2},
           new int[]{12288, 172, 28, 2, 2, 0, 0},
           new int[]{12289, 174, 28, 10, 10, 6, 17},
           new int[]{12290, 184, 28, 9, 9, 6, 18},
           new int[]{12300, 193, 28, 11, 17, 6, 1},
           new int[]{12301, 204, 28, 11, 17, 6, 9},
           new int[]{12354, 215, 28, 24, 26, 6, 1},
           new int[]{12356, 239, 28, 24, 23, 6, 2},
           new int[]{12358, 263, 28, 17, 26, 6, 1},
           new int[]{12360, 280, 28, 23, 26, 6, 1},
           new int[]{12362, 303, 28, 25, 26, 5, 1},
           new int[]{12363, 328, 28, 26, 26, 5, 1},
           new int[]{12364, 354, 28, 26, 27, 5, 0},
           new int[]{12365, 380, 28, 22, 26, 5, 1},
           new int[]{12366, 402, 28, 24, 27, 5, 0},
           new int[]{12367, 426, 28, 15, 26, 6, 1},
           new int[]{12368, 441, 28, 20, 26, 6, 1},
           new int[]{12369, 461, 28, 24, 26, 5, 1},
           new int[]{12370, 485, 28, 25, 27, 6, 0},
           new int[]{12371,   0, 55, 20, 23, 6, 3},
           new int[]{12372,  20, 55, 23, 27, 6, 0},
           new int[]{12373,  43, 55, 19, 26, 6, 1},
           new int[]{12375,  62, 55, 19, 25, 7, 1},
           new int[]{12376,  81, 55, 19, 27, 7, 0},
           new int[]{12377, 100, 55, 24, 26, 6, 1},
           new int[]{12378, 124, 55, 25, 27, 6, 0},
           new int[]{12379, 149, 55, 25, 26, 6, 1},
           new int[]{12380, 174, 55, 25, 27, 6, 0},
           new int[]{12381, 199, 55, 23, 23, 6, 3},
           new int[]{12383, 222, 55, 24, 26, 5, 1},
           new int[]{12384, 246, 55, 24, 27, 5, 0},
           new int[]{12385, 270, 55, 21, 26, 6, 1},
           new int[]{12387, 291, 55, 20, 16, 6, 9},
           new int[]{12388, 311, 55, 24, 20, 6, 4},
           new int[]{12390, 335, 55, 22, 23, 6, 3},
           new int[]{12391, 357, 55, 23, 23, 6, 3},
           new int[]{12392, 380, 55, 19, 26, 6, 1},
           new int[]{12393, 399, 55, 23, 27, 6, 0},
           new int[]{12394, 422, 55, 24, 26, 5, 1},
           new int[]{12395, 446, 55, 24, 26, 5, 1},
           new int[]{12397, 470, 55, 27, 26, 6, 1},
           new int[]{12398,   0, 82, 25, 24, 6, 2},
           new int[]{12399,  25, 82, 27, 26, 5, 1},
           new int[]{12400,  52, 82, 27, 27, 5, 0},
           new int[]{12403,  79, 82, 26, 27, 6, 0},
           new int[]{12404, 105, 82, 26, 27, 6, 0},
           new int[]{12405, 131, 82, 25, 26, 6, 1},
           new int[]{12406, 156, 82, 25, 27, 6, 0},
           new int[]{12411, 181, 82, 27, 26, 5, 1},
           new int[]{12413, 208, 82, 27, 27, 5, 0},
           new int[]{12414, 235, 82, 22, 26, 7, 1},
           new int[]{12416, 257, 82, 25, 26, 6, 1},
           new int[]{12417, 282, 82, 25, 25, 6, 1},
           new int[]{12418, 307, 82, 20, 26, 5, 1},
           new int[]{12419, 327, 82, 22, 21, 5, 5},
           new int[]{12420, 349, 82, 25, 26, 6, 1},
           new int[]{12423, 374, 82, 20, 21, 5, 5},
           new int[]{12424, 394, 82, 22, 26, 6, 1},
           new int[]{12425, 416, 82, 19, 26, 7, 1},
           new int[]{12426, 435, 82, 17, 26, 7, 1},
           new int[]{12427, 452, 82, 22, 24, 5, 2},
           new int[]{12428, 474, 82, 25, 26, 6, 1},
           new int[]{12429,   0, 109, 22, 24, 5, 2},
           new int[]{12431,  22, 109, 25, 26, 6, 1},
           new int[]{12434,  47, 109, 23, 26, 5, 1},
           new int[]{12435,  70, 109, 25, 26, 6, 1},
           new int[]{12449,  95, 109, 19, 16, 6, 10},
           new int[]{12450, 114, 109, 23, 24, 6, 2},
           new int[]{12451, 137, 109, 16, 18, 6, 8},
           new int[]{12452, 153, 109, 21, 26, 6, 1},
           new int[]{12458, 174, 109, 24, 26, 6, 1},
           new int[]{12459, 198, 109, 21, 26, 5, 1},
           new int[]{12463, 219, 109, 21, 26, 5, 1},
           new int[]{12464, 240, 109, 25, 27, 5, 0},
           new int[]{12466, 265, 109, 25, 27, 5, 0},
           new int[]{12469, 290, 109, 25, 26, 6, 1},
           new int[]{12471, 315, 109, 24, 25, 5, 1},
           new int[]{12472, 339, 109, 24, 27, 5, 0},
           new int[]{12473, 363, 109, 24, 24, 6, 2},
           new int[]{12479, 387, 109, 21, 26, 5, 1},
           new int[]{12480, 408, 109, 24, 27, 5, 0},
           new int[]{12483, 432, 109, 19, 20, 5, 7},
           new int[]{12484, 451, 109, 23, 25, 5, 1},
           new int[]{12486, 474, 109, 23, 24, 6, 2},
           new int[]{12488, 497, 109, 14, 26, 9, 1},
           new int[]{12489,   0, 136, 15, 27, 9, 0},
           new int[]{12491,  15, 136, 25, 21, 5, 4},
           new int[]{12495,  40, 136, 26, 25, 5, 1},
           new int[]{12496,  66, 136, 25, 27, 6, 0},
           new int[]{12497,  91, 136, 26, 27, 6, 0},
           new int[]{12500, 117, 136, 22, 27, 6, 0},
           new int[]{12501, 139, 136, 20, 24, 6, 2},
           new int[]{12503, 159, 136, 23, 27, 6, 0},
           new int[]{12508, 182, 136, 25, 27, 5, 0},
           new int[]{12510, 207, 136, 23, 23, 6, 3},
           new int[]{12512, 230, 136, 26, 26, 5, 1},
           new int[]{12513, 256, 136, 19, 26, 5, 1},
           new int[]{12514, 275, 136, 23, 24, 6, 2},
           new int[]{12515, 298, 136, 22, 20, 4, 7},
           new int[]{12517, 320, 136, 22, 16, 5, 10},
           new int[]{12521, 342, 136, 20, 24, 6, 2},
           new int[]{12522, 362, 136, 17, 26, 7, 1},
           new int[]{12523, 379, 136, 26, 26, 5, 1},
           new int[]{12524, 405, 136, 21, 26, 6, 1},
           new int[]{12525, 426, 136, 22, 23, 6, 3},
           new int[]{12531, 448, 136, 23, 25, 5, 1},
           new int[]{12539, 471, 136, 6, 6, 9, 10},
           new int[]{12540, 477, 136, 24, 4, 6, 11},
           new int[]{19978,   0, 163, 25, 24, 6, 1},
           new int[]{19979,  25, 163, 25, 24, 6, 2},
           new int[]{20024,  50, 163, 26, 26, 6, 1},
           new int[]{20107,  76, 163, 27, 26, 5, 1},
           new int[]{20182, 103, 163, 26, 26, 5, 1},
           new int[]{20307, 129, 163, 27, 26, 5, 1},
           new int[]{20309, 156, 163, 27, 26, 5, 1},
           new int[]{20316, 183, 163, 25, 26, 6, 1},
           new int[]{20498, 208, 163, 26, 26, 5, 1},
           new int[]{20837, 234, 163, 25, 25, 6, 1},
           new int[]{20869, 259, 163, 23, 26, 7, 1},
           new int[]{20986, 282, 163, 25, 26, 6, 1},
           new int[]{20998, 307, 163, 27, 26, 5, 1},
           new int[]{21046, 334, 163, 26, 26, 5, 1},
           new int[]{21147, 360, 163, 23, 26, 6, 1},
           new int[]{21161, 383, 163, 26, 26, 5, 1},
           new int[]{21205, 409, 163, 25, 26, 6, 1},
           new int[]{21218, 434, 163, 27, 26, 5, 1},
           new int[]{21462, 461, 163, 26, 24, 5, 2},
           new int[]{21491,   0, 189, 26, 26, 5, 1},
           new int[]{21521,  26, 189, 23, 26, 7, 1},
           new int[]{21531,  49, 189, 26, 24, 5, 2},
           new int[]{22238,  75, 189, 23, 24, 7, 2},
           new int[]{22256,  98, 189, 24, 24, 7, 2},
           new int[]{22320, 122, 189, 26, 26, 5, 1},
           new int[]{22679, 148, 189, 26, 26, 5, 0},
           new int[]{22721, 174, 189, 26, 25, 5, 1},
           new int[]{22823, 200, 189, 25, 26, 6, 0},
           new int[]{22909, 225, 189, 25, 26, 6, 1},
           new int[]{23039, 250, 189, 25, 26, 6, 1},
           new int[]{23383, 275, 189, 25, 26, 6, 1},
           new int[]{23398, 300, 189, 25, 26, 6, 1},
           new int[]{23556, 325, 189, 26, 26, 5, 1},
           new int[]{23567, 351, 189, 25, 26, 6, 1},
           new int[]{23569, 376, 189, 26, 26, 6, 0},
           new int[]{23611, 402, 189, 27, 25, 5, 1},
           new int[]{23614, 429, 189, 26, 25, 5, 1},
           new int[]{24038, 455, 189, 26, 25, 5, 1},
           new int[]{24115, 481, 189, 26, 26, 6, 1},
           new int[]{24180,   0, 215, 26, 26, 5, 1},
           new int[]{24213,  26, 215, 26, 26, 5, 1},
           new int[]{24237,  52, 215, 26, 26, 5, 1},
           new int[]{24375,  78, 215, 26, 26, 5, 1},
           new int[]{24382, 104, 215, 26, 26, 6, 1},
           new int[]{24432, 130, 215, 26, 26, 5, 1},
           new int[]{24453, 156, 215, 26, 26, 5, 1},
           new int[]{24536, 182, 215, 26, 26, 5, 1},
           new int[]{24605, 208, 215, 26, 25, 5, 1},
           new int[]{24677, 234, 215, 27, 26, 5, 1},
           new int[]{24907, 261, 215, 26, 26, 5, 1},
           new int[]{25147, 287, 215, 26, 25, 5, 1},
           new int[]{25171, 313, 215, 25, 26, 6, 1},
           new int[]{25276, 338, 215, 26, 26, 6, 1},
           new int[]{25496, 364, 215, 26, 26, 5, 1},
           new int[]{25731, 390, 215, 27, 26, 5, 1},
           new int[]{25968, 417, 215, 27, 26, 5, 1},
           new int[]{25973, 444, 215, 27, 26, 5, 1},
           new int[]{26041, 471, 215, 25, 26, 6, 1},
           new int[]{26085,   0, 241, 21, 24, 8, 2},
           new int[]{26376,  21, 241, 21, 25, 6, 1},
           new int[]{26399,  42, 241, 26, 26, 6, 1},
           new int[]{26893,  68, 241, 27, 26, 5, 1},
           new int[]{27005,  95, 241, 26, 26, 6, 1},
           new int[]{27425, 121, 241, 27, 26, 5, 1},
           new int[]{27515, 148, 241, 27, 25, 5, 1},
           new int[]{27671, 175, 241, 27, 26, 5, 1},
           new int[]{27700, 202, 241, 26, 26, 6, 1},
           new int[]{27849, 228, 241, 27, 26, 5, 1},
           new int[]{27969, 255, 241, 26, 26, 5, 1},
           new int[]{28014, 281, 241, 26, 26, 6, 1},
           new int[]{28040, 307, 241, 26, 26, 6, 1},
           new int[]{28201, 333, 241, 26, 26, 6, 1},
           new int[]{28271, 359, 241, 26, 26, 6, 1},
           new int[]{28508, 385, 241, 26, 26, 5, 1},
           new int[]{28961, 411, 241, 26, 26, 5, 1},
           new int[]{29289, 437, 241, 26, 26, 5, 1},
           new int[]{29366, 463, 241, 27, 26, 5, 1},
           new int[]{30011,   0, 267, 26, 25, 5, 1},
           new int[]{30330,  26, 267, 27, 25, 5, 1},
           new int[]{30452,  53, 267, 25, 26, 6, 1},
           new int[]{31034,  78, 267, 26, 24, 5, 2},
           new int[]{31185, 104, 267, 26, 26, 5, 1},
           new int[]{31227, 130, 267, 27, 26, 5, 1},
           new int[]{31348, 157, 267, 26, 26, 5, 1},
           new int[]{31471, 183, 267, 26, 26, 5, 1},
           new int[]{32032, 209, 267, 25, 26, 6, 1},
           new int[]{32773, 234, 267, 26, 26, 6, 1},
           new int[]{32819, 260, 267, 25, 25, 6, 1},
           new int[]{33391, 285, 267, 24, 26, 7, 1},
           new int[]{33853, 309, 267, 26, 26, 5, 1},
           new int[]{33879, 335, 267, 26, 26, 5, 1},
           new int[]{34276, 361, 267, 28, 26, 4, 1},
           new int[]{34892, 389, 267, 26, 26, 5, 1},
           new int[]{34920, 415, 267, 26, 26, 5, 1},
           new int[]{35201, 441, 267, 25, 25, 6, 1},
           new int[]{35328, 466, 267, 25, 25, 6, 1},
           new int[]{36215,   0, 293, 27, 26, 5, 1},
           new int[]{36229,  27, 293, 26, 26, 5, 1},
           new int[]{36367,  53, 293, 27, 26, 5, 1},
           new int[]{36468,  80, 293, 27, 26, 5, 1},
           new int[]{36796, 107, 293, 26, 25, 5, 1},
           new int[]{36899, 133, 293, 26, 26, 5, 1},
           new int[]{36938, 159, 293, 26, 26, 5, 1},
           new int[]{37117, 185, 293, 27, 26, 5, 1},
           new int[]{37325, 212, 293, 25, 25, 6, 1},
           new int[]{38263, 237, 293, 26, 25, 6, 1},
           new int[]{38283, 263, 293, 24, 25, 6, 1},
           new int[]{38477, 287, 293, 26, 26, 6, 1},
           new int[]{38754, 313, 293, 25, 25, 6, 1},
           new int[]{38899, 338, 293, 25, 26, 6, 1},
           new int[]{38957, 363, 293, 27, 25, 5, 1},
           new int[]{38972, 390, 293, 27, 26, 5, 1},
           new int[]{39131, 417, 293, 27, 25, 6, 1},
           new int[]{39640, 444, 293, 25, 26, 6, 1},
           new int[]{40778, 469, 293, 27, 26, 5, 1},
           new int[]{65281, 496, 293,  6, 24, 15, 2},
           new int[]{65288,   0, 319, 12, 27, 6, 0},
           new int[]{65289,  12, 319, 12, 27, 6, 0},
           new int[]{65297,  24, 319, 11, 22, 8, 2},
           new int[]{65374,  35, 319, 26, 13, 6, 7}
    };

}
