/*
 * Hosts a zoom slider whose Value the XAML slider binds two-way, and shows that Value as a
 * percentage overlay on ControlToOverlay. Because Value is a plain field, not a dependency
 * property, its setter raises PropertyChanged for the binding and pushes new text and font size
 * into the adorner. Wiring to the overlaid control waits for Loaded, then attaches size, mouse and
 * (when hidden) keyboard listeners. Ctrl+wheel, the buttons and resets all end in the Value
 * setter. SliderToScrollBarMargin is recomputed on each read and re-announced whenever the
 * overlaid control changes size.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using System.ComponentModel;
using System.Linq;

using Cysaren.ExtensionMethods;
using Cysaren.UI.Adorners;
using Cysaren.UI.Converters;

namespace Cysaren.UI.Controls
{
  ///<summary>
  ///  Provides a 100% zoom, zoom in and zoom out slider and an overlay.
  ///</summary>
  public partial class ZoomSlider : UserControl, INotifyPropertyChanged
  {
    #region member fields

    /// <summary>
    /// Gap in device-independent units added beyond a visible scrollbar's thickness in
    /// SliderToScrollBarMargin.
    /// </summary>
    private const int cMargin = 5;

    private ZoomOverlayAdorner m_Adorner;
    private AdornerLayer       m_AdornerLayer;
    /// <summary>
    /// Backing store for Value; the setter never clamps, so every caller that steps it clamps to
    /// Minimum or Maximum itself.
    /// </summary>
    private double             m_Value;
    private bool               m_MouseListenersAdded;
    /// <summary>
    /// Margin captured on the first read of SliderToScrollBarMargin, so scrollbar offsets replace
    /// the original sides rather than piling up on each read.
    /// </summary>
    private Thickness          m_OriginalMargin;
    private bool               m_IsOriginalMarginSet;
    /// <summary>
    /// Set only when a Ctrl press made the slider visible, so a Ctrl release hides it only in that
    /// case.
    /// </summary>
    private bool               m_CtrlKeyIsDown;

    #endregion

    #region dependency properties

    ///<summary>
    ///  DependencyProperty for the ControlToOverlay property.
    ///</summary>
    public static readonly DependencyProperty
      cControlToOverlayProperty =
        DependencyProperty.Register( "ControlToOverlay",
                                     typeof( object ),
                                     typeof( ZoomSlider ),
                                     new PropertyMetadata( string.Empty ) );

    ///<summary>
    ///  DependencyProperty for the Minimum property.
    ///</summary>
    public static readonly DependencyProperty
      cMinimumProperty =
        DependencyProperty.Register( "Minimum",
                                     typeof( double ),
                                     typeof( ZoomSlider ),
                                     new PropertyMetadata( 0.0 ) );

    ///<summary>
    ///  DependencyProperty for the Maximum property.
    ///</summary>
    public static readonly DependencyProperty
      cMaximumProperty =
        DependencyProperty.Register( "Maximum",
                                     typeof( double ),
                                     typeof( ZoomSlider ),
                                     new PropertyMetadata( 0.0 ) );

    ///<summary>
    ///  DependencyProperty for the DefaultValue property.
    ///</summary>
    public static readonly DependencyProperty
      cDefaultValueProperty =
        DependencyProperty.Register( "DefaultValue",
                                     typeof( double ),
                                     typeof( ZoomSlider ),
                                     new PropertyMetadata( 0.0 ) );

    ///<summary>
    ///  DependencyProperty for the SteppingValue property.
    ///</summary>
    public static readonly DependencyProperty
      cSteppingValueProperty =
        DependencyProperty.Register( "SteppingValue",
                                     typeof( double ),
                                     typeof( ZoomSlider ),
                                     new PropertyMetadata( 0.1 ) );

    ///<summary>
    ///  DependencyProperty for the Ticks property.
    ///</summary>
    public static readonly DependencyProperty
      cTicksProperty =
        DependencyProperty.Register( "Ticks",
                                     typeof( DoubleCollection ),
                                     typeof( ZoomSlider ) );

    ///<summary>
    ///  DependencyProperty for the IsSnapToTickEnabled property.
    ///</summary>
    public static readonly DependencyProperty
      cIsSnapToTickEnabledProperty =
        DependencyProperty.Register( "IsSnapToTickEnabled",
                                     typeof( bool ),
                                     typeof( ZoomSlider ),
                                     new PropertyMetadata( false ) );

    ///<summary>
    ///  DependencyProperty for the OverlayFontSize property.
    ///</summary>
    public static readonly DependencyProperty
      cOverlayFontSizeProperty =
        DependencyProperty.Register( "OverlayFontSize",
                                     typeof( double ),
                                     typeof( ZoomSlider ),
                                     new PropertyMetadata( SystemFonts.MessageFontSize ) );

    ///<summary>
    ///  DependencyProperty for the OverlayForeground property.
    ///</summary>
    public static readonly DependencyProperty
      cOverlayForegroundProperty =
        DependencyProperty.Register( "OverlayForeground",
                                     typeof( Brush ),
                                     typeof( ZoomSlider ),
                                     new PropertyMetadata( Brushes.Black ) );

    ///<summary>
    ///  DependencyProperty for the OverlayBackground property.
    ///</summary>
    public static readonly DependencyProperty
      cOverlayBackgroundProperty =
        DependencyProperty.Register( "OverlayBackground",
                                     typeof( Brush ),
                                     typeof( ZoomSlider ),
                                     new PropertyMetadata( Brushes.White ) );

    ///<summary>
    ///  DependencyProperty for the OverlayOpacity property.
    ///</summary>
    public static readonly DependencyProperty
      cOverlayOpacityProperty =
        DependencyProperty.Register( "OverlayOpacity",
                                     typeof( double ),
                                     typeof( ZoomSlider ),
                                     new PropertyMetadata( 0.75 ) );

    #endregion

    #region notify property changed

    ///<summary>
    ///  Occurs when a property value changes.
    ///</summary>
    public event PropertyChangedEventHandler PropertyChanged;

    ///<summary>
    ///  Raises the PropertyChanged event.
    ///</summary>
    ///<param name="pPropertyName">The property that has changed.</param>
    protected virtual void OnPropertyChanged( string pPropertyName )
    {
      // Copying the delegate to a local keeps a handler removed between the null check and the
      // call from causing a null invocation.
      PropertyChangedEventHandler lPropertyChanged = PropertyChanged;
      if ( lPropertyChanged != null )
      {
        lPropertyChanged( this, new PropertyChangedEventArgs( pPropertyName ) );
      }
    }

    #endregion

    #region properties

    ///<summary>
    ///  Gets or sets the value for the zoom.
    ///</summary>
    public double Value
    {
      get
      {
        return m_Value;
      }
      set
      {
        // No equality check: every assignment raises PropertyChanged and refreshes the adorner,
        // even if the value is unchanged.
        m_Value = value;
        OnPropertyChanged( "Value" );

        UpdateAdorner();
      }
    }

    ///<summary>
    ///  Gets or sets the control to overlay with the zoom value percentage. This is a dependency property.
    ///</summary>
    public object ControlToOverlay
    {
      get
      {
        return GetValue( cControlToOverlayProperty );
      }
      set
      {
        SetValue( cControlToOverlayProperty, value );
      }
    }

    ///<summary>
    ///  Gets or sets the minimum value for the zoom. This is a dependency property.
    ///</summary>
    public double Minimum
    {
      get
      {
        return (double) GetValue( cMinimumProperty );
      }
      set
      {
        SetValue( cMinimumProperty, value );
      }
    }

    ///<summary>
    ///  Gets or sets the maximum value for the zoom. This is a dependency property.
    ///</summary>
    public double Maximum
    {
      get
      {
        return (double) GetValue( cMaximumProperty );
      }
      set
      {
        SetValue( cMaximumProperty, value );
      }
    }

    ///<summary>
    ///  Gets or sets the default value for the zoom (100%), usually 1.0. This is a dependency property.
    ///</summary>
    public double DefaultValue
    {
      get
      {
        return (double) GetValue( cDefaultValueProperty );
      }
      set
      {
        SetValue( cDefaultValueProperty, value );
      }
    }

    ///<summary>
    ///  Gets or sets the steps value for the zoom. This is a dependency property.
    ///</summary>
    public double SteppingValue
    {
      get
      {
        return (double) GetValue( cSteppingValueProperty );
      }
      set
      {
        SetValue( cSteppingValueProperty, value );
      }
    }

    ///<summary>
    ///  Gets or sets the ticks for the zoom. This is a dependency property.
    ///</summary>
    public DoubleCollection Ticks
    {
      get
      {
        return (DoubleCollection) GetValue( cTicksProperty );
      }
      set
      {
        SetValue( cTicksProperty, value );
      }
    }

    ///<summary>
    ///  Gets or sets whether the zoom snaps to ticks. This is a dependency property.
    ///</summary>
    public bool IsSnapToTickEnabled
    {
      get
      {
        return (bool) GetValue( cIsSnapToTickEnabledProperty );
      }
      set
      {
        SetValue( cIsSnapToTickEnabledProperty, value );
      }
    }

    ///<summary>
    ///  Gets or sets the font size of the overlay. This is a dependency property.
    ///</summary>
    public double OverlayFontSize
    {
      get
      {
        return (double) GetValue( cOverlayFontSizeProperty );
      }
      set
      {
        SetValue( cOverlayFontSizeProperty, value );
      }
    }

    ///<summary>
    ///  Gets or sets the foreground color of the of the overlay. This is a dependency property.
    ///</summary>
    public Brush OverlayForeground
    {
      get
      {
        return (Brush) GetValue( cOverlayForegroundProperty );
      }
      set
      {
        SetValue( cOverlayForegroundProperty, value );
      }
    }

    ///<summary>
    ///  Gets or sets the background color of the of the overlay. This is a dependency property.
    ///</summary>
    public Brush OverlayBackground
    {
      get
      {
        return (Brush) GetValue( cOverlayBackgroundProperty );
      }
      set
      {
        SetValue( cOverlayBackgroundProperty, value );
      }
    }

    ///<summary>
    ///  Gets or sets the opacity of the overlay. This is a dependency property.
    ///</summary>
    public double OverlayOpacity
    {
      get
      {
        return (double) GetValue( cOverlayOpacityProperty );
      }
      set
      {
        SetValue( cOverlayOpacityProperty, value );
      }
    }

    ///<summary>
    ///  Gets the margin for placing the slider right or below a scrollbar.
    ///</summary>
    public Thickness SliderToScrollBarMargin
    {
      get
      {
        // The margin is captured on the first read instead of in the constructor, so it reflects a
        // Margin that XAML set after construction.
        if ( !m_IsOriginalMarginSet )
        {
          m_OriginalMargin      = Margin;
          m_IsOriginalMarginSet = true;
        }

        Thickness lMargin = m_OriginalMargin;

        // Only the first ScrollViewer found below the control matters; without one, the original
        // margin comes back unchanged.
        DependencyObject lOwnerWindow = ControlToOverlay as DependencyObject;
        if ( lOwnerWindow != null )
        {
          ScrollViewer lScrollViewer = lOwnerWindow.FindVisualChild<ScrollViewer>();
          if ( lScrollViewer != null )
          {
            if ( lScrollViewer.ComputedHorizontalScrollBarVisibility == Visibility.Visible )
            {
              ScrollBar lHorizontalScrollBar =
                lOwnerWindow.FindVisualChild<ScrollBar>( bar => bar.Orientation == Orientation.Horizontal );
              if ( lHorizontalScrollBar != null )
              {
                // ActualHeight stays 0 until layout has run, so the declared Height is used
                // instead. For example, a laid-out bar 17 high gives a Bottom of 17 + 5 = 22.
                double lHorizontalBarHeight = lHorizontalScrollBar.ActualHeight > 0
                                                ? lHorizontalScrollBar.ActualHeight
                                                : lHorizontalScrollBar.Height;
                lMargin.Bottom = lHorizontalBarHeight + cMargin;
              }
            }
            else
            {
              // Restores the original bottom when the horizontal bar is hidden; lMargin already
              // started as the original, so this only keeps the two branches symmetric.
              lMargin.Bottom = m_OriginalMargin.Bottom;
            }

            // Mirrors the horizontal case: a visible vertical bar 17 wide moves the slider 22
            // units in from the right.
            if ( lScrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible )
            {
              ScrollBar lVerticalScrollBar =
                lOwnerWindow.FindVisualChild<ScrollBar>( bar => bar.Orientation == Orientation.Vertical );
              if ( lVerticalScrollBar != null )
              {
                double lVerticalBarWidth = lVerticalScrollBar.ActualWidth > 0
                                             ? lVerticalScrollBar.ActualWidth
                                             : lVerticalScrollBar.Width;
                lMargin.Right = lVerticalBarWidth + cMargin;
              }
            }
            else
            {
              lMargin.Right = m_OriginalMargin.Right;
            }
          }
        }

        return lMargin;
      }
    }

    #endregion

    #region event handlers

    /// <summary>
    /// Announcing the property makes anything bound to SliderToScrollBarMargin read the getter
    /// again, because resizing can show or hide scrollbars.
    /// </summary>
    private void ControlOnSizeChanged( object pSender, SizeChangedEventArgs pSizeChangedEventArgs )
    {
      OnPropertyChanged( "SliderToScrollBarMargin" );
    }

    #endregion

    #region methods

    /// <summary>
    /// Maps a zoom Value to the font size the adorner draws its text at; OverlayFontSize is not
    /// consulted for this.
    /// </summary>
    private readonly ZoomToFontSizeConverter m_ZoomConverter = new ZoomToFontSizeConverter();

    ///<summary>
    ///  Constructor.
    ///</summary>
    public ZoomSlider()
    {
      InitializeComponent();

      // Setup waits for Loaded because ControlToOverlay may not be set yet at construction, and an
      // adorner layer exists only once the control is in a visual tree.
      Loaded += OnLoaded;
    }

    private void OnLoaded( object pSender, RoutedEventArgs pRoutedEventArgs )
    {
      // Each load resets the zoom to DefaultValue. This runs before the adorner exists, so
      // UpdateAdorner skips it.
      Value = DefaultValue;

      if ( ControlToOverlay != null )
      {
        TryAddSizeChangedListener();
        // The adorner is created before the mouse listeners are attached, but neither depends on
        // the other; both only need ControlToOverlay to be a UIElement.
        TryCreateOverlayAdorner();
        TryAddMouseListeners();
      }
    }

    private void TryAddSizeChangedListener()
    {
      FrameworkElement lElement = ControlToOverlay as FrameworkElement;
      if ( lElement != null )
      {
        lElement.SizeChanged -= ControlOnSizeChanged;
        lElement.SizeChanged += ControlOnSizeChanged;
      }
    }

    private void TryCreateOverlayAdorner()
    {
      // Loaded can fire more than once, for example after the control is moved in the visual tree,
      // so an existing adorner is kept instead of rebuilt.
      if ( m_Adorner != null )
      {
        return;
      }

      UIElement lControlToOverlay = ControlToOverlay as UIElement;
      if ( lControlToOverlay == null )
      {
        return;
      }

      // Returns null when no AdornerDecorator sits above the control. In that case no adorner is
      // created, and ShowAdorner, HideAdorner and UpdateAdorner all do nothing.
      m_AdornerLayer = AdornerLayer.GetAdornerLayer( lControlToOverlay );
      if ( m_AdornerLayer == null )
      {
        return;
      }

      // Brushes and opacity are copied once here; later changes to the Overlay properties do not
      // reach this adorner.
      m_Adorner = new ZoomOverlayAdorner( lControlToOverlay )
      {
        OverlayForeground = OverlayForeground,
        OverlayBackground = OverlayBackground,
        OverlayOpacity = OverlayOpacity
      };

      // Once the adorner is in the layer it lies over the control and receives the mouse input, so
      // it needs the same wheel and Ctrl+middle-click handlers for zooming to keep working.
      m_Adorner.PreviewMouseWheel += ControlPreviewMouseWheel;
      m_Adorner.PreviewMouseDown  += ControlPreviewMouseDown;
    }

    private void TryAddMouseListeners()
    {
      // The flag stops repeated Loaded events from adding duplicate handlers, which would step the
      // zoom twice per wheel notch.
      if ( !m_MouseListenersAdded )
      {
        UIElement lControlToOverlay = ControlToOverlay as UIElement;
        if ( lControlToOverlay != null )
        {
          lControlToOverlay.PreviewMouseWheel += ControlPreviewMouseWheel;
          lControlToOverlay.PreviewMouseDown  += ControlPreviewMouseDown;
          m_MouseListenersAdded = true;

          // Ctrl-driven show and hide is wired up only when the slider starts out Hidden; a slider
          // that starts visible always stays so.
          if ( Visibility == Visibility.Hidden )
          {
            lControlToOverlay.PreviewKeyDown += control_PreviewKeyDown;
            lControlToOverlay.PreviewKeyUp += control_PreviewKeyUp;
          }
        }
      }
    }

    private void control_PreviewKeyUp(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
      {
        // Hides the slider only when the matching key-down showed it. Hiding it also removes an
        // overlay that Ctrl+wheel had shown.
        if (Visibility == Visibility.Visible && m_CtrlKeyIsDown)
        {
          Visibility = Visibility.Hidden;
          HideAdorner();
          m_CtrlKeyIsDown = false;
        }
      }
    }

    private void control_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
      {
        // Auto-repeat key-downs while Ctrl is held do nothing after the first one, because the
        // slider is already Visible.
        if (Visibility != Visibility.Visible)
        {
          Visibility = Visibility.Visible;
          m_CtrlKeyIsDown = true;
        }
      }
    }

    private void ControlPreviewMouseWheel( object pSender, MouseWheelEventArgs pArgs )
    {
      // Ctrl is read from the keyboard state, not from the event, so it also counts when the wheel
      // event comes through the adorner.
      if ( Keyboard.IsKeyDown( Key.LeftCtrl ) || Keyboard.IsKeyDown( Key.RightCtrl ) )
      {
        ShowAdorner();

        // Each notch moves one SteppingValue whatever the size of Delta. For example, 1.0 with a
        // step of 0.1 and Delta 120 gives 1.1, and 1.95 with Maximum 2.0 gives 2.05, clamped to
        // 2.0.
        double      lNewValue = Value + ( pArgs.Delta > 0 ? SteppingValue : -SteppingValue );
        lNewValue = lNewValue > Maximum ? Maximum : lNewValue;
        lNewValue = lNewValue < Minimum ? Minimum : lNewValue;

        // Handled is not set, so the wheel event keeps routing to the control after the zoom step.
        Value     = lNewValue;
      }
    }

    private void ControlPreviewMouseDown( object pSender, MouseButtonEventArgs pArgs )
    {
      if ( Keyboard.IsKeyDown( Key.LeftCtrl ) || Keyboard.IsKeyDown( Key.RightCtrl ) )
      {
        // Tests the middle button's state, not ChangedButton, so pressing another button with Ctrl
        // while the middle one is held also resets.
        if (pArgs.MiddleButton == MouseButtonState.Pressed)
        {
          // SliderReset ignores both arguments, so the sender here may be the control or the
          // adorner.
          SliderReset( pSender, pArgs );
        }
      }
    }

    private void SliderPreviewMouseDown( object pSender, MouseButtonEventArgs pEvent )
    {
      // The overlay shows only while the left button drags or clicks the slider, and the matching
      // left-button release in SliderPreviewMouseUp removes it.
      if ( pEvent.ChangedButton == MouseButton.Left )
      {
        ShowAdorner();
      }
    }

    private void SliderPreviewMouseUp( object pSender, MouseButtonEventArgs pEvent )
    {
      if ( pEvent.ChangedButton == MouseButton.Left )
      {
        HideAdorner();
      }
    }

    private void ShowAdorner()
    {
      if ( ( m_AdornerLayer != null ) && ( m_Adorner != null ) )
      {
        UIElement lAdornedElement = ControlToOverlay as UIElement;
        if ( lAdornedElement == null )
        {
          return;
        }

        Adorner[] lExistingAdorners = m_AdornerLayer.GetAdorners( lAdornedElement );
        // The adorner is added only when it is not already in the layer, so repeated wheel steps
        // do not stack copies of it. A null array is treated as an empty layer.
        if ( ( lExistingAdorners == null ) || ( lExistingAdorners != null ) && !lExistingAdorners.Contains( m_Adorner ) )
        {
          m_AdornerLayer.Add( m_Adorner );
        }
      }
    }

    private void HideAdorner()
    {
      if ( ( m_AdornerLayer != null ) && ( m_Adorner != null ) )
      {
        // Called without a presence check, whether or not the adorner was ever added.
        m_AdornerLayer.Remove( m_Adorner );
      }
    }

    #region slider mouse event handlers

    private void SliderReset( object pSender, MouseButtonEventArgs pEvent )
    {
      // Reached by a double-click on the slider and by Ctrl+middle-click on the control or the
      // adorner; DefaultValue is not clamped to Minimum or Maximum.
      Value = DefaultValue;
    }

    #endregion

    #region button click event handlers

    private void SliderZoomIn( object pSender, RoutedEventArgs pEvent )
    {
      // Only the upper bound is checked, because adding a step can only raise the value. For
      // example, 1.95 plus 0.1 with Maximum 2.0 becomes 2.0.
      double lNewValue = Value + SteppingValue;
      Value = lNewValue > Maximum ? Maximum : lNewValue;
    }

    private void SliderZoomOut( object pSender, RoutedEventArgs pEvent )
    {
      // Only the lower bound is checked; for example, 0.15 minus 0.1 with Minimum 0.1 becomes 0.1.
      double lNewValue = Value - SteppingValue;
      Value = lNewValue < Minimum ? Minimum : lNewValue;
    }

    #endregion

    private void UpdateAdorner()
    {
      // Does nothing until TryCreateOverlayAdorner has succeeded, so values set before that never
      // reach the overlay.
      if ( m_Adorner != null )
      {
        // The P0 specifier multiplies by 100 and shows no decimals, so 1.25 appears as 125 with
        // the current culture's percent sign.
        string lText       = StringExtensions.FormatString( "Textzoom: {0:P0}", Value );
        double lFontSize   = (double) m_ZoomConverter.Convert( Value, typeof( double ), null, System.Globalization.CultureInfo.CurrentCulture );
        m_Adorner.Update( lText, lFontSize );
      }
    }

    #endregion
  }
}
