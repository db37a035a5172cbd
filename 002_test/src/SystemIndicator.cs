/*
 * Draws a status line each frame: FPSCalc.fps and managed heap size in megabytes at text cell (20,
 * 29), and, when either is on, "D" for depth test and "S" for scissor test at (1, 29).
 */
using System;

using Sce.PlayStation.Core;


internal class SystemIndicator : XProcess {
	public SystemIndicator() {
	}

	protected override void OnProcess(){
	}
	protected override void OnDraw(){
		// The false argument reads the heap size without forcing a collection.
		long memsize = GC.GetTotalMemory(false);
		PrintFacade.Locate(20,29);
		PrintFacade.PrintS(string.Format("FPS {0,4:.00} MEM {1,5:.00}M", FPSCalc.fps, memsize/1024.0f/1024.0f ),0);

		string str = "";
		
		if(Globals.IsEnableDepthTest()) { str += "D"; }
		if(Globals.IsEnableScissorTest()) { str += "S"; }

		if (str.Length > 0) {
			PrintFacade.Locate(1,29);
			PrintFacade.PrintS(str,0);
		}
		base.OnDraw();
	}
}
