/*
 * Declares WPF attached properties that any DependencyObject can carry: corner radii, an image,
 * text, a hint string and two visibility flags. A static constructor registers each property once
 * with AffectsRender and Inherits. A value set on a container therefore flows to descendants that
 * have no value of their own, and a change triggers a redraw. Each property has a Get and Set pair
 * that reads or writes through GetValue and SetValue on the passed object, which is where WPF
 * stores the value.
 */
using System.Windows;
using System.Windows.Media;

namespace IxdeNia.Attibutes
{
    /// <summary>
    /// Has no instance members and is only the owner type the properties are registered under, so
    /// XAML reaches them by class name, for example CommonAttribute.CornerRadius.
    /// </summary>
    public class CommonAttribute
    {
        /// <summary>
        /// Holds the identifier returned by registration; setters, bindings and GetValue use this
        /// object as the key, not the string name.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty;

        /// <summary>
        /// Runs once before any static member is used, so every property field is assigned before
        /// the first Get or Set call; registering the same name for the same owner twice would
        /// throw.
        /// </summary>
        static CommonAttribute()
        {
            // new CornerRadius() has all four corners at zero, so an element with nothing set up
            // its tree reads square corners; setting 8 on a parent Grid makes an unset child
            // report 8 on every corner.
            CornerRadiusProperty = DependencyProperty.RegisterAttached("CornerRadius", typeof(CornerRadius), typeof(CommonAttribute), new FrameworkPropertyMetadata(new CornerRadius(), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // Defaults to null, so GetSource returns null where no ancestor has set an image.
            SourceProperty = DependencyProperty.RegisterAttached("Source", typeof(ImageSource), typeof(CommonAttribute), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // Defaults to Visible, so an unset element reports Visible rather than Collapsed or
            // Hidden.
            VisibilityProperty = DependencyProperty.RegisterAttached("Visibility", typeof(Visibility), typeof(CommonAttribute), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // Same zero default and inheritance as CornerRadius but stored separately, so setting
            // one never changes the other.
            TextboBoxCornerRadiusProperty = DependencyProperty.RegisterAttached("TextboBoxCornerRadius", typeof(CornerRadius), typeof(CommonAttribute), new FrameworkPropertyMetadata(new CornerRadius(), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // The default is null; WPF checks that values stored under this key are strings.
            TextContentProperty = DependencyProperty.RegisterAttached("TextContent", typeof(string), typeof(CommonAttribute), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            TextContentHintProperty = DependencyProperty.RegisterAttached("TextContentHint", typeof(string), typeof(CommonAttribute), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            // Defaults to false, so an element with nothing set in its ancestry reads false.
            VisibilityBoolProperty = DependencyProperty.RegisterAttached("VisibilityBool", typeof(bool), typeof(CommonAttribute), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            BtnCornerRadiusProperty = DependencyProperty.RegisterAttached("BtnCornerRadius", typeof(CornerRadius), typeof(CommonAttribute), new FrameworkPropertyMetadata(new CornerRadius(), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            CornerComboRadiusProperty = DependencyProperty.RegisterAttached("CornerComboRadius", typeof(CornerRadius), typeof(CommonAttribute), new FrameworkPropertyMetadata(new CornerRadius(), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));
        }
        /// <summary>
        /// The browsable attribute goes on the getter, where the WPF designer reads it, and offers
        /// the property on FrameworkElement and derived types; NoInlining stops the JIT from
        /// inlining the accessor into callers.
        /// </summary>
        [System.Windows.AttachedPropertyBrowsableForType(typeof(System.Windows.FrameworkElement))]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static CornerRadius GetCornerRadius(DependencyObject obj)
        {
            // GetValue resolves a local value, then an inherited ancestor value, then the zero
            // default; a null obj throws NullReferenceException before any lookup.
            return (CornerRadius)obj.GetValue(CornerRadiusProperty);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetCornerRadius(DependencyObject obj, CornerRadius value)
        {
            // A local value set here overrides any inherited one and, through Inherits, becomes
            // what this element's unset descendants read.
            obj.SetValue(CornerRadiusProperty, value);
        }
        /// <summary>
        /// Declared after the static constructor but assigned inside it, so its position among the
        /// fields does not matter.
        /// </summary>
        public static readonly DependencyProperty SourceProperty;

        [System.Windows.AttachedPropertyBrowsableForType(typeof(System.Windows.FrameworkElement))]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Windows.Media.ImageSource GetSource(System.Windows.DependencyObject obj)
        {
            // A reference cast, so an unset property yields null rather than throwing.
            return (System.Windows.Media.ImageSource)obj.GetValue(SourceProperty);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetSource(System.Windows.DependencyObject obj, System.Windows.Media.ImageSource value)
        {
            // Passing null stores null as a local value, which still hides any image inherited
            // from an ancestor; it does not clear the property.
            obj.SetValue(SourceProperty, value);
        }



        /// <summary>
        /// A different key from UIElement.Visibility, so setting it does not by itself change
        /// whether the element is shown.
        /// </summary>
        public static readonly System.Windows.DependencyProperty VisibilityProperty;

        [System.Windows.AttachedPropertyBrowsableForType(typeof(System.Windows.FrameworkElement))]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Windows.Visibility GetVisibility(System.Windows.DependencyObject obj)
        {
            // Unboxes to the Visibility enum; the element reports Visible until it or an ancestor
            // sets another value.
            return (System.Windows.Visibility)obj.GetValue(VisibilityProperty);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetVisibility(System.Windows.DependencyObject obj, System.Windows.Visibility value)
        {
            obj.SetValue(VisibilityProperty, value);
        }

        /// <summary>
        /// Registered under the name TextboBoxCornerRadius, which XAML must spell exactly that way.
        /// </summary>
        public static readonly System.Windows.DependencyProperty TextboBoxCornerRadiusProperty;
        
        [System.Windows.AttachedPropertyBrowsableForType(typeof(System.Windows.FrameworkElement))]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Windows.CornerRadius GetTextboBoxCornerRadius(System.Windows.DependencyObject obj)
        {
            return (System.Windows.CornerRadius)obj.GetValue(TextboBoxCornerRadiusProperty);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetTextboBoxCornerRadius(System.Windows.DependencyObject obj, System.Windows.CornerRadius value)
        {
            obj.SetValue(TextboBoxCornerRadiusProperty, value);
        }

        /// <summary>
        /// TextContent and TextContentHint are separate keys with the same string type, null
        /// default and inheritance.
        /// </summary>
        public static readonly System.Windows.DependencyProperty TextContentProperty;
        public static readonly System.Windows.DependencyProperty TextContentHintProperty;

        [System.Windows.AttachedPropertyBrowsableForType(typeof(System.Windows.FrameworkElement))]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetTextContent(System.Windows.DependencyObject obj)
        {
            // Returns null when neither the element nor an ancestor has set text; an empty string
            // that was set comes back empty, not null.
            return (string)obj.GetValue(TextContentProperty);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetTextContent(System.Windows.DependencyObject obj, string value)
        {
            obj.SetValue(TextContentProperty, value);
        }

        [System.Windows.AttachedPropertyBrowsableForType(typeof(System.Windows.FrameworkElement))]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetTextContentHint(System.Windows.DependencyObject obj)
        {
            return (string)obj.GetValue(TextContentHintProperty);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetTextContentHint(System.Windows.DependencyObject obj, string value)
        {
            obj.SetValue(TextContentHintProperty, value);
        }
        /// <summary>
        /// A bool flag separate from the Visibility-typed property, so the two can differ on the
        /// same element.
        /// </summary>
        public static readonly System.Windows.DependencyProperty VisibilityBoolProperty;

        [System.Windows.AttachedPropertyBrowsableForType(typeof(System.Windows.FrameworkElement))]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool GetVisibilityBool(System.Windows.DependencyObject obj)
        {
            // The unboxing cast works on unset elements because the registered default is false,
            // not null.
            return (bool)obj.GetValue(VisibilityBoolProperty);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetVisibilityBool(System.Windows.DependencyObject obj, bool value)
        {
            obj.SetValue(VisibilityBoolProperty, value);
        }

        /// <summary>
        /// Has its own storage, so a parent setting BtnCornerRadius affects only descendants that
        /// read this key.
        /// </summary>
        public static readonly System.Windows.DependencyProperty BtnCornerRadiusProperty;

        [System.Windows.AttachedPropertyBrowsableForType(typeof(System.Windows.FrameworkElement))]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Windows.CornerRadius GetBtnCornerRadius(System.Windows.DependencyObject obj)
        {
            return (System.Windows.CornerRadius)obj.GetValue(BtnCornerRadiusProperty);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetBtnCornerRadius(System.Windows.DependencyObject obj, System.Windows.CornerRadius value)
        {
            obj.SetValue(BtnCornerRadiusProperty, value);
        }

        /// <summary>
        /// The last of the four CornerRadius-typed keys, also zero by default and inherited down
        /// the tree.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CornerComboRadiusProperty;

        [System.Windows.AttachedPropertyBrowsableForType(typeof(System.Windows.FrameworkElement))]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Windows.CornerRadius GetCornerComboRadius(System.Windows.DependencyObject obj)
        {
            // An element with nothing set anywhere above it gets four zero corners.
            return (System.Windows.CornerRadius)obj.GetValue(CornerComboRadiusProperty);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetCornerComboRadius(System.Windows.DependencyObject obj, System.Windows.CornerRadius value)
        {
            // The CornerRadius parameter type means only a CornerRadius value can be stored
            // through this setter.
            obj.SetValue(CornerComboRadiusProperty, value);
        }
    }
}
