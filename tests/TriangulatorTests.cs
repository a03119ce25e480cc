/*
 * Checks that Triangulator splits the concave arrow, in either winding, into n−2 triangles whose
 * unsigned areas sum to the arrow's area.
 */
using System;
using UnityEngine;
using Xunit;

public class TriangulatorTests {
	// An arrow head, counter-clockwise, area 1; the first corner's triangle holds the reflex corner.
	static readonly Vector2[] arrow = {
		new Vector2(2, 1), new Vector2(0, 2), new Vector2(1, 1), new Vector2(0, 0)
	};

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ConcavePolygonIsCoveredByNMinusTwoTriangles(bool clockwise) {
		Vector2[] points = (Vector2[])arrow.Clone();
		// Reversing yields clockwise order, so both windings are exercised.
		if (clockwise) Array.Reverse(points);

		int[] triangles = new Triangulator(points).Triangulate();

		Assert.Equal(3 * (points.Length - 2), triangles.Length);
		float covered = 0;
		for (int i = 0; i < triangles.Length; i += 3) {
			Vector2 a = points[triangles[i]], b = points[triangles[i + 1]], c = points[triangles[i + 2]];
			// Half the absolute cross product gives each triangle's area regardless of its
			// winding.
			covered += Math.Abs((b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x)) / 2;
		}
		// Compares to four decimal places to allow float rounding.
		Assert.Equal(1f, covered, 4);
	}
}
