// Stand-in for Unity's device access (AndroidJavaObject, TouchScreenKeyboard): no device behind them.
namespace UnityEngine
{
    public class AndroidJavaObject { }
    public class TouchScreenKeyboard { }
}
