/*
 * Defines an attached bool property, IsClear, that empties a PasswordBox when it changes to true.
 * This lets code clear the box by setting a value instead of calling the control directly.
 */
using System.Windows;
using System.Windows.Controls;

namespace timetableWatcher_V3
{
    public static class PasswordBehaviors
    {
        public static readonly DependencyProperty IsClearProperty =
        DependencyProperty.RegisterAttached("IsClear", typeof(bool), typeof(PasswordBehaviors), new UIPropertyMetadata(false, OnIsClear));

        public static void SetIsClear(DependencyObject target, bool value)
        {
            target.SetValue(IsClearProperty, value);
        }
        private static void OnIsClear(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // The callback runs only when the value changes. Setting true twice in a row clears
            // the box once, unless the value is reset to false in between.
            if (e.NewValue is bool && (bool)e.NewValue)
            {
                // Targets that are not a PasswordBox are ignored.
                if (sender is PasswordBox pb)
                {
                    pb.Clear();
                }
            }
        }

    }
}
