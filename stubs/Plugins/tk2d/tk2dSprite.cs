// Stand-in for 2D Toolkit's tk2dSprite: a sprite of a collection drawn as a quad; drawing is plain.
using UnityEngine;

public class tk2dSprite : tk2dBaseSprite
{
}
