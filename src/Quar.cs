/*
 * Plane geometry for an oval track whose straights run along z between -130 and 130 and whose
 * bends turn about (0, 130) and (0, -130), with world x and z passed as x and y. ConstructRect and
 * Construct build a four-corner area ahead of a horse, moving corners toward or away from the bend
 * centre with InnerOffPoint and OutOffPoint. IsInside and IsInRect test a point against such an
 * area. GetOperateDir turns that test into jump, left, right or none.
 */
using UnityEngine;

public class Quar {


	/// <summary>
	/// Scratch values reused by each IsInRect call in place of locals.
	/// </summary>
	private static float len1;	
	private static float len2;	
	private static float dis;

	private static Vector2 vtTmp1 = new Vector2(0, 0);
	private static Vector2 vtTmp2 = new Vector2(0, 0);
	// recode
	public static bool IsInRect(CRect rect, float pointToCheck_x, float pointToCheck_y) {
		if (rect == null) {
			return false;
		}
		// 辨别是否为同一边 同一边则不考虑
		// check X
		len1 = DisToLine(rect.xLeft, rect.yLeft, rect.xTop, rect.yTop, pointToCheck_x, pointToCheck_y);

		len2 = DisToLine(rect.xDown, rect.yDown, rect.xRight, rect.yRight, pointToCheck_x, pointToCheck_y);

		vtTmp1.x = rect.xLeft; vtTmp1.y = rect.yLeft;
		vtTmp2.x = rect.xDown; vtTmp2.y = rect.yDown;
		dis = Vector2.Distance(vtTmp1, vtTmp2); 
		if (len1 + len2 > dis) {
			return false;
		}
		
		// check Y
		len1 = DisToLine(rect.xLeft, rect.yLeft, rect.xDown, rect.yDown, pointToCheck_x, pointToCheck_y);

		len2 = DisToLine(rect.xTop, rect.yTop, rect.xRight, rect.yRight, pointToCheck_x, pointToCheck_y);

		vtTmp1.x = rect.xLeft; vtTmp1.y = rect.yLeft;
		vtTmp2.x = rect.xTop; vtTmp2.y = rect.yTop;
		dis = Vector2.Distance(vtTmp1, vtTmp2); 
		if (len1 + len2 > dis) {
			return false;
		}
		return true;
	}

	// Distance from the point to the line through (x1, y1) and (x2, y2), vertical lines included.
	private static float DisToLine(float x1, float y1, float x2, float y2, float x, float y) {
		// E.g. line (0,0)-(0,2) and point (3,1) give |0*1 - 2*3| / 2 = 3.
		return Mathf.Abs((x2 - x1) * (y - y1) - (y2 - y1) * (x - x1)) / Mathf.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
	}

	public static bool IsInside(CRect rect, Point pointToCheck) {
		if (rect == null) {
			return false;
		}
		// This corner order traces the outline, so neighbouring entries form real edges.
		Point[] arrPoint = new Point[] {
			new Point(rect.xLeft, rect.yLeft),
			new Point(rect.xTop, rect.yTop),
			new Point(rect.xRight, rect.yRight),
			new Point(rect.xDown, rect.yDown),
		};
		return ptInPloygon(arrPoint, pointToCheck, 4);
	}

	public static bool IsInside(Point left, Point top, Point right, Point buttom, Point pointToCheck) {
		Point[] arrPoint = new Point[] {
			new Point(left.x, left.y),
			new Point(top.x, top.y),
			new Point(right.x, right.y),
			new Point(buttom.x, buttom.y),
		};
		return ptInPloygon(arrPoint, pointToCheck, 4);
	}
	
	/// <summary>
	/// Counts the edges crossed by a ray from checkPt toward +x; an odd count means inside. The
	/// half-open y range counts a vertex shared by two edges once. E.g. square
	/// (0,0),(0,2),(4,2),(4,0) and point (1,1): only the x = 4 edge lies to its right, one
	/// crossing, so it is inside.
	/// </summary>
	private static bool ptInPloygon( Point[] arrPoint, Point checkPt, int nCount) 
	{ 
		int nCross=0; 
		for(int i=0;i<nCount;i++) 
		{ 
			Point p1 = arrPoint[i]; 
			Point p2 = arrPoint[(i+1)%nCount]; 
			if( p1.y==p2.y ) continue; 
			//点point的y坐标在边AB的y坐标范围外，则不相交 
			//此时不相交应包括两种情况： 
			// 1 交点在point射线的延长线上  
			// 2 边AB是水平线，与射线没有交点  
			if(checkPt.y<Min(p1.y,p2.y) ) continue; 
			if(checkPt.y>=Max(p1.y,p2.y) ) continue; 
			//取得边AB的端点A的x坐标相对于射线起点Pointf.x的偏移量，结果赋给浮点变量x  
			double x=(checkPt.y-p1.y)*(p2.x-p1.x)/(p2.y-p1.y)+p1.x; 
			if(x>checkPt.x) 
				nCross++;//偏移量大于0表明端点A在射线上或者射线的右侧，统计加1 
		} 
		if(nCross%2 == 1) {
			return true; 
		}
		return false; 
	}
	
