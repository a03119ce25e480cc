using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ear clipping: splits a polygon of n points, in either winding, into n-2 triangles given as index
/// triples into the points.
/// </summary>
public class Triangulator {
	Vector2[] points;

	public Triangulator (Vector2[] _points) {
		points = _points;
	}

	public int[] Triangulate () {
		List<int> indices = new List<int>();
		List<int> ring = new List<int>();
		float area = 0;
		for (int i = 0; i < points.Length; i++) {
			ring.Add(i);
			Vector2 next = points[(i + 1) % points.Length];
			area += points[i].x * next.y - next.x * points[i].y;
		}
		// Counter-clockwise turns are positive; the other winding flips every test.
		float winding = Mathf.Sign(area);

		int v = 0, misses = 0;
		while (ring.Count > 2) {
			int n = ring.Count;
			v %= n;
			int a = ring[(v + n - 1) % n], b = ring[v], c = ring[(v + 1) % n];
			// An outline that crosses itself may have no ear left: after a full turn the corner
			// is cut anyway, so it always ends.
			if (misses >= n || IsEar(a, b, c, ring, winding)) {
				indices.Add(a);
				indices.Add(b);
				indices.Add(c);
				ring.RemoveAt(v);
				misses = 0;
			} else {
				v++;
				misses++;
			}
		}
		return indices.ToArray();
	}

	// A convex corner whose triangle holds none of the other points left.
	bool IsEar (int a, int b, int c, List<int> ring, float winding) {
		if (Cross(points[a], points[b], points[c]) * winding <= 0) {
			return false;
		}
		foreach (int p in ring) {
			if (p != a && p != b && p != c
				&& Cross(points[a], points[b], points[p]) * winding >= 0
				&& Cross(points[b], points[c], points[p]) * winding >= 0
				&& Cross(points[c], points[a], points[p]) * winding >= 0) {
				return false;
			}
		}
		return true;
	}

	static float Cross (Vector2 a, Vector2 b, Vector2 p) {
		return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
	}
}
