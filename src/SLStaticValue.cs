using System;
using UnityEngine;

/// <summary>
/// Fixed drawing data of the NGUI Hero machine (SL52, table_hero): the pay-line segments SLPayLine
/// draws and the frames of SLLightEffect's button light.
/// A line runs from the left edge (x -605) through the middle of each reel's symbol on that line to
/// the right edge (x 605); straight runs are one segment. Rows are 135 apart (SLMark), row 1 in the
/// middle, and the five reels split the width evenly.
/// </summary>
public static class SLStaticValue
{
	// Row per reel of the 20 lines, as HeroRillManager.g_bPayLine has them (2 top, 0 bottom).
	static readonly byte[,] payLineRows = {{1,1,1,1,1},
										   {2,2,2,2,2},
										   {0,0,0,0,0},
										   {2,1,0,1,2},
										   {0,1,2,1,0},
										   {1,2,2,2,1},
										   {1,0,0,0,1},
										   {2,2,1,0,0},
										   {0,0,1,2,2},
										   {1,2,1,0,1},
										   {1,0,1,2,1},
										   {2,1,1,1,2},
										   {0,1,1,1,0},
										   {2,1,2,1,2},
										   {0,1,0,1,0},
										   {1,1,2,1,1},
										   {1,1,0,1,1},
										   {2,2,0,2,2},
										   {0,0,2,0,0},
										   {1,2,0,2,1}};

	const float LINE_LEFT = -605f;
	const float LINE_RIGHT = 605f;
	const float ROW_HEIGHT = 135f;
	const int MAX_POINTS = FPDefineSL52.SL52_NUM_OF_WHEEL + 2;

	// Segments per line, and per segment its start point, angle (degrees) and length; vPayLinePos
	// also holds the end point after the last segment.
	public static readonly int[] vPayLineFrames = new int[FPDefineSL52.SL52_MAX_PAYLINE];
	public static readonly Vector3[,] vPayLinePos = new Vector3[FPDefineSL52.SL52_MAX_PAYLINE, MAX_POINTS];
	public static readonly float[,] vPayLineAngle = new float[FPDefineSL52.SL52_MAX_PAYLINE, MAX_POINTS - 1];
	public static readonly int[,] vPayLineLength = new int[FPDefineSL52.SL52_MAX_PAYLINE, MAX_POINTS - 1];

	// Sprites light_01 to light_09, the ones the "light_0" name takes, in order.
	public static readonly int[] btnLightId = {1, 2, 3, 4, 5, 6, 7, 8, 9};
	public static readonly int btnLightFrame = btnLightId.Length;

	static SLStaticValue()
	{
		int reels = FPDefineSL52.SL52_NUM_OF_WHEEL;
		float reelWidth = (LINE_RIGHT - LINE_LEFT) / reels;

		for (int line = 0; line < FPDefineSL52.SL52_MAX_PAYLINE; line++)
		{
			Vector3[] points = new Vector3[MAX_POINTS];
			points[0] = new Vector3(LINE_LEFT, (payLineRows[line, 0] - 1) * ROW_HEIGHT, 0f);
			for (int reel = 0; reel < reels; reel++)
			{
				points[reel + 1] = new Vector3(LINE_LEFT + reelWidth * (reel + 0.5f), (payLineRows[line, reel] - 1) * ROW_HEIGHT, 0f);
			}
			points[reels + 1] = new Vector3(LINE_RIGHT, (payLineRows[line, reels - 1] - 1) * ROW_HEIGHT, 0f);

			int frames = 0;
			vPayLinePos[line, 0] = points[0];
			for (int i = 1; i < MAX_POINTS; i++)
			{
				Vector3 start = vPayLinePos[line, frames];
				float angle = (float)(Math.Atan2(points[i].y - start.y, points[i].x - start.x) * 180.0 / Math.PI);
				// A point that keeps the direction of the segment so far only lengthens it.
				if (frames > 0 && Math.Abs(angle - vPayLineAngle[line, frames - 1]) < 0.01f)
				{
					frames--;
					start = vPayLinePos[line, frames];
				}
				vPayLineAngle[line, frames] = angle;
				vPayLineLength[line, frames] = Mathf.RoundToInt(Vector3.Distance(start, points[i]));
				frames++;
				vPayLinePos[line, frames] = points[i];
			}
			vPayLineFrames[line] = frames;
		}
	}
}
