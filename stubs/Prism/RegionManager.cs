// Stand-in for Prism's region manager, which the package registry here does not serve.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Prism.Regions
{
    /// <summary>
    /// A ContentControl that gets a RegionName shows a new instance of the view registered for
    /// that name.
    /// </summary>
    public class RegionManager
    {
        private static readonly Dictionary<string, Type> Views = new Dictionary<string, Type>();

        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager),
                new PropertyMetadata(null, (d, e) =>
                {
                    if (d is ContentControl region && Views.TryGetValue((string)e.NewValue, out var viewType))
                    {
                        region.Content = Activator.CreateInstance(viewType);
                    }
                }));

        public static readonly DependencyProperty RegionContextProperty =
            DependencyProperty.RegisterAttached("RegionContext", typeof(object), typeof(RegionManager));

        public static string GetRegionName(DependencyObject obj) => (string)obj.GetValue(RegionNameProperty);

        public static void SetRegionName(DependencyObject obj, string value) => obj.SetValue(RegionNameProperty, value);

        public static object GetRegionContext(DependencyObject obj) => obj.GetValue(RegionContextProperty);

        public static void SetRegionContext(DependencyObject obj, object value) => obj.SetValue(RegionContextProperty, value);

        /// <summary>
        /// A view registered after a region already has its name is not shown here; Prism also
        /// fills regions that already exist.
        /// </summary>
        public RegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            Views[regionName] = viewType;
            return this;
        }
    }
}
