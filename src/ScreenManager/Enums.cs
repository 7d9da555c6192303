/// <summary>
/// Declares two plain enumerations: fade-cancel choices and screen transition states.
/// </summary>
public enum FadeCancelOptions
{
    Source,
    Target,
    Current
}

namespace GladiatorsEscapade
{        
    /// <summary>
    /// Values run zero to three in declaration order.
    /// </summary>
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }    
}
