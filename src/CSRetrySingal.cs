using strange.extensions.signal.impl;

/// <summary>
/// The cover shoot is to be tried again.
/// </summary>
public class CSRetrySingal : Signal
{
}
