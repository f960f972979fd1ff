// Stand-in for the attribute of the LitJson fork that the game was built with: stock LitJson 0.19.0 (the real
// package used here) has no such attribute. It marks a member that is not written to or read from JSON.
using System;

namespace LitJson
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class JsonIgnoreAttribute : Attribute { }
}
