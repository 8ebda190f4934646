/*
 * Defines a simple event object that carries a string type and a Unity Object payload, plus a
 * handler delegate. ScreenEvent and UIEvent add only sets of type-name constants for screen
 * transitions and UI input.
 */
using UnityEngine;

public class EQEQEvent
{  
    private string _type;
    private Object _value;
    
    public EQEQEvent( string type, Object value )
    {
        _type =  type;
        _value = value;
    }
    
    public string type { get { return _type; } }
    public Object value { get { return _value; } }

    /// <summary>
    /// Handler signature for listeners; an instance of either subclass can be passed as the
    /// EQEQEvent argument.
    /// </summary>
    public delegate void EventHandler( EQEQEvent e );
}

public class ScreenEvent : EQEQEvent
{
    /// <summary>
    /// These are the values for the type field, and listeners compare them against e.type to tell
    /// events apart.
    /// </summary>
    public const string OPEN = "open";
    public const string CLOSE = "close";
    public const string EXPAND = "expand";
    public const string COLLAPSE = "collapse";
    public const string TRANSITION_BEGIN = "transition begin";
    public const string TRANSITION_COMPLETE = "transition complete";
    
    public ScreenEvent( string type, Object value ) : base(type, value)
    {
        
    }
}

public class UIEvent : EQEQEvent
{
    public const string PRESS = "press";
    public const string HOLD = "hold";
    public const string RELEASE = "release";
    public const string ROLLOVER = "roll over";
    public const string ROLLOUT = "roll out";
    public const string DISABLE = "disable";
    public const string ENABLE = "enable";
    
    public UIEvent(string type, Object value) : base(type, value)
    {
        
    }
}
