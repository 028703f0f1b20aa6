/// <summary>
/// Pairs a resource name string with a UITexture, with no behavior.
/// </summary>
public class ThumbImageInfo 
{	

	public string strResourceName;
	public UITexture uitexureThumb;
}
