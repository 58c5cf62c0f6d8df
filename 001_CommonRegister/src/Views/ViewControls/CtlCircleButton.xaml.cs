/*
 * Round button control that reapplies a circular clip whenever its size changes, so the clip
 * follows the current width and height.
 */
using System.Windows;
using CommonRegister.HelpersInternal;

namespace CommonRegister.Views.ViewControls
{
    /// <summary>
    /// CtlCircleButton.xaml 的交互逻辑
    /// </summary>
    public partial class CtlCircleButton : ViewControlBase
    {
        public CtlCircleButton()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, so the first layout also clips.
            SizeChanged += CtlCircleButton_SizeChanged;
        }

        private void CtlCircleButton_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ViewHelper.ClipCircle(this);
        }
    }
}
