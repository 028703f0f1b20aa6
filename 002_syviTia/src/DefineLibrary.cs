/// <summary>
/// AudioManager music numbers under the names the Zeus machine calls them by; every other slot
/// machine starts its scene on music 3 (AudioManager.Instance.SetBGM(3, false)).
/// </summary>
public class DefineLibrary
{
    public class BGM_TYPE
    {
        public const int SLOT_BG = 3;
    }
}
