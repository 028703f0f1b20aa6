/*
 * Builds radial-sprite geometry as a 4×4 grid of sixteen vertices from a four-corner sprite
 * definition, plus a 54-entry triangle index list over that grid. SetRadialSpriteGeom fills
 * positions and UVs at offset, and SetRadialSpriteindices adds vStart to each grid index, so
 * vStart must name the same first vertex that offset does.
 */
using UnityEngine;
public class tk2dRadialSpriteGeomGen {
	
	public static void SetRadialSpriteindices(int[] indices, int offset, int vStart, tk2dSpriteDefinition spriteDef)
	{
		// A definition without exactly four positions gets no indices, and the array is left
		// unchanged.
		if (spriteDef.positions.Length == 4)
		{
			// Nine rows of two triangles; a triple that repeats one vertex, such as 1,1,1, has
			// zero area and draws nothing, yet keeps the list at 54 entries.
			int[] idx = new int[]
			{
				0,  4,  1,  1,  4,  5,
				1,  1,  1,  2,  2,  2,
				2,  6,  3,  3,  6,  7,
				4,  4,  4,  5,  5,  5,
				6,  6,  6,  7,  7,  7,
				8, 12,  9,  9, 12, 13,
				9,  9,  9, 10, 10, 10,
				10, 14, 11, 11, 14, 15,
				5,  5,  5,  5,  5,  5,
			};
			
			int count = idx.Length;
			
			for (int i = 0; i < count; ++i)
			{
				// indices must hold at least offset + 54 entries.
				indices[offset + i] = vStart + idx[i];
			}
		}
	}
		
	/// <summary>
	/// Writes vertex row*4+column at offset: corners take definition corners 0–3, edge slots take
	/// center ± a half-edge, and the four inner slots take the center, so several vertices
	/// coincide.
	/// </summary>
	public static void SetRadialSpriteGeom(Vector3[] pos, Vector2[] uv, Vector3[] norm, Vector4[] tang, int offset, tk2dSpriteDefinition spriteDef, Vector3 scale)
	{
		#region Position
		// Midpoint of corners 0 and 3, scaled like the corner positions below.
		Vector3 center = Vector3.Scale( (spriteDef.positions[3] - spriteDef.positions[0]) * 0.5f + spriteDef.positions[0], scale );
		
	    // With corners (0,0), (0,2), (4,0), (4,2) and scale 1: v_dir = (0,1), h_dir = (2,0) and
	    // center = (2,1), so center - h_dir = (0,1) is the midpoint of edge 0–1.
	    Vector3 v_dir = Vector3.Scale( (spriteDef.positions[1] - spriteDef.positions[0]), scale ) * 0.5f;
	    Vector3 h_dir = Vector3.Scale( (spriteDef.positions[2] - spriteDef.positions[0]), scale ) * 0.5f;
		
		pos[offset+1*4+1] = pos[offset+1*4+2] = pos[offset+2*4+1] = pos[offset+2*4+2] = center;
		
		pos[offset+0*4+0] = Vector3.Scale( spriteDef.positions[0], scale );
		pos[offset+0*4+3] = Vector3.Scale( spriteDef.positions[1], scale );
		pos[offset+3*4+0] = Vector3.Scale( spriteDef.positions[2], scale );
		pos[offset+3*4+3] = Vector3.Scale( spriteDef.positions[3], scale );
		
		pos[offset+0*4+1] = pos[offset+0*4+2] = center - h_dir;
		pos[offset+1*4+0] = pos[offset+2*4+0] = center - v_dir;
		pos[offset+1*4+3] = pos[offset+2*4+3] = center + v_dir;
		pos[offset+3*4+1] = pos[offset+3*4+2] = center + h_dir;
		#endregion
		
		#region UV
		// The UV center is uv0 plus both half-edges; the edge midpoints follow the same ± pattern
		// as the positions.
		Vector2 v_diruv = ( spriteDef.uvs[1] - spriteDef.uvs[0] ) * 0.5f;
		Vector2 h_diruv = ( spriteDef.uvs[2] - spriteDef.uvs[0] ) * 0.5f;
		Vector2 centeruv = spriteDef.uvs[0] + v_diruv + h_diruv;
		
		uv[offset+1*4+1] = uv[offset+1*4+2] = uv[offset+2*4+1] = uv[offset+2*4+2] = centeruv;
		
		uv[offset+0*4+0] = spriteDef.uvs[0];
		uv[offset+0*4+3] = spriteDef.uvs[1];
		uv[offset+3*4+0] = spriteDef.uvs[2];
		uv[offset+3*4+3] = spriteDef.uvs[3];
		
		uv[offset+0*4+1] = uv[offset+0*4+2] = centeruv - h_diruv;
		uv[offset+1*4+0] = uv[offset+2*4+0] = centeruv - v_diruv;
		uv[offset+1*4+3] = uv[offset+2*4+3] = centeruv + v_diruv;
		uv[offset+3*4+1] = uv[offset+3*4+2] = centeruv + h_diruv;
		#endregion
		

		#region Normal
		// Normals and tangents are written at offset, like positions and UVs above.
		if (norm != null && spriteDef.normals != null)
		{
			// Skipped when either array is null; otherwise one entry is copied for each normal in
			// the definition.
			for (int i = 0; i < spriteDef.normals.Length; i++)
			{
				norm[offset + i] = spriteDef.normals[i];
			}
		}
		#endregion

		#region Tangents
		if (tang != null && spriteDef.tangents != null)
		{
			for (int i = 0; i < spriteDef.tangents.Length; i++)
			{
				tang[offset + i] = spriteDef.tangents[i];
			}
		}
		#endregion
	}
}
