// Stand-in for the attribute of the LitJson fork that the game was built with: stock LitJson 0.19.0 (the real
// package used here) has no such attribute. A member marked with it is neither written to nor read from JSON:
// for each type that marks members, the stand-in has LitJson build its member tables and drops those members.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace LitJson
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class JsonIgnoreAttribute : Attribute
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Static;

        [ModuleInitializer]
        internal static void Install()
        {
            AppDomain.CurrentDomain.AssemblyLoad += (sender, args) => Apply(args.LoadedAssembly);
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) Apply(assembly);
        }

        static void Apply(Assembly assembly)
        {
            if (assembly.IsDynamic || !assembly.GetReferencedAssemblies().Any(a => a.Name == typeof(JsonIgnoreAttribute).Assembly.GetName().Name)) return;
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            foreach (Type type in types)
            {
                string[] ignored = type.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                    .Where(m => m.IsDefined(typeof(JsonIgnoreAttribute), false)).Select(m => m.Name).ToArray();
                if (ignored.Length == 0) continue;
                typeof(JsonMapper).GetMethod("AddObjectMetadata", Private).Invoke(null, new object[] { type });
                typeof(JsonMapper).GetMethod("AddTypeProperties", Private).Invoke(null, new object[] { type });
                object metadata = ((IDictionary)typeof(JsonMapper).GetField("object_metadata", Private).GetValue(null))[type];
                IDictionary properties = (IDictionary)metadata.GetType().GetProperty("Properties").GetValue(metadata);
                foreach (string name in ignored) properties.Remove(name);
                IList list = (IList)((IDictionary)typeof(JsonMapper).GetField("type_properties", Private).GetValue(null))[type];
                foreach (object property in list.Cast<object>().ToArray())
                    if (ignored.Contains(((MemberInfo)property.GetType().GetField("Info").GetValue(property)).Name)) list.Remove(property);
            }
        }
    }
}
