/*
 * A window base class whose look comes from a resource-referenced style, and whose back button and
 * window system commands (close, maximize, restore, minimize) are routed through command bindings
 * added in the instance constructor. The static constructor registers three bool dependency
 * properties that the template can use to show or enable the back and close controls. Closing can
 * be vetoed through FuncManualCloseResult, and back navigation is handed to the ActGoBack
 * delegate. Derived windows can clip a child element to the window's corner radius and replace
 * Content through SetContent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonRegister.Helpers;
using CommonRegister.HelpersInternal;

namespace CommonRegister.Views
{
    public class DialogBase : Window
    {
        public static readonly DependencyProperty ShowGobackProperty;
        public static readonly DependencyProperty ShowCloseWindowProperty;
        public static readonly DependencyProperty CanGobackProperty;

        #region Constructors

        static DialogBase()
        {
            // Points the default style lookup at the DialogBase type key, so a style keyed by
            // typeof(DialogBase) becomes the theme style for this type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogBase),
                new FrameworkPropertyMetadata(typeof(DialogBase)));
            // CanGoback and ShowCloseWindow default to true and ShowGoback to false, so the back
            // control stays hidden until a caller or derived window sets it.
            CanGobackProperty = DependencyProperty.Register("CanGoback", typeof(bool),
                typeof(DialogBase), new PropertyMetadata(true));
            ShowCloseWindowProperty = DependencyProperty.Register("ShowCloseWindow", typeof(bool),
                typeof(DialogBase), new PropertyMetadata(true));
            ShowGobackProperty = DependencyProperty.Register("ShowGoback", typeof(bool), typeof(DialogBase),
                new PropertyMetadata(false));
        }

        /// <summary>
        /// The style and template come from BrowserHelper.xaml, which ResourceDictionaryHelper merges
        /// into the application's resources; its back and close buttons, and the system commands,
        /// reach the handlers below.
        /// </summary>
        public DialogBase()
        {
            // A dynamic resource reference keyed by typeof(DialogBase), so derived windows such as
            // DialogNormal resolve the DialogBase style rather than one keyed by their own type,
            // and pick it up whenever that resource becomes available.
            SetResourceReference(StyleProperty, typeof(DialogBase));
            // BrowseBack is always executable, maximize and restore are enabled only in resizable
            // modes, and minimize is enabled in every mode except NoResize.
            CommandBindings.Add(new CommandBinding(NavigationCommands.BrowseBack, OnGoBack, OnCanGoBack));
            CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, OnCloseWindow));
            CommandBindings.Add(new CommandBinding(SystemCommands.MaximizeWindowCommand, OnMaximizeWindow, OnCanResizeWindow));
            CommandBindings.Add(new CommandBinding(SystemCommands.RestoreWindowCommand, OnRestoreWindow, OnCanResizeWindow));
            CommandBindings.Add(new CommandBinding(SystemCommands.MinimizeWindowCommand, OnMinimizeWindow, OnCanMinimizeWindow));
        }
        #endregion

        #region Public properties

        public bool ShowGoback
        {
            get { return (bool)GetValue(ShowGobackProperty); }
            set { SetValue(ShowGobackProperty, value); }
        }

        /// <summary>
        /// عرض زر اغلاق النافذة
        /// </summary>
        public bool ShowCloseWindow
        {
            get { return (bool)GetValue(ShowCloseWindowProperty); }
            set { SetValue(ShowCloseWindowProperty, value); }
        }


        /// <summary>
        /// عرض زر الرجوع الى الخلال
        /// </summary>
        public bool CanGoback
        {
            get { return (bool)GetValue(CanGobackProperty); }
            set { SetValue(CanGobackProperty, value); }
        }


        /// <summary>
        /// السماح بالاغلاق اليدوي عبر اشارة سالبة من الوظيفة
        /// </summary>
        public Func<bool> FuncManualCloseResult { get; set; } = null;
        #endregion

        #region Public events

        /// <summary>
        /// تنفيذ الرجوع الخلفي في جميع عروض الشاشة عند الضغط على زر الرجوع
        /// </summary>
        public Action<ExecutedRoutedEventArgs> ActGoBack;

        #endregion

        protected void ClipCornerRadius(FrameworkElement grid)
        {
            // Only the top-left radius and the left border width enter the value: a radius of 10
            // with a left border of 4 gives 10 - 4 / 2 = 8.
            var clipRadius = CommonAttachedHelper.GetCornerRadius(this).TopLeft - BorderThickness.Left / 2;
            ViewHelper.ClipCornerRadius(grid, clipRadius);
        }

        private void OnCanGoBack(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always true, whatever the dependency properties hold.
            e.CanExecute = true;
        }

        private void OnGoBack(object sender, ExecutedRoutedEventArgs e)
        {
            // With no ActGoBack delegate assigned, executing the command does nothing.
            ActGoBack?.Invoke(e);
        }

        // CanResize/OnRestore
        private void OnCanResizeWindow(object sender, CanExecuteRoutedEventArgs e)
        {
            // CanMinimize mode therefore allows minimizing but disables maximize and restore.
            e.CanExecute =
                ResizeMode == ResizeMode.CanResize ||
                ResizeMode == ResizeMode.CanResizeWithGrip;
        }

        // Minimize
        private void OnCanMinimizeWindow(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ResizeMode != ResizeMode.NoResize;
        }

        private void OnCloseWindow(object target, ExecutedRoutedEventArgs e)
        {
            // A null function lets the close go ahead; otherwise the window closes only when the
            // function returns true, so returning false keeps it open.
            if (FuncManualCloseResult == null || FuncManualCloseResult())
            {
                SystemCommands.CloseWindow(this);
            }
        }

        private void OnMaximizeWindow(object target, ExecutedRoutedEventArgs e)
        {
            SystemCommands.MaximizeWindow(this);
        }

        private void OnMinimizeWindow(object target, ExecutedRoutedEventArgs e)
        {
            SystemCommands.MinimizeWindow(this);
        }

        private void OnRestoreWindow(object target, ExecutedRoutedEventArgs e)
        {
            SystemCommands.RestoreWindow(this);
        }

        public virtual void SetContent(object content)
        {
            // Virtual so derived windows can place content elsewhere; here it just replaces
            // Content.
            Content = content;
        }
    }
}
