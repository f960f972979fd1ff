// Stand-in for StrangeIoC's [Inject] attribute: marks a property that the injection binder fills.
using System;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class Inject : Attribute { }