	/// <summary>
	/// Unsigned angle in degrees, about (0, 130) from direction +x when pz &gt; 130, otherwise
	/// about (0, -130) from -x. E.g. (-10, 140) gives the angle between (1.25, 0) and (-10, 10),
	/// which is 135.
	/// </summary>
	public static float CalculateAngle(float px, float pz) {
		float fPointX = 0;
		float fPointZ = CommonData.m_fHalfStraFieldLen;
		Vector2 startVec; 
		if (pz > CommonData.m_fHalfStraFieldLen) {
			startVec = new Vector2(1.25f - fPointX, fPointZ - CommonData.m_fHalfStraFieldLen);
		} else {
			fPointZ = -CommonData.m_fHalfStraFieldLen;
			startVec = new Vector2(-1.25f - fPointX, 0);
		}
		Vector2 curVec = new Vector2(px- fPointX, pz - fPointZ);
		return Vector2.Angle(startVec, curVec);
	}
	
 	private static float Max(float a, float b) {
		if (a > b) {
			return a;
		}
		return b;
	} 
	
	private  static float Min(float a, float b) {
		if (a < b) {
			return a;
		}
		return b;
	}
	
	/// <summary>
	/// Moves the point fOffDistance along slope K (dz/dx); tmpOffX = d / sqrt(K*K + 1) keeps the
	/// step length d. Here x moves toward 0, and x = 0 takes the negative-side branch;
	/// FollKOffPoint moves the other way. E.g. K = 0, d = 2 takes x = 5 to 3 here and to 7 there.
	/// </summary>
	public static void NoFollKOffPoint(float K, ref float fPointX, ref float fPointZ, float fOffDistance) {
		
		float tmpOffX = Mathf.Sqrt(fOffDistance * fOffDistance / (K * K + 1));

		if (fPointX > 0) {
			fPointX = fPointX - tmpOffX;
			fPointZ = fPointZ - K * tmpOffX;
		}else{
			tmpOffX *= -1;
			fPointX = fPointX - tmpOffX;
			fPointZ = fPointZ - K * tmpOffX;
		}
	}
	
	public static void FollKOffPoint(float K, ref float fPointX, ref float fPointZ, float fOffDistance) {

	    float tmpOffX = Mathf.Sqrt(fOffDistance * fOffDistance / (K * K + 1));
		
		if (fPointX > 0) {
			fPointX = fPointX + tmpOffX;
			fPointZ = fPointZ + K * tmpOffX;
		}else{
			tmpOffX *= -1;
			fPointX = fPointX + tmpOffX;
			fPointZ = fPointZ + K * tmpOffX;
		}
	}
	// 把一个点往内线方向移动移动
	public static void InnerOffPoint(ref float fPointX, ref float fPointZ, float fOffDistance) {
		//越接近0 说明点在中线上	
		if (fPointX > -0.1f && fPointX < 0.1f) {
			// Near x = 0 the slope below would divide by about zero, so only z moves, toward 0.
			if (fPointZ > 0) {
				fPointZ = fPointZ - fOffDistance;
			}else{
				fPointZ += fOffDistance;
			}
			return;
		}
		// Otherwise the point moves fOffDistance along the line to the bend centre picked by the
		// sign of z, toward that centre; e.g. (120, 130) with d = 2 becomes (118, 130).
		float tmpPointX = 0;
		float tmpPointZ = CommonData.m_fHalfStraFieldLen;
		if (fPointZ < 0) {
			tmpPointZ = -CommonData.m_fHalfStraFieldLen;
		}
		float k = (tmpPointZ - fPointZ) / (tmpPointX - fPointX);
		float tmpOffX = Mathf.Sqrt(fOffDistance * fOffDistance / (k * k + 1));
		if (fPointX > 0) {
			fPointX = fPointX - tmpOffX;
			fPointZ = fPointZ - k * tmpOffX;
		}else{
			tmpOffX *= -1;
			fPointX = fPointX - tmpOffX;
			fPointZ = fPointZ - k * tmpOffX;
		}
	}
	
