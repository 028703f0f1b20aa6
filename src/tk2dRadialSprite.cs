using UnityEngine;

/// <summary>
/// A sprite filled radially, clockwise from the top, by Value (0 to 1). The geometry is the 4x4
/// grid of tk2dRadialSpriteGeomGen: four quarters of (corner, two edge midpoints, center). With
/// definition corners 0 to 3 at bottom-left, bottom-right, top-left, top-right, the quarters fill
/// in the order top-right, bottom-right, bottom-left, top-left.
/// </summary>
[AddComponentMenu("2D Toolkit/Sprite/tk2dRadialSprite")]
public class tk2dRadialSprite : tk2dBaseSprite {
	[SerializeField] float _value = 1f;

	Vector3[] meshVertices = new Vector3[16];
	Vector2[] meshUvs = new Vector2[16];
	int[] meshIndices = new int[54];

	// Per quarter, in fill order: the edge midpoint the fill starts from, the corner, and the edge
	// midpoint it ends at, as grid indices.
	static readonly int[,] quarters = new int[,] {
		{ 14, 15, 11 },
		{ 7, 3, 2 },
		{ 1, 0, 4 },
		{ 8, 12, 13 },
	};

	public float Value
	{
		get {
			return _value;
		}
		set {
			float v = Mathf.Clamp01(value);
			if(_value != v) {
				_value = v;
				Build();
			}
		}
	}

	public override void Build()
	{
		tk2dSpriteDefinition def = CurrentSprite;
		if(def == null || def.positions == null || def.positions.Length != 4)
			return;

		tk2dRadialSpriteGeomGen.SetRadialSpriteGeom(meshVertices, meshUvs, null, null, 0, def, scale);
		tk2dRadialSpriteGeomGen.SetRadialSpriteindices(meshIndices, 0, 0, def);

		Vector3 center = meshVertices[5];
		Vector2 centeruv = meshUvs[5];
		for(int q = 0; q < 4; q++) {
			// The part of this quarter that is filled, 0 to 1.
			float fill = Mathf.Clamp01(_value * 4f - q);
			int start = quarters[q, 0], corner = quarters[q, 1], end = quarters[q, 2];
			if(fill <= 0f) {
				// Empty quarters fold into the center.
				meshVertices[start] = meshVertices[corner] = meshVertices[end] = center;
				meshUvs[start] = meshUvs[corner] = meshUvs[end] = centeruv;
			}
			else if(fill < 0.5f) {
				// The fill edge crosses the side from the start midpoint to the corner; tan gives
				// where a ray at that angle meets it.
				float t = (float)System.Math.Tan(fill * Mathf.PI * 0.5f);
				meshVertices[corner] = meshVertices[end] = Vector3.Lerp(meshVertices[start], meshVertices[corner], t);
				meshUvs[corner] = meshUvs[end] = Vector2.Lerp(meshUvs[start], meshUvs[corner], t);
			}
			else if(fill < 1f) {
				float t = (float)System.Math.Tan((1f - fill) * Mathf.PI * 0.5f);
				meshVertices[end] = Vector3.Lerp(meshVertices[end], meshVertices[corner], t);
				meshUvs[end] = Vector2.Lerp(meshUvs[end], meshUvs[corner], t);
			}
		}
	}
}
