/*
 * Evaluates a single cubic Bezier curve from four local-space control points. The static Bezier
 * class holds the formulas that both BezierCurve and BezierSpline use. The component converts
 * results to world space through its transform, and draws the curve in the editor as 20 segments.
 */
using UnityEngine;

namespace Velnotia {
	public static class Bezier {

		/// <summary>
		/// t is clamped to 0..1. For example, at t=0.5 the weights are 0.125, 0.375, 0.375 and
		/// 0.125, so the Reset points with x 1..4 give x=0.125+0.75+1.125+0.5=2.5.
		/// </summary>
		public static Vector3 GetPoint (Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {

			t = Mathf.Clamp01(t);

			float oneMinusT = 1f - t;
			return
				oneMinusT * oneMinusT * oneMinusT * p0 +
				3f * oneMinusT * oneMinusT * t * p1 +
				3f * oneMinusT * t * t * p2 +
				t * t * t * p3;
		}
		
		/// <summary>
		/// With the Reset points, each difference is (1,0,0), and the weights sum to
		/// 3(1-t)^2+6(1-t)t+3t^2=3, so the derivative is (3,0,0) for any t.
		/// </summary>
		public static Vector3 GetFirstDerivative (Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {

			t= Mathf.Clamp01(t);
				float oneMinusT = 1f - t;
			return
				3f * oneMinusT * oneMinusT * (p1 - p0) +
				6f * oneMinusT * t * (p2 - p1) +
				3f * t * t * (p3 - p2);
		}
	}

	public class BezierCurve : MonoBehaviour {
		
		public Vector3[] points;

		/// <summary>
		/// Unity calls this when the component is added or reset in the editor. It gives a straight
		/// line along x.
		/// </summary>
		public void Reset () {
			points = new Vector3[] {
				new Vector3(1f, 0f, 0f),
				new Vector3(2f, 0f, 0f),
				new Vector3(3f, 0f, 0f),
				new Vector3(4f, 0f, 0f)
			};
		}
		
		public Vector3 GetLocalPoint (float t) {
			return Bezier.GetPoint(points[0], points[1], points[2], points[3], t);
		}

		public Vector3 GetPoint (float t) {
			return transform.TransformPoint(Bezier.GetPoint(points[0], points[1], points[2], points[3], t));
		}
		
		/// <summary>
		/// TransformPoint also applies translation, so subtracting transform.position leaves only
		/// rotation and scale applied to the derivative.
		/// </summary>
		public Vector3 GetVelocity (float t) {
			return transform.TransformPoint(Bezier.GetFirstDerivative(points[0], points[1], points[2], points[3], t)) - transform.position;
		}
		
		/// <summary>
		/// A zero velocity normalizes to the zero vector.
		/// </summary>
		public Vector3 GetDirection (float t) {
			return GetVelocity(t).normalized;
		}

		public Vector3 GetPointInWorld(int index){
			return transform.TransformPoint (points [index]);
		}

		/// <summary>
		/// Samples t = 0, 0.05, ... 1 and joins consecutive samples with 20 cyan lines.
		/// </summary>
		private void OnDrawGizmos () {
			int steps=20;
			Gizmos.color = Color.cyan;
			Vector3 lineStart = GetPoint(0f);
			for (int i = 1; i <= steps; i++) {
				Vector3 lineEnd = GetPoint(i / (float)steps);
				Gizmos.DrawLine(lineStart, lineEnd);
				lineStart = lineEnd;
			}
		}
	}
}
