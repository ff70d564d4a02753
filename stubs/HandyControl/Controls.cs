// Stand-in for HandyControl's controls and attached properties, which the package registry here
// does not serve: only what this program uses, in the plainest form that works.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace HandyControl.Controls
{
    /// <summary>
    /// A window that shows NonClientAreaContent above its content.
    /// </summary>
    public class GlowWindow : Window
    {
        public static readonly DependencyProperty NonClientAreaContentProperty =
            DependencyProperty.Register(nameof(NonClientAreaContent), typeof(object), typeof(GlowWindow),
                new PropertyMetadata(null, (d, e) =>
                {
                    var window = (GlowWindow)d;
                    window.RemoveLogicalChild(e.OldValue);
                    window.AddLogicalChild(e.NewValue);
                }));

        public object NonClientAreaContent
        {
            get => GetValue(NonClientAreaContentProperty);
            set => SetValue(NonClientAreaContentProperty, value);
        }

        public GlowWindow()
        {
            var nonClientArea = new FrameworkElementFactory(typeof(ContentPresenter));
            nonClientArea.SetValue(DockPanel.DockProperty, Dock.Top);
            nonClientArea.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(NonClientAreaContentProperty));
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.AppendChild(nonClientArea);
            panel.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            var adorner = new FrameworkElementFactory(typeof(AdornerDecorator));
            adorner.AppendChild(panel);
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.AppendChild(adorner);
            Template = new ControlTemplate(typeof(GlowWindow)) { VisualTree = border };

            SetResourceReference(BackgroundProperty, "RegionBrush");
            SetResourceReference(ForegroundProperty, "PrimaryTextBrush");
        }
    }

    /// <summary>
    /// A heading that shows its Title.
    /// </summary>
    public class TitleSeparator : ContentControl
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(nameof(Title), typeof(string), typeof(TitleSeparator),
                new PropertyMetadata(null, (d, e) => ((TitleSeparator)d).Content = e.NewValue));

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }
    }

    public static class Dialog
    {
        public static readonly DependencyProperty TokenProperty =
            DependencyProperty.RegisterAttached("Token", typeof(string), typeof(Dialog));

        /// <summary>
        /// Only stores the token here. In HandyControl, setting it also registers the element as
        /// the container that Dialog.Show with that token shows dialogs in.
        /// </summary>
        public static void SetToken(DependencyObject element, string value) => element.SetValue(TokenProperty, value);
    }

    /// <summary>
    /// IgnoreAltF4 on a window swallows Alt+F4, so that it does not close the window.
    /// </summary>
    public static class WindowAttach
    {
        public static readonly DependencyProperty IgnoreAltF4Property =
            DependencyProperty.RegisterAttached("IgnoreAltF4", typeof(bool), typeof(WindowAttach),
                new PropertyMetadata(false, (d, e) =>
                {
                    if (d is Window window)
                    {
                        window.PreviewKeyDown -= IgnoreAltF4;
                        if ((bool)e.NewValue)
                        {
                            window.PreviewKeyDown += IgnoreAltF4;
                        }
                    }
                }));

        public static void SetIgnoreAltF4(DependencyObject element, bool value) => element.SetValue(IgnoreAltF4Property, value);

        private static void IgnoreAltF4(object sender, KeyEventArgs e)
        {
            if (e.SystemKey == Key.F4 && Keyboard.Modifiers.HasFlag(ModifierKeys.Alt))
            {
                e.Handled = true;
            }
        }
    }

    public static class IconElement
    {
        public static readonly DependencyProperty GeometryProperty =
            DependencyProperty.RegisterAttached("Geometry", typeof(Geometry), typeof(IconElement));

        public static Geometry GetGeometry(DependencyObject element) => (Geometry)element.GetValue(GeometryProperty);

        public static void SetGeometry(DependencyObject element, Geometry value) => element.SetValue(GeometryProperty, value);
    }

    public static class ButtonAttach
    {
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.RegisterAttached("CornerRadius", typeof(CornerRadius), typeof(ButtonAttach));

        public static CornerRadius GetCornerRadius(DependencyObject element) => (CornerRadius)element.GetValue(CornerRadiusProperty);

        public static void SetCornerRadius(DependencyObject element, CornerRadius value) => element.SetValue(CornerRadiusProperty, value);
    }
}

namespace HandyControl.Tools
{
    /// <summary>
    /// The stand-in has no texts or window styles of its own, so there is nothing for these to
    /// switch.
    /// </summary>
    public class ConfigHelper
    {
        public static ConfigHelper Instance { get; } = new ConfigHelper();

        /// <summary>
        /// Does nothing in this stub, unlike HandyControl, where it switches the culture of the
        /// library's own texts.
        /// </summary>
        public void SetLang(string lang)
        {
        }

        /// <summary>
        /// Empty here. In HandyControl, this method and the next set the default style that plain
        /// windows and navigation windows take.
        /// </summary>
        public void SetWindowDefaultStyle(object resourceKey = null)
        {
        }

        public void SetNavigationWindowDefaultStyle(object resourceKey = null)
        {
        }
    }
}
