/*
 * Adds to a WPF TextBox a command property and a flag, so that a template can bind the action for
 * requesting a verification code and whether that request link can be clicked. The class itself
 * runs no logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IxdeNia.Controls
{
    public class VerifyCodeTextBoxEX : TextBox
    {
        public ICommand CodeCmd
        {
            get { return (ICommand)GetValue(CodeCmdProperty); }
            set { SetValue(CodeCmdProperty, value); }
        }

        /// <summary>
        /// The default is null, so no command is attached until one is bound or set.
        /// </summary>
        public static readonly DependencyProperty CodeCmdProperty =
            DependencyProperty.Register("CodeCmd", typeof(ICommand), typeof(VerifyCodeTextBoxEX),
                new PropertyMetadata(null));

        /// <summary>
        /// “获取验证码”文字是否可以被点击
        /// </summary>
        public bool IsEnabledLink
        {
            get { return (bool)GetValue(IsEnabledLinkProperty); }
            set { SetValue(IsEnabledLinkProperty, value); }
        }

        /// <summary>
        /// The default is true, so the link starts clickable.
        /// </summary>
        public static readonly DependencyProperty IsEnabledLinkProperty =
            DependencyProperty.Register("IsEnabledLink", typeof(bool), typeof(VerifyCodeTextBoxEX),
                new PropertyMetadata(true));
    }
}
