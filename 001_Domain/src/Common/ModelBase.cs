/*
 * Abstract base for models that adds no members to NotifyPropertyChangedBase.
 */
using Library.Presentation;

namespace Domain.Common
{
    public abstract class ModelBase : NotifyPropertyChangedBase
    {
    }
}
