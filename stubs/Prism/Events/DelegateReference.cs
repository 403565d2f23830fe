// Stand-in for Prism 4: the delegate holder behind Microsoft.Practices.Prism.Events subscriptions
// (internal here). It keeps a delegate strongly, or only weakly through its target object.
using System;
using System.Reflection;

namespace Microsoft.Practices.Prism.Events
{
    internal sealed class DelegateReference
    {
        private readonly Delegate _strong;
        private readonly WeakReference _target;
        private readonly MethodInfo _method;
        private readonly Type _delegateType;

        public DelegateReference(Delegate target, bool keepAlive)
        {
            // A delegate without a target object (a static method) has nothing to collect.
            if (keepAlive || target.Target == null)
            {
                _strong = target;
                return;
            }
            _target = new WeakReference(target.Target);
            _method = target.Method;
            _delegateType = target.GetType();
        }

        /// <summary>The delegate, or null once its target has been collected.</summary>
        public Delegate Get()
        {
            if (_strong != null)
                return _strong;
            object target = _target.Target;
            return target == null ? null : Delegate.CreateDelegate(_delegateType, target, _method);
        }
    }
}
