/// <summary>
/// How an action or item acts on a character's state (hunger, fatigue ...), shown as an arrow on
/// the state gauges. None: no effect.
/// </summary>
public enum E_StateImpact
{
    None,
    Positive,
    Neutral,
    Gain,
}
