// Stand-in for Unity's device access (AndroidJavaObject/Class, TouchScreenKeyboard, Handheld, Input): no device behind them, nothing pressed.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Queries give fixed answers: no touches, keys or mouse buttons, a zero mouse position, empty
    /// typed text, and default values from Java calls; GetTouch throws for every index.
    /// </summary>
    public class AndroidJavaObject
    {
        // No Java side: calls answer nothing.
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => default;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) => default;
    }

    public enum TouchScreenKeyboardType { Default }

    public class TouchScreenKeyboard
    {
        public static bool hideInput { get; set; }
        public static bool visible => false;
        // No on-screen keyboard opens: the one given back is inactive.
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert) =>
            new TouchScreenKeyboard { text = text };
        public string text { get; set; }
        public bool done => false;
        public bool active { get; set; }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public Vector2 position { get; }
    }

    public static class Input
    {
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new IndexOutOfRangeException("Index out of bounds.");
        public static Vector3 mousePosition => Vector3.zero;
        public static bool GetMouseButton(int button) => false;
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetKeyDown(string name) => false;
        public static string inputString => "";
    }
}
