// Stand-in for HandyControl's themes, which the package registry here does not serve: plain styles
// and geometries under the keys that this program asks for, and a light and a dark set of brushes.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

[assembly: XmlnsDefinition("https://handyorg.github.io/handycontrol", "HandyControl.Controls")]
[assembly: XmlnsDefinition("https://handyorg.github.io/handycontrol", "HandyControl.Interactivity")]
[assembly: XmlnsDefinition("https://handyorg.github.io/handycontrol", "HandyControl.Themes")]

namespace HandyControl.Themes
{
    public enum ApplicationTheme
    {
        Light,
        Dark
    }

    /// <summary>
    /// Setting ApplicationTheme puts that theme's brushes into the application's resources, where
    /// every DynamicResource to them follows.
    /// </summary>
    public class ThemeManager
    {
        private ApplicationTheme _applicationTheme;

        public static ThemeManager Current { get; } = new ThemeManager();

        public ApplicationTheme ApplicationTheme
        {
            get => _applicationTheme;
            set
            {
                _applicationTheme = value;
                SetBrushes(Application.Current.Resources, value);
            }
        }

        /// <summary>
        /// Only three brush keys are set here for either theme, while HandyControl's light and dark
        /// themes supply many more brushes and colors.
        /// </summary>
        internal static void SetBrushes(ResourceDictionary resources, ApplicationTheme theme)
        {
            bool dark = theme == ApplicationTheme.Dark;
            resources["RegionBrush"] = dark ? new SolidColorBrush(Color.FromRgb(0x1E, 0x1E, 0x1E)) : Brushes.White;
            resources["PrimaryTextBrush"] = dark ? Brushes.WhiteSmoke : Brushes.Black;
            resources["BorderBrush"] = dark ? Brushes.DimGray : Brushes.LightGray;
        }
    }

    public class ThemeResources : ResourceDictionary
    {
        public ThemeResources()
        {
            ThemeManager.SetBrushes(this, ApplicationTheme.Light);
        }
    }

    public class Theme : ResourceDictionary
    {
        public Theme()
        {
            // These styles have no setters, so borders and buttons keep the WPF default look,
            // unlike HandyControl's styles under the same keys.
            Add("BorderGlow", new Style(typeof(Border)));
            Add("ButtonInfo", new Style(typeof(Button)));
            Add("ButtonPrimary", new Style(typeof(Button)));
            Add("ButtonLink", new Style(typeof(Button)));
            Add("ButtonDefaultBase", new Style(typeof(Button)));

            // Title-bar buttons take a geometry as content and draw it.
            var icon = new FrameworkElementFactory(typeof(Path));
            icon.SetBinding(Path.DataProperty, new Binding());
            icon.SetResourceReference(Shape.FillProperty, "PrimaryTextBrush");
            icon.SetValue(Shape.StretchProperty, Stretch.Uniform);
            icon.SetValue(FrameworkElement.WidthProperty, 16.0);
            icon.SetValue(FrameworkElement.HeightProperty, 16.0);
            var titleBar = new Style(typeof(Button));
            titleBar.Setters.Add(new Setter(ContentControl.ContentTemplateProperty, new DataTemplate { VisualTree = icon }));
            Add("ButtonIconTitleBar", titleBar);

            Add("GeometrySkin", Geometry.Parse("M8,0 A8,8 0 1 1 8,16 A8,8 0 1 1 8,0 Z M8,4 A4,4 0 1 0 8,12 A4,4 0 1 0 8,4 Z"));
            Add("GeometryImageLight", Geometry.Parse("M8,3 A5,5 0 1 1 8,13 A5,5 0 1 1 8,3 Z"));
            Add("GeometryImageDark", Geometry.Parse("M10,0 A8,8 0 1 0 16,10 A6,6 0 1 1 10,0 Z"));
        }
    }
}
