/*
 * Declares a set of attached dependency properties that any DependencyObject can carry: brushes,
 * icons, corner radii, thicknesses, sizes, layout enums and generic int, double, bool and string
 * slots. Each property is read and written through a matching static Get/Set pair. The static
 * constructor registers every property before any getter or setter can run, so the readonly fields
 * are populated on first use. Every registration carries AffectsRender and Inherits, so a value
 * set on a container flows down to descendants that have no value of their own, and a change
 * invalidates rendering. The class keeps no state itself; values live per element in the WPF
 * property system.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CommonRegister.HelpersInternal
{
    /// <summary>
    /// Has only static members, and no instance of it is created in this code.
    /// </summary>
    internal class CommonAttachedHelper
    {
        #region 附加属性

        /// <summary>
        /// Each identifier is static readonly, so it can be assigned only in the static
        /// constructor. The name string passed to RegisterAttached must equal the suffix of its
        /// GetX/SetX pair, or the XAML parser cannot find the accessors.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty;
        /// <summary>
        /// Separate storage with its own default, so setting CornerRadius leaves this one unchanged
        /// and the reverse.
        /// </summary>
        public static readonly DependencyProperty CornerRadius2Property;
        public static readonly DependencyProperty PressCheckBrushProperty;
        public static readonly DependencyProperty DisableBrushProperty;
        public static readonly DependencyProperty ForeOverBrushProperty;
        public static readonly DependencyProperty ForePressCheckBrushProperty;
        public static readonly DependencyProperty ForeDisableBrushProperty;
        /// <summary>
        /// DisableIcon, ThirdIcon, PressIcon, PressCheckIcon, Icon2 and PressIcon2 are registered
        /// as object, so the property system accepts any value and their getters return it uncast.
        /// </summary>
        public static readonly DependencyProperty DisableIconProperty;
        public static readonly DependencyProperty ThirdIconProperty;
        public static readonly DependencyProperty PressIconProperty;
        public static readonly DependencyProperty PressCheckIconProperty;
        public static readonly DependencyProperty OverBrushProperty;
        /// <summary>
        /// This is a distinct property from the framework's own Orientation properties, so setting
        /// it does not change a panel's layout by itself.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty;
        public static readonly DependencyProperty TextProperty;
        public static readonly DependencyProperty PaddingProperty;
        public static readonly DependencyProperty ThicknessProperty;
        /// <summary>
        /// IntValue, DoubleValue, BoolValue and Text carry plain values that this code gives no
        /// fixed meaning to.
        /// </summary>
        public static readonly DependencyProperty IntValueProperty;
        public static readonly DependencyProperty DoubleValueProperty;
        public static readonly DependencyProperty StrokeThicknessProperty;
        public static readonly DependencyProperty BoolValueProperty;
        /// <summary>
        /// Independent of UIElement.Visibility, so setting it leaves the element's own visibility
        /// unchanged.
        /// </summary>
        public static readonly DependencyProperty VisibilityProperty;
        public static readonly DependencyProperty IconWidthProperty;
        public static readonly DependencyProperty IconHeightProperty;
        public static readonly DependencyProperty Icon2Property;
        public static readonly DependencyProperty PressIcon2Property;
        public static readonly DependencyProperty IconBrushProperty;
        public static readonly DependencyProperty PlacementProperty;
        /// <summary>
        /// Unlike UIElement.Opacity, this defaults to 0. An opacity bound to it with nothing set
        /// renders fully transparent rather than opaque.
        /// </summary>
        public static readonly DependencyProperty OpacityProperty;
        /// <summary>
        /// Distinct from DockPanel.Dock, so a DockPanel ignores it when arranging children.
        /// </summary>
        public static readonly DependencyProperty DockProperty;
        /// <summary>
        /// The attribute lets XAML designers offer the property on FrameworkElement and its
        /// subclasses and has no run-time effect. Calling any getter or setter with a null obj
        /// throws NullReferenceException.
        /// </summary>
        [System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static CornerRadius GetCornerRadius(DependencyObject obj)
        {
            // The cast unboxes the stored value. With nothing set locally or inherited, GetValue
            // returns the registered default, all-zero radii, so the cast cannot fail on an unset
            // element.
            return (CornerRadius)obj.GetValue(CornerRadiusProperty);
        }

        /// <summary>
        /// Stores a local value that also becomes the inherited value for descendants without their
        /// own. For example, setting new CornerRadius(4) on a panel makes GetCornerRadius on a
        /// child return 4 for each corner.
        /// </summary>
        public static void SetCornerRadius(DependencyObject obj, CornerRadius value)
        {
            obj.SetValue(CornerRadiusProperty, value);
        }
        [System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static CornerRadius GetCornerRadius2(DependencyObject obj)
        {
            return (CornerRadius)obj.GetValue(CornerRadius2Property);
        }

        public static void SetCornerRadius2(DependencyObject obj, CornerRadius value)
        {
            obj.SetValue(CornerRadius2Property, value);
        }
        /// <summary>
        /// Returns null when no brush is set or inherited, because null is the registered default;
        /// a null brush paints nothing.
        /// </summary>
        [System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Brush GetPressCheckBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(PressCheckBrushProperty);
        }

        /// <summary>
        /// Passing null stores null as a local value, which hides any inherited brush. To fall back
        /// to inheritance, call obj.ClearValue(PressCheckBrushProperty) instead.
        /// </summary>
        public static void SetPressCheckBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(PressCheckBrushProperty, value);
        }
        [System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Brush GetDisableBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(DisableBrushProperty);
        }

        public static void SetDisableBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(DisableBrushProperty, value);
        }

        [System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Brush GetForeOverBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(ForeOverBrushProperty);
        }

        public static void SetForeOverBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(ForeOverBrushProperty, value);
        }

        [System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Brush GetForePressCheckBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(ForePressCheckBrushProperty);
        }

        public static void SetForePressCheckBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(ForePressCheckBrushProperty, value);
        }
        [System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Brush GetForeDisableBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(ForeDisableBrushProperty);
        }

        public static void SetForeDisableBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(ForeDisableBrushProperty, value);
        }

        /// <summary>
        /// Returns the stored object as is; a caller must check its actual type before using it.
        /// </summary>
        [System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static object GetDisableIcon(DependencyObject obj)
        {
            return obj.GetValue(DisableIconProperty);
        }

        /// <summary>
        /// The property is typed object, so SetValue accepts any value here without a type error.
        /// </summary>
        public static void SetDisableIcon(DependencyObject obj, object value)
        {
            obj.SetValue(DisableIconProperty, value);
        }

        [System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static object GetThirdIcon(DependencyObject obj)
        {
            return obj.GetValue(ThirdIconProperty);
        }

        public static void SetThirdIcon(DependencyObject obj, object value)
        {
            obj.SetValue(ThirdIconProperty, value);
        }

        [System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static object GetPressIcon(DependencyObject obj)
        {
            return obj.GetValue(PressIconProperty);
        }

        public static void SetPressIcon(DependencyObject obj, object value)
        {
            obj.SetValue(PressIconProperty, value);
        }

        [System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static object GetPressCheckIcon(DependencyObject obj)
        {
            return obj.GetValue(PressCheckIconProperty);
        }

        public static void SetPressCheckIcon(DependencyObject obj, object value)
        {
            obj.SetValue(PressCheckIconProperty, value);
        }

        [System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Brush GetOverBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(OverBrushProperty);
        }

        public static void SetOverBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(OverBrushProperty, value);
        }

        /// <summary>
        /// Unset elements get Orientation.Horizontal, the registered default.
        /// </summary>
        [System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Orientation GetOrientation(DependencyObject obj)
        {
            return (Orientation)obj.GetValue(OrientationProperty);
        }

        public static void SetOrientation(DependencyObject obj, Orientation value)
        {
            obj.SetValue(OrientationProperty, value);
        }

		/// <summary>
		/// The string cast cannot fail on a wrong type, because SetValue rejects values that are
		/// not strings for this property. It returns null, not an empty string, when nothing is
		/// set.
		/// </summary>
		[System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static string GetText(DependencyObject obj)
        {
            return (string)obj.GetValue(TextProperty);
        }

        public static void SetText(DependencyObject obj, string value)
        {
            obj.SetValue(TextProperty, value);
        }

		
		/// <summary>
		/// Separate from Control.Padding, so setting it does not move a control's content unless
		/// something reads it. The default is a Thickness of zero on all four sides.
		/// </summary>
		[System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Thickness GetPadding(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(PaddingProperty);
        }

        public static void SetPadding(DependencyObject obj, Thickness value)
        {
            obj.SetValue(PaddingProperty, value);
        }

		[System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Thickness GetThickness(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(ThicknessProperty);
        }

        public static void SetThickness(DependencyObject obj, Thickness value)
        {
            obj.SetValue(ThicknessProperty, value);
        }

		/// <summary>
		/// Unset elements return 0, because the default is registered as an int literal.
		/// </summary>
		[System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static int GetIntValue(DependencyObject obj)
        {
            return (int)obj.GetValue(IntValueProperty);
        }

        public static void SetIntValue(DependencyObject obj, int value)
        {
            obj.SetValue(IntValueProperty, value);
        }

		/// <summary>
		/// Unset elements return 0.0 from the double default.
		/// </summary>
		[System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static double GetDoubleValue(DependencyObject obj)
        {
            return (double)obj.GetValue(DoubleValueProperty);
        }

        public static void SetDoubleValue(DependencyObject obj, double value)
        {
            obj.SetValue(DoubleValueProperty, value);
        }

		/// <summary>
		/// Defaults to 0, so a stroke bound to it with nothing set draws with no visible width.
		/// </summary>
		[System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static double GetStrokeThickness(DependencyObject obj)
        {
            return (double)obj.GetValue(StrokeThicknessProperty);
        }

        public static void SetStrokeThickness(DependencyObject obj, double value)
        {
            obj.SetValue(StrokeThicknessProperty, value);
        }

		/// <summary>
		/// Unset elements return false.
		/// </summary>
		[System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static bool GetBoolValue(DependencyObject obj)
        {
            return (bool)obj.GetValue(BoolValueProperty);
        }

        public static void SetBoolValue(DependencyObject obj, bool value)
        {
            obj.SetValue(BoolValueProperty, value);
        }

		[System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Visibility GetVisibility(DependencyObject obj)
        {
            return (Visibility)obj.GetValue(VisibilityProperty);
        }

        public static void SetVisibility(DependencyObject obj, Visibility value)
        {
            obj.SetValue(VisibilityProperty, value);
        }

		/// <summary>
		/// Defaults to 0, not NaN. An element whose Width is bound to this with nothing set gets
		/// zero width instead of sizing to its content.
		/// </summary>
		[System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static double GetIconWidth(DependencyObject obj)
        {
            return (double)obj.GetValue(IconWidthProperty);
        }

        public static void SetIconWidth(DependencyObject obj, double value)
        {
            obj.SetValue(IconWidthProperty, value);
        }

		/// <summary>
		/// Same default as IconWidth, so the same zero-size case applies to height.
		/// </summary>
		[System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static double GetIconHeight(DependencyObject obj)
        {
            return (double)obj.GetValue(IconHeightProperty);
        }

        public static void SetIconHeight(DependencyObject obj, double value)
        {
            obj.SetValue(IconHeightProperty, value);
        }

        [System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static object GetIcon2(DependencyObject obj)
        {
            return obj.GetValue(Icon2Property);
        }

        public static void SetIcon2(DependencyObject obj, object value)
        {
            obj.SetValue(Icon2Property, value);
        }

        [System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static object GetPressIcon2(DependencyObject obj)
        {
            return obj.GetValue(PressIcon2Property);
        }

        public static void SetPressIcon2(DependencyObject obj, object value)
        {
            obj.SetValue(PressIcon2Property, value);
        }

        /// <summary>
        /// Null when unset, like the other brush properties.
        /// </summary>
        [System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Brush GetIconBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(IconBrushProperty);
        }

        public static void SetIconBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(IconBrushProperty, value);
        }

        /// <summary>
        /// Unset elements return PlacementMode.Absolute, the registered default.
        /// </summary>
        [System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static PlacementMode GetPlacement(DependencyObject obj)
        {
            return (PlacementMode)obj.GetValue(PlacementProperty);
        }

        public static void SetPlacement(DependencyObject obj, PlacementMode value)
        {
            obj.SetValue(PlacementProperty, value);
        }

        [System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static double GetOpacity(DependencyObject obj)
        {
            return (double)obj.GetValue(OpacityProperty);
        }

        public static void SetOpacity(DependencyObject obj, double value)
        {
            obj.SetValue(OpacityProperty, value);
        }

        /// <summary>
        /// Unset elements return Dock.Left.
        /// </summary>
        [System.Windows.AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Dock GetDock(DependencyObject obj)
        {
            return (Dock)obj.GetValue(DockProperty);
        }

        public static void SetDock(DependencyObject obj, Dock value)
        {
            obj.SetValue(DockProperty, value);
        }
        
        #endregion

        /// <summary>
        /// Runs once, before the first access to any static member, so the Get/Set methods see
        /// registered fields. Registering the same name for the same owner twice throws, and the
        /// single run avoids that. The order of registrations is free, because no property refers
        /// to another.
        /// </summary>
        static CommonAttachedHelper()
        {
            
            #region 附加属性赋值
            // The (double)0 cast is required. A metadata default must match the registered type
            // exactly, and a bare 0 is an int. That makes RegisterAttached throw ArgumentException
            // inside the type initializer, which then surfaces as TypeInitializationException on
            // first use of the class.
            IconWidthProperty = DependencyProperty.RegisterAttached("IconWidth", typeof(double), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // Inherits lets a value set on an ancestor reach every descendant without its own
            // value. AffectsRender makes each change invalidate the element's rendering.
            IconHeightProperty = DependencyProperty.RegisterAttached("IconHeight", typeof(double), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // Uses a bool literal, because the default must be a bool for a bool property.
            BoolValueProperty = DependencyProperty.RegisterAttached("BoolValue", typeof(bool), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // new Thickness() is zero on all four sides. Thickness is a value type, so the default
            // is stored as a value, not shared as a mutable object.
            ThicknessProperty = DependencyProperty.RegisterAttached("Thickness", typeof(Thickness), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(new Thickness(), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // Defaults to all-zero radii, which means square corners.
            CornerRadius2Property = DependencyProperty.RegisterAttached("CornerRadius2", typeof(CornerRadius), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(new CornerRadius(), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // The null default is valid for Brush because it is a reference type.
            PressCheckBrushProperty = DependencyProperty.RegisterAttached("PressCheckBrush", typeof(Brush), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            DisableBrushProperty = DependencyProperty.RegisterAttached("DisableBrush", typeof(Brush), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            ForeOverBrushProperty = DependencyProperty.RegisterAttached("ForeOverBrush", typeof(Brush), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // Horizontal is the registered default, so GetOrientation returns it for any element
            // without a set or inherited value.
            OrientationProperty = DependencyProperty.RegisterAttached("Orientation", typeof(Orientation), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(Orientation.Horizontal, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // The default is null, not an empty string.
            TextProperty = DependencyProperty.RegisterAttached("Text", typeof(string), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            PaddingProperty = DependencyProperty.RegisterAttached("Padding", typeof(Thickness), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(new Thickness(), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // A double default, with the same cast rule as IconWidth.
            StrokeThicknessProperty = DependencyProperty.RegisterAttached("StrokeThickness", typeof(double), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            IconBrushProperty = DependencyProperty.RegisterAttached("IconBrush", typeof(Brush), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // Absolute is the registered default for Placement.
            PlacementProperty = DependencyProperty.RegisterAttached("Placement", typeof(PlacementMode), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(PlacementMode.Absolute, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // A default of 0 here differs from the 1.0 that UIElement.Opacity uses.
            OpacityProperty = DependencyProperty.RegisterAttached("Opacity", typeof(double), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            DockProperty = DependencyProperty.RegisterAttached("Dock", typeof(Dock), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(Dock.Left, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));
            // Being inherited, one object set on a container is read by every descendant. A
            // UIElement instance can sit in the visual tree only once, so one element used as an
            // icon cannot be shown under several descendants at the same time.
            PressIcon2Property = DependencyProperty.RegisterAttached("PressIcon2", typeof(object), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // Visible is the registered default.
            VisibilityProperty = DependencyProperty.RegisterAttached("Visibility", typeof(Visibility), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            OverBrushProperty = DependencyProperty.RegisterAttached("OverBrush", typeof(Brush), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // CornerRadius and CornerRadius2 get separate, equal defaults of all-zero radii.
            CornerRadiusProperty = DependencyProperty.RegisterAttached("CornerRadius", typeof(CornerRadius), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(new CornerRadius(), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            ForePressCheckBrushProperty = DependencyProperty.RegisterAttached("ForePressCheckBrush", typeof(Brush), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // Null default, and the same single-parent rule for UIElement values applies as for
            // PressIcon2.
            DisableIconProperty = DependencyProperty.RegisterAttached("DisableIcon", typeof(object), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            ThirdIconProperty = DependencyProperty.RegisterAttached("ThirdIcon", typeof(object), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // Null default, like every brush property registered here.
            ForeDisableBrushProperty = DependencyProperty.RegisterAttached("ForeDisableBrush", typeof(Brush), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // Here the default is an int literal, which matches the int type; a double 0 would
            // throw instead.
            IntValueProperty = DependencyProperty.RegisterAttached("IntValue", typeof(int), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // Registered with a double default of 0.0, matching its double type.
            DoubleValueProperty = DependencyProperty.RegisterAttached("DoubleValue", typeof(double), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            PressCheckIconProperty = DependencyProperty.RegisterAttached("PressCheckIcon", typeof(object), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            PressIconProperty = DependencyProperty.RegisterAttached("PressIcon", typeof(object), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // Null default, so GetIcon2 returns null until a value is set or inherited.
            Icon2Property = DependencyProperty.RegisterAttached("Icon2", typeof(object), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));
            #endregion

        }
    }
}
