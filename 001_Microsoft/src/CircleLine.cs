/*
 * Computes 2D geometry on the XY plane. It finds the foot of the perpendicular from a point to the
 * line through two points, the crossings of that line with a circle, and where a point sits along
 * the line as a ratio. Each lineXCircle overload first calls the matching perpendicular overload
 * to get the point on the line nearest the circle centre. It then compares squared distance with
 * r² to return zero, one or two points. Every computed point has Z set to 0.
 */
using Sce.PlayStation.Core;

public class CircleLine {
    /// <summary>
    /// Projects p onto the line through v1 and v2 and writes that foot to both result arguments; d
    /// is the signed distance, since a·n.X + b·n.Y equals -len. Example: v1=(0,0), v2=(2,0),
    /// p=(1,3) gives a=0, b=-2, c=0, n=(0,1), d=-3 and q=(1,0).
    /// </summary>
    public static bool Test(Vector3 v1, Vector3 v2, Vector3 p, float r, ref Vector3 result1, ref Vector3 result2) {

        // 直線の方程式: ax+by+c=0 を求める
        float a = v2.Y - v1.Y;
        float b = v1.X - v2.X;
        float c = -( a * v1.X + b * v1.Y );

        // 直線の単位方向ベクトル
        float len = ( v2 - v1 ).Length();
        Vector3 v = ( v2 - v1 ) / len;

        // 直線の法線ベクトル
        Vector3 n = new Vector3( -v.Y, v.X, 0 );

        // 点Pと直線の距離
        float d = -( a * p.X + b * p.Y + c ) / ( a * n.X + b * n.Y );

        // Q = 単位法線ベクトル * 距離 + P
        Vector3 q = new Vector3( p.X + d * n.X, p.Y + d * n.Y, 0 );

        result1 = q;
        result2 = q;

        return true;
    }

    /// <summary>
    /// 直線と円の交点位置を返す
    /// XY平面での判定
    /// </summary>
    /// <param name="st">線分開始位置</param>
    /// <param name="ed">線分終了位置</param>
    /// <param name="circle">円中心</param>
    /// <param name="r">円の半径</param>
    /// <returns>交点位置。交差しない場合はnull</returns>
    public static Vector3[] lineXCircle( Vector3 st, Vector3 ed, Vector3 circle, float r ) {

        // Stays null when the segment has zero length or the line misses the circle.
        Vector3[] ret = null;
        Vector3 p = new Vector3();

        // 垂線の交点取得
        if( !CircleLine.perpendicular( ref p, st, ed, circle ) ) {
            return ret;
        }

        // 垂線の交点と中心の距離
        float dx, dy;
        dx = circle.X - p.X;
        dy = circle.Y - p.Y;
        float distanceSq = dx * dx + dy * dy;   // 2乗のまま扱いたいので二乗根は取らない
        float rSq = r * r;                      // 判定用の半径も2乗

        // Exact float equality, so only an exactly tangent line yields one point; a line a hair
        // inside yields two nearly equal points.
        if ( distanceSq == rSq ) {
            // 接する場合
            ret = new Vector3[1];
            ret[0] = new Vector3( p.X, p.Y, 0 );
        }
        else if ( distanceSq < rSq ) {
            // 線分が円の中を通過する場合、線分と円の交点は2つになる。
            // 線分の方向ベクトルを求める
            // 上記の垂線を伸ばした直線が線分と円の交点を通る直線となる。
            // 垂線の交点が線分の外なら当然それは交点とはならない。
            dx = st.X - ed.X;
            dy = st.Y - ed.Y;
            float length = (float)System.Math.Sqrt( dx * dx + dy * dy );    // 長さを求める
            distanceSq = (float)System.Math.Sqrt( rSq - distanceSq );       // √(r^2-d^2) : 三平方の定理
            dx = distanceSq * ( dx / length );                              // 方向 * (√(r^2-d^2))
            dy = distanceSq * ( dy / length );

            // Points are not clipped to the segment; divideRate gives each point's ratio along
            // st→ed, 0 at st and 1 at ed.
            ret = new Vector3[2];
            ret[0] = new Vector3( p.X + dx, p.Y + dy, 0 );
            ret[1] = new Vector3( p.X - dx, p.Y - dy, 0 );
        }

        return ret;
    }

    /// <summary>
    /// 線分と任意の点との垂線の交点座標を求める
    /// </summary>
    /// <param name="result">交点座標</param>
    /// <param name="st">線分開始位置</param>
    /// <param name="ed">線分終了位置</param>
    public static bool perpendicular( ref Vector3 result, Vector3 st, Vector3 ed, Vector3 circle ) {

        Vector3 v;
        v = ed - st;

        float dist = v.X * v.X + v.Y * v.Y;
        // A zero-length segment has no direction; result keeps its old value and false is
        // returned.
        if ( dist == 0 ) {
            return false;
        }

        // t2 is the projection parameter (circle - st)·v / |v|², 0 at st and 1 at ed, and may fall
        // outside 0..1. Example: st=(0,0), ed=(4,0), circle=(2,1) gives t2=0.5 and result (2,0).
        float t2 = -( v.X * ( st.X - circle.X ) + v.Y * ( st.Y - circle.Y ) ) / dist;

        result = new Vector3( t2 * v.X + st.X, t2 * v.Y + st.Y, 0 );
        return true;
    }

