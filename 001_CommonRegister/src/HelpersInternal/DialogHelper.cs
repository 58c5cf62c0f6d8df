/*
 * Shows modal WPF dialog windows and keeps track of the open ones in a static dictionary, with one
 * window per key. Each public show method picks a window factory and forwards to the private
 * ShowDialog. That method closes any window already stored under the key, builds a new one, places
 * it, registers it, and blocks until the window closes. The key is the content's runtime type, or
 * DialogWvkBase for singleton calls. Each window's Closed handler removes its own key, and
 * IsShowing reads the same dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommonRegister.Helpers;
using CommonRegister.Views;

namespace CommonRegister.HelpersInternal
{
    /// <summary>
    /// All members are static, so the dictionary of showing windows is shared by every caller in
    /// the process; an entry is added just before a window is shown and removed when that window
    /// closes.
    /// </summary>
    public class DialogHelper
    {
        // 当前正在显示的对话框类型
        private static Dictionary<Type, DialogBase> _dicShowing = new Dictionary<Type, DialogBase>();

        // 内部方法
        /// <summary>
        /// 模态弹出窗口
        /// </summary>
        /// <param name="content"></param>
        private static void ShowDialog(
            object content
            , Func<DialogBase> funcCreatNewDialog
            , double width = 700
            , string title = ""
            , Func<bool> funcClickCloseButton = null
            , bool isSignton = false)
        {
            // Non-singleton dialogs are keyed by the content's runtime type, so showing a second
            // view of the same type replaces the first one.
            var typeContent = content.GetType();

            if (isSignton)
            {
                // Every singleton call uses the same key, typeof(DialogWvkBase), so any singleton
                // call replaces whichever singleton dialog is open, whatever its content type.
                typeContent = typeof(DialogWvkBase);

            }

            DialogBase dialog;
            _dicShowing.TryGetValue(typeContent, out dialog);

            // Closing the old window raises its Closed handler, which removes the key, so the Add
            // further down does not meet a duplicate key; an exception from Close is ignored.
            if (dialog != null)
            {
                try
                {
                    dialog.Close();
                }
                catch
                {
                }
                dialog = null;
            }
            
            // After the block above, dialog is always null here, so every call builds a fresh
            // window from the factory instead of reusing one.
            if (dialog == null)
            {
                dialog = funcCreatNewDialog ?.Invoke();

                // 弹出窗口的Owner需设置为当前获得焦点的窗口
                if (dialog != Application.Current.MainWindow)
                {
                    // Example: when the main window exists and is active, the dialog is owned by
                    // it and centred over it; when it is missing or inactive, the dialog is
                    // centred on the screen without an owner.
                    if (Application.Current.MainWindow != null && Application.Current.MainWindow.IsActive)
                    {
                        dialog.Owner = Application.Current.MainWindow;
                        dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    }
                    else
                    {
                        dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    }
                }
                else
                {
                    dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }

                // The key captured for this call is removed, so a closing singleton dialog frees
                // the shared DialogWvkBase key.
                dialog.Closed += (s, e) =>
                {
                    _dicShowing.Remove(typeContent);
                };

                // 绑定自定义关闭事件
                dialog.FuncManualCloseResult = funcClickCloseButton;
            }

            // 设置新内容
            dialog.Width = width + dialog.Padding.Left + dialog.Padding.Right;
            dialog.SetContent(content);
            // NoResize fixes the size computed above, where the padding is added to the requested
            // width: 700 with 20 left and 20 right padding gives a window 740 wide.
            dialog.ResizeMode = ResizeMode.NoResize;

            // 设置标题
            dialog.Title = title;

            // 显示窗口
            if (!dialog.IsLoaded)
            {
                // The entry is added only now, because ShowDialog blocks this call until the
                // window closes; a window not yet shown is not loaded, so this branch runs for
                // every new window.
                _dicShowing.Add(typeContent, dialog);
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Default factory: a DialogNormal that takes its shadow effect and corner radius from the
        /// shared resources.
        /// </summary>
        private static DialogBase CreateNewDialog()
        {
            DialogBase dialog;
            dialog = new DialogNormal();

            dialog.Effect = ResourceDictionaryHelper.WindowShadow;

            // 使用窗口阴影时，将圆角设置到弹出的顶级元素的属性上
            // 因为窗口阴影会在窗口外围有一圈透明灰线，从而影响圆角效果
            CommonAttachedHelper.SetCornerRadius(dialog, ResourceDictionaryHelper.WindowCorner);

            return dialog;
        }

        /// <summary>
        /// Singleton variant: passes true so the shared DialogWvkBase key is used instead of the
        /// content type.
        /// </summary>
        public static void ShowSingtonDialog(
            object content
            , double width = 700
            , string title = ""
            , Func<bool> funcClickCloseButton = null)
        {
            ShowDialog(content, CreateNewDialog, width, title, funcClickCloseButton,true);
        }

        /// <summary>
        /// Default variant: keys the window by content type and uses the shadowed, rounded window.
        /// </summary>
        public static void ShowDialog(
            object content
            , double width = 700
            , string title = ""
            , Func<bool> funcClickCloseButton = null)
        {
            ShowDialog(content, CreateNewDialog, width, title, funcClickCloseButton, false);
        }

        /// <summary>
        /// Same flow with a window that has no transparency, and with a narrower default width of
        /// 670.
        /// </summary>
        public static void ShowNoTransparencyDialog(
            object content
            , double width = 670
            , string title = ""
            , Func<bool> funcClickCloseButton = null)
        {
            ShowDialog(content, CreateAndNoTransparencyDialog, width, title, funcClickCloseButton);
        }

        /// <summary>
        /// With AllowsTransparency false, the shadow and rounded corners of CreateNewDialog are
        /// replaced by zero padding, a one-pixel border and a zero corner radius.
        /// </summary>
        private static DialogBase CreateAndNoTransparencyDialog()
        {
            var dialog = new DialogNormal();

            dialog.AllowsTransparency = false;

            dialog.Padding = new Thickness(0);
            dialog.BorderBrush = ResourceDictionaryHelper.WindowBorderBrush;
            dialog.BorderThickness = new Thickness(1);
            CommonAttachedHelper.SetCornerRadius(dialog, new CornerRadius());

            return dialog;
        }

        /// <summary>
        /// Checks two ways: whether the type is stored directly as a key, or whether the content of
        /// any open window has that type; the content is read on the window's own dispatcher thread
        /// through Dispatcher.Invoke.
        /// </summary>
        public static bool IsShowing(Type type)
        {
            // Singleton dialogs are keyed as DialogWvkBase, so their view is told by its type.
            return _dicShowing.Keys.Contains(type) || _dicShowing.Values.Any(d => d.Dispatcher.Invoke(() => d.Content?.GetType()) == type);
        }
    }
}
