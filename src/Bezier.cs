using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A chain of cubic Bezier segments, set in the Inspector as anchor, handle, handle, anchor, handle,
/// handle, anchor ... The points are in this object's own frame.
/// </summary>
public class Bezier : MonoBehaviour {

	public Vector3[] points = new Vector3[0];

	/// <summary>
	/// Each segment is measured along this many straight pieces.
	/// </summary>
	const int samples = 64;

	/// <summary>
	/// The whole curve, first anchor to last, as points at most step apart.
	/// </summary>
	public Vector3[] GetSpline(float step) {
		List<Vector3> spline = new List<Vector3>();
		if (points.Length > 0) {
			spline.Add(points[0]);
		}
		// Each segment starts at the anchor that ended the one before, so that point is skipped.
		EachSegment(step, (Vector3[] segment) => {
			for (int i = 1; i < segment.Length; i++) {
				spline.Add(segment[i]);
			}
		});
		return spline.ToArray();
	}

	/// <summary>
	/// Where the pylons stand: points along the whole curve, at most step apart.
	/// </summary>
	public Vector3[] GetPylonsPoints(float step) {
		return GetSpline(step);
	}

	/// <summary>
	/// Calls back once per segment, anchor to anchor, with its points at most step apart, both ends
	/// included.
	/// </summary>
	public void EachSegment(float step, System.Action<Vector3[]> callback) {
		for (int i = 0; i + 3 < points.Length; i += 3) {
			callback(getSegment(i, step));
		}
	}

	/// <summary>
	/// Evenly spaced points along the segment that starts at points[first]. The segment is measured
	/// as a fine line of samples; the gap between two points along that line is at most step, so the
	/// straight gap is too.
	/// </summary>
	Vector3[] getSegment(int first, float step) {
		var line = new Vector3[samples + 1];
		// along[i] is the length of the line from its start to sample i.
		var along = new float[samples + 1];
		for (int i = 0; i <= samples; i++) {
			line[i] = getPoint(first, (float)i / samples);
			if (i > 0) {
				along[i] = along[i - 1] + (line[i] - line[i - 1]).magnitude;
			}
		}
		float length = along[samples];

		int count = System.Math.Max(1, (int)System.Math.Ceiling(length / step));
		var result = new Vector3[count + 1];
		int j = 0;
		for (int n = 0; n < count; n++) {
			float target = length * n / count;
			while (j < samples - 1 && along[j + 1] < target) {
				j++;
			}
			float piece = along[j + 1] - along[j];
			result[n] = piece > 0 ? Vector3.Lerp(line[j], line[j + 1], (target - along[j]) / piece) : line[j];
		}
		result[count] = line[samples];
		return result;
	}

	Vector3 getPoint(int first, float t) {
		float u = 1 - t;
		return points[first] * (u * u * u) + points[first + 1] * (3 * u * u * t)
			+ points[first + 2] * (3 * u * t * t) + points[first + 3] * (t * t * t);
	}
}