    /// <summary>
    /// 直線状での交点がどのような位置にあるのか比率を計算する。
    /// (cx, cy)の座標がどのように内部配置しているか。
    /// </summary>
    public static float divideRate( Vector3 st, Vector3 ed, Vector3 coord ) {

        // Each axis gives the fraction of the way from st to ed; an axis where st and ed match
        // divides by zero, giving NaN if coord also matches there and infinity otherwise.
        float x = ( coord.X - st.X ) / ( ed.X - st.X );
        float y = ( coord.Y - st.Y ) / ( ed.Y - st.Y );

        // NaNが入ってくる場合あり…。
        if ( x == y ) {
            return x;
        }
        else if ( float.IsNaN( x ) ) {
            return y;
        }
        else if ( float.IsNaN( y ) ) {
            return x;
        }

        // どちらも出来る場合アスペクト比が違うのでXを採用（暫定）
        return x;
    }

    /// <summary>
    /// 直線と円の交点位置を返す
    /// XY平面での判定
    /// </summary>
    /// <param name="sx">線分開始位置X</param>
    /// <param name="sy">線分開始位置Y</param>
    /// <param name="ex">線分終了位置X</param>
    /// <param name="ey">線分終了位置Y</param>
    /// <param name="x">円中心X</param>
    /// <param name="y">円中心Y</param>
    /// <param name="r">円の半径</param>
    /// <returns>交点位置。交差しない場合は空のリスト</returns>
    public static System.Collections.Generic.List<Vector3> lineXCircle( float sx, float sy, float ex, float ey, float x, float y, float r ) {
        // Same steps as the Vector3 overload, but a miss returns an empty list instead of null.
        System.Collections.Generic.List<Sce.PlayStation.Core.Vector3> result = new System.Collections.Generic.List<Vector3>();
        Vector3 resultPos = new Vector3();

        // 垂線の交点取得
        if( !CircleLine.perpendicular( ref resultPos, sx, sy, ex, ey, x, y ) ) {
            return result;
        }

        // 垂線の交点と中心の距離
        float distanceSq;
        float dx, dy;
        dx = x - resultPos.X;
        dy = y - resultPos.Y;
        distanceSq = dx * dx + dy * dy;   // 2乗のまま扱いたいので二乗根は取らない
        float rSq = r * r;                      // 判定用の半径も2乗

        if ( distanceSq == rSq ) {
            // 接する場合
            result.Add( new Vector3( resultPos.X, resultPos.Y, 0 ) );
        }
        else if ( distanceSq < rSq ) {
            // 線分が円の中を通過する場合、線分と円の交点は2つになる。
            // 線分の方向ベクトルを求める
            // 上記の垂線を伸ばした直線が線分と円の交点を通る直線となる。
            // 垂線の交点が線分の外なら当然それは交点とはならない。
            dx = sx - ex;
            dy = sy - ey;
            float length = (float)System.Math.Sqrt( dx * dx + dy * dy );    // 長さを求める
            distanceSq = (float)System.Math.Sqrt( rSq - distanceSq );       // √(r^2-d^2) : 三平方の定理
            dx = distanceSq * ( dx / length );                              // 方向 * (√(r^2-d^2))
            dy = distanceSq * ( dy / length );

            result.Add( new Vector3( resultPos.X + dx, resultPos.Y + dy, 0 ) );
            result.Add( new Vector3( resultPos.X - dx, resultPos.Y - dy, 0 ) );


        }
        return result;
    }
    /// <summary>
    /// 線分と任意の点との垂線の交点座標を求める
    /// </summary>
    /// <param name="result">交点座標</param>
    /// <param name="st">線分開始位置</param>
    /// <param name="ed">線分終了位置</param>
    public static bool perpendicular( ref Vector3 result, float ax, float ay, float bx, float by, float cx, float cy ) {

        float vx = bx - ax;
        float vy = by - ay;

        float dist = vx * vx + vy * vy;
        // As in the Vector3 overload, a zero-length segment returns false and leaves result
        // unchanged.
        if ( dist == 0 ) {
            return false;
        }

        float t2 = -( vx * ( ax - cx ) + vy * ( ay - cy ) ) / dist;   // a + b * t0

        result = new Vector3( t2 * vx + ax, t2 * vy + ay, 0 );
        return true;
    }

    /// <summary>
    /// 直線状での交点がどのような位置にあるのか比率を計算する。
    /// (cx, cy)の座標がどのように内部配置しているか。
    /// </summary>
    public static float divideRate( float ax, float ay, float bx, float by, float cx, float cy ) {

        // Same per-axis ratio and NaN handling as the Vector3 overload.
        float x = ( cx - ax ) / ( bx - ax );
        float y = ( cy - ay ) / ( by - ay );

        // NaNが入ってくる場合あり…。
        if ( x == y ) {
            return x;
        }
        else if ( float.IsNaN( x ) ) {
            return y;
        }
        else if ( float.IsNaN( y ) ) {
            return x;
        }

        // どちらも出来る場合アスペクト比が違うのでXを採用（暫定）
        return x;
    }
}
