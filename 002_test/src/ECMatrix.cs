/*
 * Wraps a 4x4 matrix used to transform ECvec points. Both ecVectorPostMult overloads copy x, y and
 * z into a Vector3, transform it and write the result back, either in place or into B.
 * ecLoadRotateZ overwrites the whole matrix with a rotation about Z, so any earlier transform is
 * discarded rather than combined.
 */
using Sce.PlayStation.Core;

/*---------------------------------------------------------
	行列
---------------------------------------------------------*/
struct ECMatrix {
	public Matrix4 Transform;

	/*---------------------------------------------------------
		X <= X * M
	---------------------------------------------------------*/
	public void ecVectorPostMult(ref ECvec A) {
		Vector3 tmp = new Vector3(A.x, A.y, A.z);
		// TransformPoint treats the vector as a point, so the matrix's translation is applied as
		// well as its rotation.
		tmp = this.Transform.TransformPoint(tmp);
		A.x = tmp.X;
		A.y = tmp.Y;
		A.z = tmp.Z;
	}

	/*---------------------------------------------------------
		B <= A * M
	---------------------------------------------------------*/
	public void ecVectorPostMult(ECvec A, ref ECvec B) {
		Vector3 tmp = new Vector3(A.x, A.y, A.z);
		tmp = this.Transform.TransformPoint(tmp);
		B.x = tmp.X;
		B.y = tmp.Y;
		B.z = tmp.Z;
	}

	/*---------------------------------------------------------
		zæü²ñ]Óø¯½MßÝèæ¾
	---------------------------------------------------------*/
	public void ecLoadRotateZ(float a) {
		this.Transform = Matrix4.RotationZ(a);
	}
}
