/*
 * A dialog window that sets its flow direction from the IsArabel flag when it loads, and re-clips
 * the grid in its template to the rounded corners whenever its size changes.
 */
using System.Windows;
using System.Windows.Controls;
using CommonRegister.Helpers;
using CommonRegister.HelpersInternal;
using static CommonRegister.Helpers.ResourceDictionaryHelper;

namespace CommonRegister.Views
{
    public class DialogNormal : DialogBase
    {
        public DialogNormal()
        {
            Loaded += DialogNormal_Loaded;
            SizeChanged += DialogNormal_SizeChanged;
        }

        private void DialogNormal_Loaded(object sender, RoutedEventArgs e)
        {
            // Read only at Loaded, so a later change to IsArabel does not flip an already open
            // dialog.
            if (IsArabel)
            {
                FlowDirection = FlowDirection.RightToLeft;
            }
            else
            {
                FlowDirection = FlowDirection.LeftToRight;
            }
        }

        private void DialogNormal_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Uses the template child named "Grid"; clipping again on every resize keeps the clip
            // matched to the new size.
            var grid = ViewHelper.GetChildElement<Grid>(this, "Grid");
            ClipCornerRadius(grid);
        }
    }
}
