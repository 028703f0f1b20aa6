// Typed input: lines "SECONDS OBJECT MESSAGE [ARGUMENT]", each sent at that game time to the object found by name or path, as a scene button would send it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class TypedInput
{
    class Line { public float time; public string text, target, message, argument; }

    static readonly Queue<Line> s_Lines = new Queue<Line>();

    // Reads lines to the end (the Player's standard input) on a thread of its own.
    public static void Read(TextReader reader)
    {
        new Thread(() => { string text; while ((text = reader.ReadLine()) != null) Add(text); }) { IsBackground = true }.Start();
    }

    public static void Add(string text)
    {
        string[] p = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0 || p[0].StartsWith("#")) return;
        float time;
        if (p.Length < 3 || !float.TryParse(p[0], NumberStyles.Float, CultureInfo.InvariantCulture, out time))
        {
            UnityEngine.Debug.LogWarning("Typed input '" + text + "' is not SECONDS OBJECT MESSAGE [ARGUMENT].");
            return;
        }
        var line = new Line { time = time, text = text.Trim(), target = p[1], message = p[2], argument = p.Length > 3 ? string.Join(" ", p, 3, p.Length - 3) : null };
        lock (s_Lines) s_Lines.Enqueue(line);
    }

    // Each frame, in order, each line whose time has come; a line waits while its object isn't
    // there yet (a button not yet shown), and the lines after it wait behind it.
    internal static void Send()
    {
        while (true)
        {
            Line line;
            GameObject target;
            lock (s_Lines)
            {
                if (s_Lines.Count == 0 || Time.time < s_Lines.Peek().time) return;
                line = s_Lines.Peek();
                target = GameObject.Find(line.target);
                if (target == null) return;
                s_Lines.Dequeue();
            }
            UnityEngine.Debug.Log("Typed input at " + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + ": " + line.text);
            Press(target, line.message, line.argument);
        }
    }

    // As a scene's button: a tk2dUIItem sends its message with itself, a UIButtonMessage with its
    // object, an NGUI UIButton runs its method with itself as UIButton.current. ARGUMENT names that
    // button (found by name or path, else a blank one of that name), or is the plain value (text,
    // number) for a message that takes one. MESSAGE naming a text property (a text field's Text) sets it to ARGUMENT.
    static void Press(GameObject target, string message, string argument)
    {
        object value = null;
        Type type = argument == null ? null : target.GetComponents<MonoBehaviour>()
            .SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(m => m.Name == message && m.GetParameters().Length == 1)
            .Select(m => m.GetParameters()[0].ParameterType).FirstOrDefault();
        if (type == typeof(string)) value = argument;
        else if (type != null && (type.IsPrimitive || type.IsEnum)) value = type.IsEnum ? Enum.Parse(type, argument) : Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
        else if (type != null) value = Button(argument, type);
        MonoBehaviour field = type == null ? target.GetComponents<MonoBehaviour>().FirstOrDefault(c => c.GetType().GetProperty(message)?.SetMethod?.IsPublic == true && c.GetType().GetProperty(message).PropertyType == typeof(string)) : null;
        if (field != null)
        {
            field.GetType().GetProperty(message).SetValue(field, argument ?? "");  // a text field typed in, as the device's keyboard would
            return;
        }
        (UIButton previous, UIEventTrigger trigger) = (UIButton.current, UIEventTrigger.current);
        if (argument != null && type == null) (UIButton.current, UIEventTrigger.current) = ((UIButton)Button(argument, typeof(UIButton)), (UIEventTrigger)Button(argument, typeof(UIEventTrigger)));
        try { target.SendMessage(message, value); }
        finally { (UIButton.current, UIEventTrigger.current) = (previous, trigger); }
    }

    static object Button(string name, Type type)
    {
        GameObject go = GameObject.Find(name) ?? (GameObject)Resources.Load(name);
        return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
    }
}
