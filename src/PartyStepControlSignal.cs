using strange.extensions.signal.impl;

public enum DanceStep { DesignStage, PlayDance, GetPride, ShowStore }

/// <summary>
/// Tells the party's views which step the party has reached.
/// </summary>
public class PartyStepControlSignal : Signal<DanceStep>
{
}
