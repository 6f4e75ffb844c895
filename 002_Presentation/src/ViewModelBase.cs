using Library.Presentation;

namespace Presentation
{
  /// <summary>
  ///   Centers the class ViewModelBase that all views should inherit.
  /// </summary>
  /// <remarks>
  ///   With a changeable ViewModelBase in one place, we can avoid a lot of changes
  ///   in other locations. For a class named base; this class shouldn't get any properties
  ///   or methods as a ViewModelBase is about baseclass content and shouldn't become a
  ///   limiter in its children classes.
  /// </remarks>
  public abstract class ViewModelBase : NotifyPropertyChangedBase
  { }
}
