// Stand-in for 2D Toolkit's tk2dClippedSprite: a sprite showing only its clip rect (0..1 of the sprite); keeps the rect, drawing is plain.
using UnityEngine;

public class tk2dClippedSprite : tk2dBaseSprite
{
	[SerializeField] Rect _clipRect = new Rect(0, 0, 1, 1);

	public Rect ClipRect
	{
		get { return _clipRect; }
		set
		{
			_clipRect = value;
			Build();
		}
	}
}
