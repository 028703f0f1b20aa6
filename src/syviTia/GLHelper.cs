/*
 * Draws lines in immediate-mode GL. A blended, vertex-colored line material is built once and
 * shared statically. Begin applies it and opens a GL.LINES batch with one color; DrawLine and both
 * DrawBox overloads only emit vertex pairs and must run between Begin and End. DrawRect opens and
 * closes its own batch. SetWorldMatrix reads Camera.current, which Unity sets during rendering
 * callbacks.
 */
using UnityEngine;

namespace syviTia
{
	/// <summary>
	/// 說明：
	/// 		GLHelper用來設定場景內世界矩陣
	/// </summary>
	public class GLHelper
	{
		#region static function.
		static Material	_lineMtrl;
		static void	CreateLineMtrl ()
		{
			// The material is created once and reused by every later call.
			if (null != _lineMtrl)
				return;
			_lineMtrl = new Material ("Shader \"Lines/Colored Blended\" {" +
                "SubShader { Pass { " +
                "    Blend SrcAlpha OneMinusSrcAlpha " +
                "    ZWrite Off Cull Off Fog { Mode Off } " +
                "    BindChannels {" +
                "      Bind \"vertex\", vertex Bind \"color\", color }" +
                "} } }" );

			// HideAndDontSave keeps the material and shader out of the hierarchy and stops them
			// being unloaded on scene changes.
			_lineMtrl.hideFlags = HideFlags.HideAndDontSave;
			_lineMtrl.shader.hideFlags = HideFlags.HideAndDontSave;
		}

		public static void	Begin (Color color)
		{
			CreateLineMtrl ();
			// set the current material
			_lineMtrl.SetPass (0);

			GL.Begin (GL.LINES);
			GL.Color (color);
		}
		
		public static void	DrawLine (Vector3 p1, Vector3 p2)
		{
			GL.Vertex (p1);
			GL.Vertex (p2);
		}
		
		/// <summary>
		/// GL.LINES takes independent vertex pairs, so each corner is sent twice to close the four
		/// edges; all points lie at z = 0.
		/// </summary>
		public static void	DrawRect(Rect rt, Color color)
		{
			CreateLineMtrl ();
			// set the current material
			_lineMtrl.SetPass (0);

			GL.Begin (GL.LINES);
			GL.Color (color);
			GL.Vertex (new Vector3 (rt.xMin, rt.yMin, 0));
			GL.Vertex (new Vector3 (rt.xMax, rt.yMin, 0));
			
			GL.Vertex (new Vector3 (rt.xMax, rt.yMin, 0));
			GL.Vertex (new Vector3 (rt.xMax, rt.yMax, 0));

			GL.Vertex (new Vector3 (rt.xMax, rt.yMax, 0));
			GL.Vertex (new Vector3 (rt.xMin, rt.yMax, 0));

			GL.Vertex (new Vector3 (rt.xMin, rt.yMax, 0));
			GL.Vertex (new Vector3 (rt.xMin, rt.yMin, 0));
			GL.End ();
		}
		
		/// <summary>
		/// 畫盒子，中心為Vector3(0,0,0)
		/// </summary>
		/// <param name="size">Size.</param>
		public static void	DrawBox(Vector3 size)
		{
			// size is a half-extent: corners sit at plus or minus size, so (1,1,1) draws a 2-unit
			// cube as 12 edges from 24 vertices.
			Vector3 v0 = new Vector3 (-size.x, -size.y, -size.z);
			Vector3 v1 = new Vector3 (-size.x, -size.y, size.z);
			Vector3 v2 = new Vector3 (size.x, -size.y, size.z);
			Vector3 v3 = new Vector3 (size.x, -size.y, -size.z);
			Vector3 v4 = new Vector3 (-size.x, size.y, -size.z);
			Vector3 v5 = new Vector3 (-size.x, size.y, size.z);
			Vector3 v6 = new Vector3 (size.x, size.y, size.z);
			Vector3 v7 = new Vector3 (size.x, size.y, -size.z);

			GL.Vertex (v0);	GL.Vertex (v1);	GL.Vertex (v1);	GL.Vertex (v2);
			GL.Vertex (v2);	GL.Vertex (v3);	GL.Vertex (v3);	GL.Vertex (v0);
			GL.Vertex (v0);	GL.Vertex (v4);	GL.Vertex (v1);	GL.Vertex (v5);
			GL.Vertex (v2);	GL.Vertex (v6);	GL.Vertex (v3);	GL.Vertex (v7);
			GL.Vertex (v4);	GL.Vertex (v5);	GL.Vertex (v5);	GL.Vertex (v6);
			GL.Vertex (v6);	GL.Vertex (v7);	GL.Vertex (v7);	GL.Vertex (v4);
		}

		public static void	DrawBox(Vector3 center, Vector3 size)
		{
			Vector3 x = Vector3.right * size.x;
			Vector3 y = Vector3.up * size.y;
			Vector3 z = Vector3.forward * size.z;
			
			// The array holds the eight corner positions, bottom four then top four.
			Vector3[] color = {center - x - y - z,
				center - x - y + z,
				center + x - y + z,
				center + x - y - z,
				
				center - x + y - z,
				center - x + y + z,
				center + x + y + z,
				center + x + y - z};
			
			// Each pass draws one bottom edge, one top edge and one upright. At i = 3 the modulo
			// links corner 3 back to 0, closing both rings.
			for (int i=0; i<4; i++)
			{
				GL.Vertex(color[i]);             GL.Vertex(color[(i + 1) % 4]);  // bottom ring
				GL.Vertex(color[4 + i]);         GL.Vertex(color[4 + (i + 1) % 4]);  // top ring
				GL.Vertex(color[i]);             GL.Vertex(color[i + 4]);           // side
			}
		}
		
		public static void	End ()
		{
			GL.End ();
		}
		
		public static void	SetWorldMatrix(Transform tm)
		{
			// Vertices sent afterwards are treated as being in tm's local space.
			GL.modelview = Camera.current.worldToCameraMatrix * tm.localToWorldMatrix;
		}
		
		public static void	SetWorldMatrix(Matrix4x4 mat)
		{
			GL.modelview = Camera.current.worldToCameraMatrix * mat;
		}
		#endregion
	}

}; // namespace syviTia
