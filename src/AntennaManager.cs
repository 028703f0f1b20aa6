/*
 * Maps a latency value to an antenna level, forcing None when networker 0 is disconnected, and
 * shows the level as '#' marks in the debug label.
 */
using UnityEngine;

public class AntennaManager
{
	public enum eAntennaType
	{
		None,
		Step_1,
		Step_2,
		Step_3
	}

	private eAntennaType _currentType;

	public AntennaManager()
	{

	}

	/// <summary>
	/// Example: -1 or 301 gives Step_1, 200 gives Step_2, 150 gives Step_3.
	/// </summary>
	public void setAntennaType(long p_minLatency)
	{
		if (!NetworkManager.getNetworker(0).CONNECTED)
		{
			_currentType = eAntennaType.None;
		}
		else
		{
			if (p_minLatency == -1)
			{
				_currentType = eAntennaType.Step_1;
			}
			else if (p_minLatency > 300)
			{
				_currentType = eAntennaType.Step_1;
			}
			else if (p_minLatency <= 150)
			{
				_currentType = eAntennaType.Step_3;
			}
			else if (p_minLatency <= 300)
			{
				_currentType = eAntennaType.Step_2;
			}
		}
		
		UpdateAntennaShape();
	}

	void UpdateAntennaShape()
	{
		Debug.Log("Current AntenaType : " + _currentType);

		string antenaStr = " ";

		// The loop ends once the cast index passes the current level, so None yields one '#' and
		// Step_3 four.
		for (int i = 0; ; ++i)
		{
			eAntennaType type = (eAntennaType)i;

			if ((int)type > (int)_currentType)
			{
				break;
			}

			antenaStr += "#";
		}

		DebugLabel.antennaStr = antenaStr;
	}
}
