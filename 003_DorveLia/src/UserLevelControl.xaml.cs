/*
 * Shows one of four user-level images and a matching header text, chosen from three boolean
 * dependency properties: IsExpert, IsDeveloper and IsCustomized. The same precedence applies
 * everywhere. Developer wins over Individual (IsCustomized), which wins over Expert, and with all
 * three false the Customer image is shown. Each property applies that rule twice: once in its CLR
 * setter right after SetValue, and once in its static change callback. This updates the display
 * whether a value arrives through the wrapper or straight through the dependency-property system,
 * as with bindings or styles. Every branch hides three images and makes exactly one visible, so
 * one level image is shown after each update.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace DorveLia
{
    /// <summary>
    /// Interaction logic for UserLevelControl.xaml
    /// </summary>
    public partial class UserLevelControl : UserControl
    {
        /// <summary>
        /// No default value is given, so the property starts at false, the default for bool.
        /// OnIsExpertChanged fires only when the stored value actually changes.
        /// </summary>
        public static readonly DependencyProperty IsExpertProperty =
            DependencyProperty.Register(
            "IsExpert",
            typeof(bool),
            typeof(UserLevelControl), new PropertyMetadata(new PropertyChangedCallback(OnIsExpertChanged)));

        /// <summary>
        /// Setting this to true shows the Expert image only when neither IsDeveloper nor
        /// IsCustomized is true. Otherwise the value is stored, but the higher level stays on
        /// screen.
        /// </summary>
        public bool IsExpert
        {

            // Reads the stored dependency-property value, which may have been set by a binding
            // rather than by this setter.
            get { return (bool)GetValue(IsExpertProperty); }
            set
            {
                // SetValue already runs OnIsExpertChanged when the value differs from the current
                // one, so the block below repeats that update. It still matters for same-value
                // assignments, such as the constructor's, which raise no callback.
                SetValue(IsExpertProperty, value);
                // Checked in precedence order. For example, with IsDeveloper false and
                // IsCustomized true, setting IsExpert to true gives "User Level: Individual".
                // Setting IsCustomized to false afterwards switches to "User Level: Expert".
                if (IsDeveloper)
                {
                    UserLevelImageCustomer.Visibility = Visibility.Hidden;
                    UserLevelImageExpert.Visibility = Visibility.Hidden;
                    UserLevelImageDeveloper.Visibility = Visibility.Visible;
                    UserLevelImageCustomized.Visibility = Visibility.Hidden;
                    HeaderUserLevel.Header = "User Level: Developer";
                }
                else if (IsCustomized)
                {
                    UserLevelImageCustomer.Visibility = Visibility.Hidden;
                    UserLevelImageExpert.Visibility = Visibility.Hidden;
                    UserLevelImageDeveloper.Visibility = Visibility.Hidden;
                    UserLevelImageCustomized.Visibility = Visibility.Visible;
                    HeaderUserLevel.Header = "User Level: Individual";
                }
                else if (value == true)
                {
                    UserLevelImageCustomer.Visibility = Visibility.Hidden;
                    UserLevelImageExpert.Visibility = Visibility.Visible;
                    UserLevelImageDeveloper.Visibility = Visibility.Hidden;
                    UserLevelImageCustomized.Visibility = Visibility.Hidden;
                    HeaderUserLevel.Header = "User Level: Expert";
                }
                else
                {
                    UserLevelImageCustomer.Visibility = Visibility.Visible;
                    UserLevelImageExpert.Visibility = Visibility.Hidden;
                    UserLevelImageDeveloper.Visibility = Visibility.Hidden;
                    UserLevelImageCustomized.Visibility = Visibility.Hidden;
                    HeaderUserLevel.Header = "User Level: Customer";
                }
            }

        }
        /// <summary>
        /// Runs for each change of IsExpert, including changes made through bindings that never
        /// call the CLR setter. d is cast to UserLevelControl to reach its named images and header.
        /// </summary>
        public static void OnIsExpertChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // e.NewValue is the value just stored, so it matches what IsExpert returns at this
            // point. The other two flags are read from the control.
            bool new_value = (bool)e.NewValue;
            bool isDeveloper = ((UserLevelControl)d).IsDeveloper;
            bool isCustomized = ((UserLevelControl)d).IsCustomized;

            // Uses the same precedence as the setter: Developer, then Individual, then Expert from
            // the new value, else Customer.
            if (isDeveloper)
            {
                ((UserLevelControl)d).UserLevelImageCustomer.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageExpert.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageDeveloper.Visibility = Visibility.Visible;
                ((UserLevelControl)d).UserLevelImageCustomized.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).HeaderUserLevel.Header = "User Level: Developer";
            }
            else if (isCustomized)
            {
                ((UserLevelControl)d).UserLevelImageCustomer.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageExpert.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageDeveloper.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageCustomized.Visibility = Visibility.Visible;
                ((UserLevelControl)d).HeaderUserLevel.Header = "User Level: Individual";
            }
            else if (new_value == true)
            {
                ((UserLevelControl)d).UserLevelImageCustomer.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageExpert.Visibility = Visibility.Visible;
                ((UserLevelControl)d).UserLevelImageDeveloper.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageCustomized.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).HeaderUserLevel.Header = "User Level: Expert";
            }
            else
            {
                ((UserLevelControl)d).UserLevelImageCustomer.Visibility = Visibility.Visible;
                ((UserLevelControl)d).UserLevelImageExpert.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageDeveloper.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageCustomized.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).HeaderUserLevel.Header = "User Level: Customer";
            }
        }



        /// <summary>
        /// Also false by default. When true, it overrides both other flags.
        /// </summary>
        public static readonly DependencyProperty IsDeveloperProperty =
            DependencyProperty.Register(
            "IsDeveloper",
            typeof(bool),
            typeof(UserLevelControl), new PropertyMetadata(new PropertyChangedCallback(OnIsDeveloperChanged)));

        /// <summary>
        /// Unlike the other two setters, this one tests the new value first, because Developer has
        /// the highest precedence.
        /// </summary>
        public bool IsDeveloper
        {

            get { return (bool)GetValue(IsDeveloperProperty); }
            set
            {
                SetValue(IsDeveloperProperty, value);
                // For example, with IsCustomized true, setting IsDeveloper to false falls through
                // to the Individual branch rather than going back to Expert or Customer.
                if (value == true)
                {
                    UserLevelImageCustomer.Visibility = Visibility.Hidden;
                    UserLevelImageExpert.Visibility = Visibility.Hidden;
                    UserLevelImageDeveloper.Visibility = Visibility.Visible;
                    UserLevelImageCustomized.Visibility = Visibility.Hidden;
                    HeaderUserLevel.Header = "User Level: Developer";
                }
                else if (IsCustomized)
                {
                    UserLevelImageCustomer.Visibility = Visibility.Hidden;
                    UserLevelImageExpert.Visibility = Visibility.Hidden;
                    UserLevelImageDeveloper.Visibility = Visibility.Hidden;
                    UserLevelImageCustomized.Visibility = Visibility.Visible;
                    HeaderUserLevel.Header = "User Level: Individual";
                }
                else
                    if (IsExpert == true)
                    {
                        UserLevelImageCustomer.Visibility = Visibility.Hidden;
                        UserLevelImageExpert.Visibility = Visibility.Visible;
                        UserLevelImageDeveloper.Visibility = Visibility.Hidden;
                        UserLevelImageCustomized.Visibility = Visibility.Hidden;
                        HeaderUserLevel.Header = "User Level: Expert";
                    }
                    else
                    {
                        UserLevelImageCustomer.Visibility = Visibility.Visible;
                        UserLevelImageExpert.Visibility = Visibility.Hidden;
                        UserLevelImageDeveloper.Visibility = Visibility.Hidden;
                        UserLevelImageCustomized.Visibility = Visibility.Hidden;
                        HeaderUserLevel.Header = "User Level: Customer";
                    }               
            }

        }
        /// <summary>
        /// Callback counterpart of the IsDeveloper setter, reached for changes made through
        /// SetValue, bindings or styles.
        /// </summary>
        public static void OnIsDeveloperChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool new_value = (bool)e.NewValue;
            bool isExpert = ((UserLevelControl)d).IsExpert;
            bool isCustomized = ((UserLevelControl)d).IsCustomized;

            // The new value decides first. Only when it is false do IsCustomized and then IsExpert
            // choose between Individual, Expert and Customer.
            if (new_value == true)
            {
                ((UserLevelControl)d).UserLevelImageCustomer.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageExpert.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageDeveloper.Visibility = Visibility.Visible;
                ((UserLevelControl)d).UserLevelImageCustomized.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).HeaderUserLevel.Header = "User Level: Developer";
            }
            else if(isCustomized)
            {
                ((UserLevelControl)d).UserLevelImageCustomer.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageExpert.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageDeveloper.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageCustomized.Visibility = Visibility.Visible;

                ((UserLevelControl)d).HeaderUserLevel.Header = "User Level: Individual";
            }
            else
                if (isExpert == true)
                {
                    ((UserLevelControl)d).UserLevelImageCustomer.Visibility = Visibility.Hidden;
                    ((UserLevelControl)d).UserLevelImageExpert.Visibility = Visibility.Visible;
                    ((UserLevelControl)d).UserLevelImageDeveloper.Visibility = Visibility.Hidden;
                    ((UserLevelControl)d).UserLevelImageCustomized.Visibility = Visibility.Hidden;
                    ((UserLevelControl)d).HeaderUserLevel.Header = "User Level: Expert";
                }
                else
                {
                    ((UserLevelControl)d).UserLevelImageCustomer.Visibility = Visibility.Visible;
                    ((UserLevelControl)d).UserLevelImageExpert.Visibility = Visibility.Hidden;
                    ((UserLevelControl)d).UserLevelImageDeveloper.Visibility = Visibility.Hidden;
                    ((UserLevelControl)d).UserLevelImageCustomized.Visibility = Visibility.Hidden;
                    ((UserLevelControl)d).HeaderUserLevel.Header = "User Level: Customer";
                    
                }
        }


        /// <summary>
        /// Shown as "Individual" in the header; false by default.
        /// </summary>
        public static readonly DependencyProperty IsCustomizedProperty =
          DependencyProperty.Register(
          "IsCustomized",
          typeof(bool),
          typeof(UserLevelControl), new PropertyMetadata(new PropertyChangedCallback(OnIsCustomizedChanged)));

        /// <summary>
        /// Ranked between Developer and Expert. A true value has no visible effect while
        /// IsDeveloper is true, but it is stored and takes effect once IsDeveloper becomes false,
        /// since that setter and callback check IsCustomized.
        /// </summary>
        public bool IsCustomized
        {

            get { return (bool)GetValue(IsCustomizedProperty); }
            set
            {
                SetValue(IsCustomizedProperty, value);
                // IsDeveloper is checked before the new value, so a Developer display is never
                // replaced by Individual here.
                if (IsDeveloper)
                {
                    UserLevelImageCustomer.Visibility = Visibility.Hidden;
                    UserLevelImageExpert.Visibility = Visibility.Hidden;
                    UserLevelImageDeveloper.Visibility = Visibility.Visible;
                    UserLevelImageCustomized.Visibility = Visibility.Hidden;
                    HeaderUserLevel.Header = "User Level: Developer";
                }
                else if (value == true)
                {
                    UserLevelImageCustomer.Visibility = Visibility.Hidden;
                    UserLevelImageExpert.Visibility = Visibility.Hidden;
                    UserLevelImageDeveloper.Visibility = Visibility.Hidden;
                    UserLevelImageCustomized.Visibility = Visibility.Visible;
                    HeaderUserLevel.Header = "User Level: Individual";
                }
                else
                    if (IsExpert == true)
                    {
                        UserLevelImageCustomer.Visibility = Visibility.Hidden;
                        UserLevelImageExpert.Visibility = Visibility.Visible;
                        UserLevelImageDeveloper.Visibility = Visibility.Hidden;
                        UserLevelImageCustomized.Visibility = Visibility.Hidden;
                        HeaderUserLevel.Header = "User Level: Expert";
                    }
                    else
                    {
                        UserLevelImageCustomer.Visibility = Visibility.Visible;
                        UserLevelImageExpert.Visibility = Visibility.Hidden;
                        UserLevelImageDeveloper.Visibility = Visibility.Hidden;
                        UserLevelImageCustomized.Visibility = Visibility.Hidden;
                        HeaderUserLevel.Header = "User Level: Customer";
                    }               
            }

        }
        /// <summary>
        /// Makes the same decision as the IsCustomized setter, driven by e.NewValue for the
        /// customized flag and by the current IsExpert and IsDeveloper.
        /// </summary>
        public static void OnIsCustomizedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool new_value = (bool)e.NewValue;
            bool isExpert = ((UserLevelControl)d).IsExpert;
            bool isDeveloper = ((UserLevelControl)d).IsDeveloper;

            // For example, with IsDeveloper false and IsExpert true, IsCustomized changing from
            // true to false brings back "User Level: Expert".
            if (isDeveloper == true)
            {
                ((UserLevelControl)d).UserLevelImageCustomer.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageExpert.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageDeveloper.Visibility = Visibility.Visible;
                ((UserLevelControl)d).UserLevelImageCustomized.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).HeaderUserLevel.Header = "User Level: Developer";
            }
            else if (new_value == true)
            {
                ((UserLevelControl)d).UserLevelImageCustomer.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageExpert.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageDeveloper.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageCustomized.Visibility = Visibility.Visible;

                ((UserLevelControl)d).HeaderUserLevel.Header = "User Level: Individual";
            }
            else if (isExpert)
            {
                ((UserLevelControl)d).UserLevelImageCustomer.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageExpert.Visibility = Visibility.Visible;
                ((UserLevelControl)d).UserLevelImageDeveloper.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageCustomized.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).HeaderUserLevel.Header = "User Level: Expert";
            }
            else
            {
                ((UserLevelControl)d).UserLevelImageCustomer.Visibility = Visibility.Visible;
                ((UserLevelControl)d).UserLevelImageExpert.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageDeveloper.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).UserLevelImageCustomized.Visibility = Visibility.Hidden;
                ((UserLevelControl)d).HeaderUserLevel.Header = "User Level: Customer";
            }
        }



        /// <summary>
        /// Builds the visual tree, then forces an initial display.
        /// </summary>
        public UserLevelControl()
        {
            // Must come first, because the image fields and HeaderUserLevel are created by
            // InitializeComponent and the setters below use them.
            InitializeComponent();
            // Both properties already hold false, so no change callback fires. The setters' own
            // blocks are what show the Customer image and the header "User Level: Customer".
            // IsCustomized is not assigned and keeps its default of false.
            IsExpert = false;
            IsDeveloper = false;
        }
   }
}
