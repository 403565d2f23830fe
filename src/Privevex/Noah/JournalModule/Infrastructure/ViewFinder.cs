/*
 * Maps an interface type to an implementation type and builds instances on Resolve. Each
 * registration either gives a new instance per call or one instance shared by all calls, created
 * on first use. Instances are built by reflection from the first public constructor, each
 * parameter being built the same way from its declared type without looking in the registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    public static class ViewFinder
    {
        private static Dictionary<Type, ViewInfo> views = new Dictionary<Type, ViewInfo>();

        public static void Register<TInterface, TImplemention>() where TImplemention : TInterface
        {
            Register<TInterface, TImplemention>(false);
        }

        public static void RegisterSingleton<TInterface, TImplemention>() where TImplemention : TInterface
        {
            Register<TInterface, TImplemention>(true);
        }

        public static TInterface Resolve<TInterface>()
        {
            // An interface that was never registered throws KeyNotFoundException.
            return (TInterface)views[typeof(TInterface)].ViewImplementation;
        }

        private static void Register<TInterface, TImplemention>(bool isSingleton) where TImplemention : TInterface
        {
            // Registering the same interface again replaces the entry, together with any singleton
            // it already built.
            views[typeof(TInterface)] = new ViewInfo(typeof(TImplemention), isSingleton);
        }

        private class ViewInfo
        {
            private Type viewImplementationType;
            private object viewImplementation;
            private bool isSingleton;

            public ViewInfo(Type viewImplementationType, bool isSingleton)
            {
                this.viewImplementationType = viewImplementationType;
                this.isSingleton = isSingleton;
            }

            public object ViewImplementation
            {
                get
                {
                    if (!isSingleton)
                        return CreateInstance(viewImplementationType);

                    if (viewImplementation == null)
                        viewImplementation = CreateInstance(viewImplementationType);

                    return viewImplementation;
                }
            }

            private static object CreateInstance(Type type)
            {
                // GetConstructors gives no defined order, so for a type with several constructors
                // the one used is not fixed. A parameter of interface or abstract type has no
                // public constructor, so First throws InvalidOperationException.
                ConstructorInfo constructor = type.GetConstructors().First();
                object[] arguments = constructor.GetParameters()
                    .Select(parameter => CreateInstance(parameter.ParameterType))
                    .ToArray();
                return constructor.Invoke(arguments);
            }
        }
    }
}
