/*
 * Wraps UnityEngine.Debug so that log, warning, error, exception and line-drawing calls are
 * forwarded only while m_DebugLevel is ON, and it starts OFF. Most text methods take the stack
 * frame one level up and prefix the message as "Type::Method -> message" with the caller's
 * reflected type and method name. Assert throws whenever its condition is false, whatever the
 * level, and Break and DebugBreak never check the level.
 */
using System;
using System.Reflection;
using System.Diagnostics;

public class Debug
{
    public enum DEBUGGER
    {
        ON,
        OFF
    };
   
    /// <summary>
    /// Shared switch read by every gated method; since it starts OFF, nothing is logged or drawn
    /// until a caller sets it to ON.
    /// </summary>
    public static Debug.DEBUGGER m_DebugLevel = Debug.DEBUGGER.OFF;

    #region Log
    public static void Log(string aStrLog)
    {
        if (m_DebugLevel == Debug.DEBUGGER.ON)
        {
            // Frame 1 is the method that called Log, not Log itself, so a call from Player.Update
            // gives "Player::Update -> text".
            StackFrame callStack = new StackFrame(1, true);
            UnityEngine.Debug.Log(string.Format("{0}::{1} -> {2}", callStack.GetMethod().ReflectedType.Name, callStack.GetMethod().Name, aStrLog));
        }
    }

    public static void Log(object aObj)
    {
        if (m_DebugLevel == Debug.DEBUGGER.ON)
        {
            StackFrame callStack = new StackFrame(1, true);
            // ToString is called on aObj, so a null argument throws here, but only while the
            // switch is ON.
            UnityEngine.Debug.Log(string.Format("{0}::{1} -> {2}", callStack.GetMethod().ReflectedType.Name, callStack.GetMethod().Name, aObj.ToString()));
        }
    }

    public static void LogException(Exception exception)
    {
        if (m_DebugLevel == Debug.DEBUGGER.ON)
        {
            StackFrame callStack = new StackFrame(1, true);
            // The exception goes to Unity unchanged, with its own stack trace and no caller
            // prefix.
            UnityEngine.Debug.LogException(exception);
        }
    }

    /// <summary>
    /// Despite its name, this overload sends the exception to Unity's exception log, exactly as
    /// LogException does.
    /// </summary>
    public static void LogError(Exception exception)
    {
        if (m_DebugLevel == Debug.DEBUGGER.ON)
        {
            StackFrame callStack = new StackFrame(1, true);
            UnityEngine.Debug.LogException(exception);
        }
    }

    public static void LogException(Exception exception, UnityEngine.Object context)
    {
        if (m_DebugLevel == Debug.DEBUGGER.ON)
        {
            // The context object lets Unity link the log entry to that object.
            UnityEngine.Debug.LogException(exception, context);
        }
    }
    #endregion
    
    #region LogWarning
    public static void LogWarning(string aStrLog)
    {
        if (m_DebugLevel == Debug.DEBUGGER.ON)
        {
            StackFrame callStack = new StackFrame(1, true);
            UnityEngine.Debug.LogWarning(string.Format("{0}::{1} -> {2}", callStack.GetMethod().ReflectedType.Name, callStack.GetMethod().Name, aStrLog));
        }
    }

    public static void LogWarning(string aStrLog, object aObj)
    {
        if (m_DebugLevel == Debug.DEBUGGER.ON)
        {
            StackFrame callStack = new StackFrame(1, true);
            // The object's text goes on its own line below the message.
            UnityEngine.Debug.LogWarning(string.Format("{0}::{1} -> {2} \n {3}", callStack.GetMethod().ReflectedType.Name, callStack.GetMethod().Name, aStrLog, aObj.ToString()));
        }
    }
    #endregion

    #region LogError
    public static void LogError(string aStrLog)
    {
        if (m_DebugLevel == Debug.DEBUGGER.ON)
        {
            StackFrame callStack = new StackFrame(1, true);
            UnityEngine.Debug.LogError(string.Format("{0}::{1} -> {2}", callStack.GetMethod().ReflectedType.Name, callStack.GetMethod().Name, aStrLog));
        }
    }

    public static void LogError(string aStrLog, object aObj)
    {
        if (m_DebugLevel == Debug.DEBUGGER.ON)
        {
            StackFrame callStack = new StackFrame(1, true);
            UnityEngine.Debug.LogError(string.Format("{0}::{1} -> {2}\n{3}", callStack.GetMethod().ReflectedType.Name, callStack.GetMethod().Name, aStrLog, aObj.ToString()));
        }
    }
    #endregion

    #region DrawLine
    public static void DrawLine(UnityEngine.Vector3 aStart, UnityEngine.Vector3 aEnd, UnityEngine.Color aColor)
    {
        // Nothing is drawn while the switch is OFF.
        if (m_DebugLevel == Debug.DEBUGGER.ON) UnityEngine.Debug.DrawLine(aStart, aEnd, aColor);
    }
    #endregion

	#region Assert
	/// <summary>
	/// A false condition always throws a plain Exception with no message; only the error log line
	/// depends on the switch.
	/// </summary>
	public static void Assert(bool aCondition, string aLog)
    {
        if (aCondition == false)
        {
            if (m_DebugLevel == Debug.DEBUGGER.ON)
            {
                StackFrame callStack = new StackFrame(1, true);
                UnityEngine.Debug.LogError(string.Format("{0}::{1} -> Assert!! {2}", callStack.GetMethod().ReflectedType.Name, callStack.GetMethod().Name, aLog));
            }
            throw new Exception();
        }
	}

    /// <summary>
    /// Pauses the Unity editor, with no check of m_DebugLevel.
    /// </summary>
    public static void Break()
    {
        UnityEngine.Debug.Break();
    }

    /// <summary>
    /// Signals an attached debugger to break, also with no check of m_DebugLevel.
    /// </summary>
    public static void DebugBreak()
    {
        System.Diagnostics.Debugger.Break();
    }

	#endregion
}
