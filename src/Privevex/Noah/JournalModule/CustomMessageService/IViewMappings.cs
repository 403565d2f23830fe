/*
 * Declares a contract for registering view-model and window type pairs, then resolving a type from
 * a view-model type.
 */
using System;

namespace Privevex.Noah.JournalModule.CustomMessageService
{
    public interface IViewMappings
    {
        void Register(Type viewModelType, Type windowType);

        Type Resolve(Type viewModelType);
    }
}
