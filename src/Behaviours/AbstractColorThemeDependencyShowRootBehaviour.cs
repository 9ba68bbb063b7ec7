/*
 * A show-root base that holds the color-theme dependencies. Assigning the property stores the
 * value and then immediately passes it to the subclass hook, so subclasses react on every
 * assignment.
 */
namespace Behaviours
{
    public abstract class AbstractColorThemeDependencyShowRootBehaviour: global::AbstractShowRootBehaviour<AbstractColorThemeDependencyShowRootBehaviour>
    {
        public ColorThemeSelectionDependencies ColorThemeSelectionDependencies
        {
            get
            {
                return _colorThemeSelectionDependencies;
            }
            set
            {
                _colorThemeSelectionDependencies = value;
                // The field is already updated when the hook runs, so the getter returns the new
                // value inside it.
                OnColorThemeDependenciesSet(_colorThemeSelectionDependencies);
            }
        }
        ColorThemeSelectionDependencies _colorThemeSelectionDependencies;
        
        
        public abstract void OnColorThemeDependenciesSet(ColorThemeSelectionDependencies dependencies);
        
    }
}
