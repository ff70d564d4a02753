/*
 * Attached properties that let a PasswordBox's password take part in data binding, because
 * PasswordBox.Password is not a dependency property. Setting Attach to true subscribes to
 * PasswordChanged, which copies the box's text into the Password attached property. Changes to
 * that property from a binding are written back into the box. The private IsUpdating flag marks a
 * copy coming from the box, so the write-back is skipped while the box itself is the source.
 */
using System.Windows;
using System.Windows.Controls;

namespace Downloader.Views.Common
{
    public static class PasswordHelper
    {
        /// <summary>
        /// Defaults to an empty string; OnPasswordPropertyChanged pushes each new value into the
        /// box.
        /// </summary>
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.RegisterAttached("Password",
                typeof(string), typeof(PasswordHelper),
                new FrameworkPropertyMetadata(string.Empty, OnPasswordPropertyChanged));

        /// <summary>
        /// Setting it to true subscribes the box's PasswordChanged event, and setting it to false
        /// unsubscribes it.
        /// </summary>
        public static readonly DependencyProperty AttachProperty =
            DependencyProperty.RegisterAttached("Attach",
            typeof(bool), typeof(PasswordHelper), new PropertyMetadata(false, Attach));

        /// <summary>
        /// True while PasswordChanged is copying the box text into Password, so
        /// OnPasswordPropertyChanged doesn't write the same text back into the box.
        /// </summary>
        private static readonly DependencyProperty IsUpdatingProperty =
           DependencyProperty.RegisterAttached("IsUpdating", typeof(bool), typeof(PasswordHelper));

        public static void SetAttach(DependencyObject dp, bool value)
        {
            dp.SetValue(AttachProperty, value);
        }
        public static bool GetAttach(DependencyObject dp)
        {
            return (bool)dp.GetValue(AttachProperty);
        }

        public static string GetPassword(DependencyObject dp)
        {
            return (string)dp.GetValue(PasswordProperty);
        }

        public static void SetPassword(DependencyObject dp, string value)
        {
            dp.SetValue(PasswordProperty, value);
        }

        private static bool GetIsUpdating(DependencyObject dp)
        {
            return (bool)dp.GetValue(IsUpdatingProperty);
        }

        private static void SetIsUpdating(DependencyObject dp, bool value)
        {
            dp.SetValue(IsUpdatingProperty, value);
        }

        private static void OnPasswordPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is PasswordBox passwordBox)
            {
                // Removing the handler and then adding it again keeps at most one subscription. It
                // also stops the assignment below from raising PasswordChanged back into this
                // helper.
                passwordBox.PasswordChanged -= PasswordChanged;

                if (!GetIsUpdating(passwordBox))
                {
                    passwordBox.Password = (string)e.NewValue;
                }
                passwordBox.PasswordChanged += PasswordChanged;
            }
        }

        private static void Attach(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(sender is PasswordBox passwordBox)) 
                return;

            // Old and new values are handled separately, so switching false, true, false, true
            // never leaves two handlers attached.
            if ((bool)e.OldValue)
            {
                passwordBox.PasswordChanged -= PasswordChanged;
            }

            if ((bool)e.NewValue)
            {
                passwordBox.PasswordChanged += PasswordChanged;
            }
        }

        private static void PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (sender is PasswordBox passwordBox)
            {
                // The flag brackets the copy. SetPassword runs OnPasswordPropertyChanged
                // synchronously, which sees the flag and leaves the box untouched.
                SetIsUpdating(passwordBox, true);
                SetPassword(passwordBox, passwordBox.Password);
                SetIsUpdating(passwordBox, false);
            }
        }
    }
}
