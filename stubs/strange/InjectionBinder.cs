// Stand-in for strange.extensions.injector (StrangeIoC): binds a type to a value, a singleton made on first use,
// or a new instance per injection, and fills the [Inject] properties of an object from those bindings.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace strange.extensions.injector.impl
{
    public class InjectionException : Exception
    {
        public InjectionException(string message) : base(message) { }
    }

    public class InjectionBinding
    {
        internal Type m_Concrete;
        internal object m_Value;
        internal bool m_Singleton;

        internal InjectionBinding(Type type) { m_Concrete = type; }

        public InjectionBinding To<T>() { m_Concrete = typeof(T); return this; }
        public InjectionBinding ToSingleton() { m_Singleton = true; return this; }
        public InjectionBinding ToValue(object value) { m_Value = value; return this; }
    }

    public class InjectionBinder
    {
        readonly Dictionary<Type, InjectionBinding> m_Bindings = new Dictionary<Type, InjectionBinding>();

        public InjectionBinding Bind<T>() => Bind(typeof(T));

        public InjectionBinding Bind(Type type)
        {
            InjectionBinding binding = new InjectionBinding(type);
            m_Bindings[type] = binding;
            return binding;
        }

        public void Unbind<T>() => Unbind(typeof(T));
        public void Unbind(Type type) => m_Bindings.Remove(type);
        public bool IsBound(Type type) => m_Bindings.ContainsKey(type);

        public T GetInstance<T>() => (T)GetInstance(typeof(T));

        public object GetInstance(Type type)
        {
            if (!m_Bindings.TryGetValue(type, out InjectionBinding binding))
                throw new InjectionException("No binding for " + type.Name);
            if (binding.m_Value != null) return binding.m_Value;
            // Only a parameterless constructor is used here, and no [PostConstruct] method is
            // called. StrangeIoC can inject constructor arguments and calls [PostConstruct]
            // methods once injection is done.
            object instance = Activator.CreateInstance(binding.m_Concrete);
            if (binding.m_Singleton) binding.m_Value = instance;
            Inject(instance);
            return instance;
        }

        /// <summary>Fills every [Inject] property of target; throws, after filling the others, if one has no binding.</summary>
        public void Inject(object target)
        {
            List<string> missing = new List<string>();
            for (Type t = target.GetType(); t != null; t = t.BaseType)
                foreach (PropertyInfo p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Non-public [Inject] properties are filled here too, while StrangeIoC fills
                    // only public ones.
                    if (p.GetCustomAttribute<Inject>() == null || p.SetMethod == null) continue;
                    if (m_Bindings.ContainsKey(p.PropertyType)) p.SetValue(target, GetInstance(p.PropertyType));
                    else missing.Add(p.PropertyType.Name);
                }
            if (missing.Count > 0)
                throw new InjectionException($"{target.GetType().Name}: no binding for {string.Join(", ", missing)}");
        }
    }
}
