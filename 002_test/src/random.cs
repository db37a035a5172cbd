/*
 * Reseeds the shared Globals.random with a given seed, so the same seed reproduces its number
 * sequence.
 */
using System;
using Sce.PlayStation.Core;

class random {

	/*---------------------------------------------------------
		è»(ú»
	---------------------------------------------------------*/
	public static void srand(uint seed) {
		Globals.random = new Random((int)seed);
	}

}
