/*
 * Stores control points for a chain of cubic Bezier curves, in which each curve starts at the
 * previous curve's last point. The evaluation methods read only points[0] to points[3].
 */
using UnityEngine;

namespace Velnotia {
	public class BezierSpline : MonoBehaviour {
		
		public Vector3[] points;

		public void Reset () {
			points = new Vector3[] {
				new Vector3(1f, 0f, 0f),
				new Vector3(2f, 0f, 0f),
				new Vector3(3f, 0f, 0f),
				new Vector3(4f, 0f, 0f)
			};
		}
		
		public Vector3 GetPoint (float t) {
			return transform.TransformPoint(Bezier.GetPoint(points[0], points[1], points[2], points[3], t));
		}
		
		public Vector3 GetVelocity (float t) {
			return transform.TransformPoint(Bezier.GetFirstDerivative(points[0], points[1], points[2], points[3], t)) - transform.position;
		}
		
		public Vector3 GetDirection (float t) {
			return GetVelocity(t).normalized;
		}
		
		/// <summary>
		/// The current last point is reused as the start of the new curve, and three new points
		/// follow it at 1-unit steps in x. For example, from the Reset points (x 1..4), the array
		/// grows to 7 entries with x 5, 6 and 7.
		/// </summary>
		public void AddCurve () {
			Vector3 point = points[points.Length - 1];
			System.Array.Resize(ref points, points.Length + 3);
			point.x += 1f;
			points[points.Length - 3] = point;
			point.x += 1f;
			points[points.Length - 2] = point;
			point.x += 1f;
			points[points.Length - 1] = point;
		}

		/// <summary>
		/// Each curve after the first adds 3 points, so 4 points give 1 curve and 7 points give
		/// (7-1)/3=2.
		/// </summary>
		public int CurveCount {
			get {
				return (points.Length - 1) / 3;
			}
		}
	}
}
