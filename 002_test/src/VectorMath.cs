/*
 * Supplies a zero vector made with the two-argument ECvec constructor.
 */
using Sce.PlayStation.Core;

class VectorMath {

	public static ECvec ecZero() {
		return new ECvec(0, 0);
	}

}
