// Stand-in for 2D Toolkit's tk2dSlicedSprite: a nine-sliced sprite stretched to its dimensions; keeps them, drawing is plain.
using UnityEngine;

public class tk2dSlicedSprite : tk2dBaseSprite
{
	[SerializeField] Vector2 _dimensions = new Vector2(50, 50);

	public Vector2 dimensions
	{
		get { return _dimensions; }
		set
		{
			if (_dimensions != value)
			{
				_dimensions = value;
				Build();
			}
		}
	}
}