	/// <summary>
	/// Uses the same centre and slope as InnerOffPoint, but the step goes away from the centre:
	/// (120, 130) with d = 2 becomes (122, 130).
	/// </summary>
	public static void OutOffPoint(ref float fPointX, ref float fPointZ, float fOffDistance) {
		if (fPointX > -0.1f && fPointX < 0.1f) {
			if (fPointZ > 0) {
				fPointZ = fPointZ + fOffDistance;
			}else{
				fPointZ -= fOffDistance;
			}
			return;
		}
		float tmpPointX = 0;
		float tmpPointZ = CommonData.m_fHalfStraFieldLen;
		if (fPointZ < 0) {
			tmpPointZ = -CommonData.m_fHalfStraFieldLen;
		}
		float k = (tmpPointZ - fPointZ) / (tmpPointX - fPointX);
		float tmpOffX = Mathf.Sqrt(fOffDistance * fOffDistance / (k * k + 1));
		if (fPointX > 0) {
			fPointX = fPointX + tmpOffX;
			fPointZ = fPointZ + k * tmpOffX;
		}else{
			tmpOffX *= -1;
			fPointX = fPointX + tmpOffX;
			fPointZ = fPointZ + k * tmpOffX;
		}
	}
	
	/*---------------------------------------> 实时计算 START <-------------------------------------*/	
	// 在直跑道上构造一个矩形区域，矩形区域面向horse, height 是矩形区域的长度，HalfWidth是矩形区域的宽度/2
	public static void ConstructRect(Transform transform, float HalfWidth, float startJumpDis, 
	      ref float xLeft, ref float yLeft,
	      ref float xTop, ref float yTop, 
	      ref float xDown, ref float yDown,
		  ref float xRight, ref float yRight) {
		// With x about 0 the area is axis-aligned: z spans position ± HalfWidth, and x runs from 0
		// to startJumpDis, toward +x when z > 0 and toward -x otherwise.
		if (Mathf.Abs(transform.position.x) < 0.001f) {
			if (transform.position.z > 0) {
				xLeft = 0;
				yLeft = transform.position.z - HalfWidth;

				xTop = 0;
				yTop = transform.position.z + HalfWidth;
				
				xDown = startJumpDis;
				yDown = yLeft;
				
				xRight = startJumpDis;
				yRight = yTop;
			} else {
				xLeft = 0;
				yLeft = transform.position.z + HalfWidth;
				
				xTop = 0;
				yTop = transform.position.z - HalfWidth;

				xDown = -startJumpDis;
				yDown = yLeft;
				
				xRight = -startJumpDis;
				yRight = yTop;
			}
			return;
		}
			
		// 确立左下角的两个点 (xLeft, yLeft)(xDown, yDown)偏移到内线
		xLeft = transform.position.x;
		yLeft = transform.position.z;
		// Left ends HalfWidth toward the bend centre and Top HalfWidth away, so Left–Top is a
		// radial segment 2 * HalfWidth long.
		InnerOffPoint(ref xLeft, ref yLeft, HalfWidth);
		// 确立右上角的两个点 (xTop, yTop)(xRight, yRight)偏移到外线
		xTop = transform.position.x;
		yTop = transform.position.z;
		OutOffPoint(ref xTop, ref yTop, HalfWidth);
		// 矩形与直线垂直   (ox1 - ox2) (oy1 - oy2) = -1 水平斜率设为x，求出垂直斜率
		Vector2 vtHW = new Vector2(xLeft - xTop, yLeft - yTop);
		float kx, ky;
		// kx and ky give k2 = kx / ky = -vtHW.x / vtHW.y, the slope perpendicular to Left–Top,
		// along which Down and Right are pushed by startJumpDis.
		kx = Mathf.Sqrt((vtHW.x * vtHW.x) / (vtHW.y * vtHW.y + vtHW.x * vtHW.x));
		ky= -((vtHW.y * kx) / vtHW.x);
		xDown = xLeft;
		yDown = yLeft;
		float k2 = kx / ky;   // k2为curHeight为的垂直斜率
		// Uses Foll when x and z share a sign and NoFoll otherwise. With z exactly 0 neither
		// branch runs: Down stays at Left and Right keeps the caller's value.
		if ((transform.position.z > 0 && transform.position.x > 0) || (transform.position.z < 0 && transform.position.x < 0)) {
			FollKOffPoint(k2, ref xDown, ref yDown, startJumpDis);
			xRight = xTop;
			yRight = yTop;
			FollKOffPoint(k2, ref xRight, ref yRight, startJumpDis);
		} else if ((transform.position.z > 0 && transform.position.x < 0) || (transform.position.z < 0 && transform.position.x > 0)) {
			NoFollKOffPoint(k2, ref xDown, ref yDown, startJumpDis);
			xRight = xTop;
			yRight = yTop;
			NoFollKOffPoint(k2, ref xRight, ref yRight, startJumpDis);
		} 			
	}
	
	
	/// <summary>
	/// Gives enum_none unless the obstacle is inside rect; a null rect counts as outside. On a bend
	/// it compares the horse's distance from the bend centre with cirDis: within fInnerJumpDis it
	/// jumps, nearer goes left and farther goes right. E.g. cirDis 120, distance 118 and
	/// fInnerJumpDis 1 give left. On a straight it compares x the same way, with a horse |x| larger
	/// than the obstacle's meaning right.
	/// </summary>
	public static EuOperateDir GetOperateDir(Transform obstTs, Transform horTs, float fInnerJumpDis, float cirDis, CRect rect) {
		float curseDis;
		if (IsInside(rect, new Point( obstTs.position.x, obstTs.position.z))) {
			if (Mathf.Abs(obstTs.position.z) > CommonData.m_fHalfStraFieldLen) {
				curseDis = GetDisToCenter(horTs.position.x, horTs.position.z);
				if (Mathf.Abs(curseDis - cirDis) < fInnerJumpDis) {
					return EuOperateDir.enum_jump;
				} else if (curseDis < cirDis) {
					return EuOperateDir.enum_left;
				} else {
					return EuOperateDir.enum_right;
				}
			} else {
				if (Mathf.Abs(horTs.position.x - obstTs.position.x) < fInnerJumpDis) {
					return EuOperateDir.enum_jump;
				} else if (Mathf.Abs(horTs.position.x) > Mathf.Abs(obstTs.position.x)) {
					return EuOperateDir.enum_right;
				} else {
					return EuOperateDir.enum_left;
				} 
			}
		} 
		return EuOperateDir.enum_none;
	}
	
