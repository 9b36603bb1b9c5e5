// Stand-in for Caliburn.Micro's WPF platform part (not served as a package here): finds the view
// of a view model by name, X.ViewModels.FooViewModel -> X.Views.FooView, and creates it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    /// <summary>
    /// The assemblies searched for views and view models.
    /// </summary>
    public static class AssemblySource
    {
        public static readonly IList<Assembly> Instance = new List<Assembly>();
    }

    /// <summary>
    /// Locates the view for a view model by Caliburn's naming convention.
    /// </summary>
    public static class ViewLocator
    {
        /// <summary>
        /// The view type names tried for a view model type: the ViewModels namespace becomes Views,
        /// the ViewModel suffix becomes View (and, as a second choice, is dropped).
        /// </summary>
        public static IEnumerable<string> TransformName(string viewModelTypeName)
        {
            var name = viewModelTypeName.Replace(".ViewModels.", ".Views.");
            if (name.EndsWith("ViewModel", StringComparison.Ordinal))
            {
                var stem = name.Substring(0, name.Length - "ViewModel".Length);
                yield return stem + "View";
                yield return stem;
            }
            else
            {
                yield return name + "View";
            }
        }

        public static Type LocateTypeForModelType(Type modelType)
        {
            var assemblies = new List<Assembly> { modelType.Assembly };
            assemblies.AddRange(AssemblySource.Instance.Where(a => !assemblies.Contains(a)));
            foreach (var name in TransformName(modelType.FullName))
            {
                foreach (var assembly in assemblies)
                {
                    var type = assembly.GetType(name, false);
                    if (type != null && typeof(UIElement).IsAssignableFrom(type) && !type.IsAbstract)
                        return type;
                }
            }

            return null;
        }

        /// <summary>
        /// The view already attached to the model for this context, else a new one of the located
        /// type, else a text saying that no view was found.
        /// </summary>
        public static UIElement LocateForModel(object model, object context)
        {
            if (model is IViewAware viewAware && viewAware.GetView(context) is UIElement cached)
            {
                if (!(cached is Window window) || !window.IsLoaded || window.IsVisible)
                    return cached;
            }

            var viewType = LocateTypeForModelType(model.GetType());
            if (viewType == null)
                return new TextBlock { Text = "Cannot find view for " + model.GetType() + "." };

            var view = (UIElement)Activator.CreateInstance(viewType);
            // A view built from XAML loads it in InitializeComponent; a second call returns at once.
            viewType.GetMethod("InitializeComponent", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null)
                ?.Invoke(view, null);
            return view;
        }
    }
}
