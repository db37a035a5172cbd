/*
 * Measures frame rate with shared static state: Init starts the stopwatch and must run first, then
 * AfterSwapBuffer counts each frame and, once a full second of ticks has passed, writes the rate
 * to fps, which holds 60 until then.
 */
using Sce.PlayStation.Core.Graphics;
using System.Diagnostics;
using Sce.PlayStation.Core;


internal class FPSCalc {
    private static Stopwatch stopwatch = new Stopwatch();
    private static int frameCounter = 0;
    public static float fps = 60;
    private static long preSecondTicks;
   
    public static void Init() {
        stopwatch.Start();
        preSecondTicks = stopwatch.ElapsedTicks;
    }
   
    public static void AfterSwapBuffer() {// Flipの直後に呼び出すと良い
        frameCounter ++;
        var ticks = stopwatch.ElapsedTicks;
        long tps = Stopwatch.Frequency;
        if (ticks - preSecondTicks >= tps) {
            // Frames divided by elapsed seconds: 61 frames over 1.02 s of ticks gives 61 / 1.02 ≈
            // 59.8.
            fps = ((float) frameCounter) * tps / (ticks - preSecondTicks); // 実FPSはわずかにずれてるかも
            frameCounter = 0;
            preSecondTicks = stopwatch.ElapsedTicks;
        }
    }
}
