// Stand-in for the SysFont plug-in's SysFont: holds the text alignment the plug-in's texts take.
public static class SysFont
{
	public enum Alignment { Left, Center }
}