	/*---------------------------------------> 实时计算 END <-------------------------------------*/	
	
	// 矩形： pass
	// 矩形: xLeft -> rect.xLeft;
	// xTop -> rect.xTop;
	// xRight -> rect.xRight;
	// xDown -> rect.xDown;
	public static void Construct(Transform ts, CRect rect, float fViewDis, float fHalfWidth) {
		// vtTmp is fViewDis ahead along the facing direction; the area spans from there back to
		// the horse.
		Vector3 vtTmp = ts.position + (ts.forward * fViewDis);
		if (rect == null) {
			rect = new CRect();	
		}
		// These seeds matter only on a bend, where each corner is then moved HalfWidth in or out;
		// the straight branch overwrites them. Left and Down end on the inner side, Top and Right
		// on the outer side.
		rect.xLeft = vtTmp.x;
		rect.yLeft = vtTmp.z;
		rect.xTop = vtTmp.x;
		rect.yTop = vtTmp.z;
		rect.xRight = ts.position.x;
		rect.yRight = ts.position.z;
		rect.xDown = ts.position.x;
		rect.yDown = ts.position.z;

		if (Mathf.Abs(ts.position.z) > CommonData.m_fHalfStraFieldLen) {
			InnerOffPoint(ref rect.xLeft, ref rect.yLeft, fHalfWidth);
			OutOffPoint(ref rect.xTop, ref rect.yTop, fHalfWidth);
			InnerOffPoint(ref rect.xDown, ref rect.yDown, fHalfWidth);
			OutOffPoint(ref rect.xRight, ref rect.yRight, fHalfWidth);
		} else {
			// E.g. horse at (120, 0) facing +z, fViewDis 8.4, fHalfWidth 1.25: Left (118.75, 8.4),
			// Top (121.25, 8.4), Right (121.25, 0), Down (118.75, 0).
			if (ts.position.x > 0) {
				rect.xLeft = vtTmp.x - fHalfWidth;
				rect.yLeft = vtTmp.z;
				rect.xTop = vtTmp.x + fHalfWidth;
				rect.yTop = vtTmp.z;
				rect.xRight = ts.position.x + fHalfWidth;
				rect.yRight = ts.position.z;
				rect.xDown = ts.position.x - fHalfWidth;
				rect.yDown = ts.position.z;
			} else {
				rect.xLeft = vtTmp.x + fHalfWidth;
				rect.yLeft = vtTmp.z;
				rect.xTop = vtTmp.x - fHalfWidth;
				rect.yTop = vtTmp.z;
				rect.xRight = ts.position.x - fHalfWidth;
				rect.yRight = ts.position.z;
				rect.xDown = ts.position.x + fHalfWidth;
				rect.yDown = ts.position.z;
			}
		}

	}
	
	/// <summary>
	/// Distance to (0, 130), or to (0, -130) only when y &lt; -130; e.g. (0, 250) gives 120 and
	/// (10, -140) about 14.14.
	/// </summary>
	public static float GetDisToCenter(float x, float y) {
		float calY = CommonData.m_fHalfStraFieldLen;
		if (y < -CommonData.m_fHalfStraFieldLen) {
			calY = -CommonData.m_fHalfStraFieldLen;
		}
		return Mathf.Sqrt(x * x + (y - calY) * (y - calY));
	} 
}
