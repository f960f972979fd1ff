using strange.extensions.signal.impl;

/// <summary>
/// The cover is shown.
/// </summary>
public class CSCoverShowSingal : Signal
{
}

/// <summary>
/// The shoot starts with the choices made.
/// </summary>
public class CSStartSelectedSingal : Signal
{
}
