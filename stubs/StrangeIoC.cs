// Stand-in for the StrangeIoC framework: the [Inject] attribute, an injection binder that keeps one
// value per type and fills [Inject] properties, and Signal<T>.
using System;
using System.Collections.Generic;
using System.Reflection;

[AttributeUsage(AttributeTargets.Property)]
public class Inject : Attribute { }

namespace strange.extensions.injector.api
{
    public class InjectionBinder
    {
        readonly Dictionary<Type, object> m_Values = new Dictionary<Type, object>();

        public void Bind<T>(T value)
        {
            m_Values[typeof(T)] = value;
        }

        /// <summary>Fills each [Inject] property whose type has a bound value.</summary>
        public void Inject(object target)
        {
            foreach (var property in target.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object value;
                if (property.IsDefined(typeof(Inject), true) && m_Values.TryGetValue(property.PropertyType, out value))
                    property.SetValue(target, value);
            }
        }
    }
}

namespace strange.extensions.signal.impl
{
    public class Signal<T>
    {
        Action<T> m_Listeners;

        public void AddListener(Action<T> callback)
        {
            m_Listeners += callback;
        }

        public void RemoveListener(Action<T> callback)
        {
            m_Listeners -= callback;
        }

        public void Dispatch(T type)
        {
            if (m_Listeners != null)
                m_Listeners(type);
        }
    }
}
