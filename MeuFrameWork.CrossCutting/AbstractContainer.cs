/*
 * Resolves registered interfaces to implementation instances, building each through its first
 * public constructor and resolving every constructor parameter by the same lookup. Registrations
 * and singleton instances live in static dictionaries shared by every container, while scoped
 * instances belong to one container object. An unregistered interface resolves to null, and an
 * unregistered parameter type is passed to the constructor as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;

namespace MeuFrameWork.CrossCutting
{
    public class AbstractContainer : IAbstractContainer
    {
        private static IAbstractContainer _instance;

        public static IAbstractContainer Instance
        {
            get
            {
                // Created on first access and reused after that, though other containers can still
                // be made with new.
                return _instance ?? (_instance = new AbstractContainer());
            }
        }

        /// <summary>
        /// Static, so a registration made through any container is visible to all of them.
        /// </summary>
        private static Dictionary<Type, RegisterType> _resolverType = new Dictionary<Type, RegisterType>();
        private static Dictionary<Type, object> _resolverSingleton = new Dictionary<Type, object>();
        /// <summary>
        /// Not static, so each container object keeps its own scoped instances.
        /// </summary>
        private Dictionary<Type, object> _resolverScope = new Dictionary<Type, object>();

        public RegisterType Register<IInstance, TInstance>()
            where IInstance : class
            where TInstance : class, IInstance
        {
            // Always records the Singleton style, and a later registration of the same interface
            // replaces the earlier one.
            return _resolverType[typeof(IInstance)] = new RegisterType(typeof(TInstance), RegisterStyle.Singleton);
        }

        public IInstance Resolve<IInstance>()
            where IInstance : class
        { 
            return GetInstance(typeof(IInstance)) as IInstance;
        }

        private object GetInstance(Type type)
        {
            var resolverType = _resolverType.ContainsKey(type) ? _resolverType[type] : null;
            if (resolverType == null) return null;
            switch (resolverType.Style)
            {
                case RegisterStyle.Singleton:
                    return GetInstanceSingleton(resolverType);
                case RegisterStyle.Scope:
                    return GetInstanceScope(resolverType);
                case RegisterStyle.Transient:
                    return GetInstanceTransient(resolverType);
            }
            // Any other style value falls back to singleton behaviour.
            return GetInstanceSingleton(resolverType);
        }

        private object GetInstanceSingleton(RegisterType resolver)
        {
            lock (_resolverSingleton)
            {
                // Try find element't type
                var element = _resolverSingleton.ContainsKey(resolver.ElementType) ? _resolverSingleton[resolver.ElementType] : null;
                if (element != null) return element;

                // Not found, create element
                element = GetInstanceObject(resolver);
                // Keyed by implementation type, so two interfaces registered to the same class share
                // one instance.
                _resolverSingleton[resolver.ElementType] = element;
                return element;
            }
        }

        private object GetInstanceScope(RegisterType resolver)
        {
            // Try find element't type
            var element = _resolverScope.ContainsKey(resolver.ElementType) ? _resolverScope[resolver.ElementType] : null;
            if (element != null) return element;

            // Not found, create element
            element = GetInstanceObject(resolver);
            _resolverScope[resolver.ElementType] = element;
            return element;
        }

        private object GetInstanceTransient(RegisterType resolver)
        {
            return GetInstanceObject(resolver);
        }

        private object GetInstanceObject(RegisterType resolver)
        {
            List<object> parameters = new List<object>();
            // For a class Foo(IRepo r, ILog l), IRepo and ILog are each resolved under their own
            // styles before Foo is built.
            resolver.ElementType.GetConstructors().FirstOrDefault().GetParameters().ToList().ForEach(par =>
            {
                parameters.Add(GetInstance(par.ParameterType));
            });
            return Activator.CreateInstance(resolver.ElementType, parameters.ToArray());
        }
    }
}
