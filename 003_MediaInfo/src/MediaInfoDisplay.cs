/*
 * Shows a media item's description in a templated control, either shortened or in full, with hover
 * and expand states. Setting MediaInfo binds LongDescription to that item's Description, and each
 * LongDescription change recomputes ShortDescription, so later Description edits that raise
 * PropertyChanged also refresh the short text. Once the template is applied, mouse events on the
 * DescriptionPanel part set two flags, and GoToState turns both flags into visual states.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace MediaInfo
{
    [TemplateVisualState(Name = "DescriptionExpanded", GroupName = "DescriptionStates")]
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
    [TemplatePart(Name = "DescriptionPanel", Type = typeof(FrameworkElement))]
    [TemplateVisualState(Name = "DescriptionNormal", GroupName = "DescriptionStates")]
    public class MediaInfoDisplay : Control
    {
        /// <summary>
        /// Total length of ShortDescription including its ellipsis: longer text keeps its first 27
        /// characters and gets "...", giving exactly 30.
        /// </summary>
        private const int SHORT_LENGTH = 30;
        private bool _isMouseOver = false;
        private bool _isDescriptionExpanded = false;
        public MediaInfoDisplay()
        {
            this.DefaultStyleKey = typeof(MediaInfoDisplay);
        }

        /// <summary>
        /// DependencyProperty of ShortDescription
        /// </summary>
        public static readonly DependencyProperty ShortDescriptionProperty =
            DependencyProperty.Register("ShortDescription", typeof(string), typeof(MediaInfoDisplay), new PropertyMetadata((PropertyChangedCallback)null));
        /// <summary>
        /// Property returning a short description of the element's description
        /// </summary>
        public string ShortDescription
        {
            get { return (string)GetValue(ShortDescriptionProperty); }
            set { SetValue(ShortDescriptionProperty, value); }
        }

        /// <summary>
        /// Dependency property of LongDescription
        /// </summary>
        public static readonly DependencyProperty LongDescriptionProperty =
            DependencyProperty.Register(
            "LongDescription", typeof(string), typeof(MediaInfoDisplay), new PropertyMetadata(OnLongChanged));

        private static void OnLongChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            MediaInfoDisplay mediaInfoDisplay = d as MediaInfoDisplay;
            // Example: a 40-character description becomes Substring(0, 27) plus "...", 30
            // characters. Text of 30 characters or fewer is copied unchanged because the test is
            // strictly greater than, and a null description gives a null ShortDescription.
            mediaInfoDisplay.ShortDescription = mediaInfoDisplay.LongDescription != null && mediaInfoDisplay.LongDescription.Length > SHORT_LENGTH ?
                mediaInfoDisplay.LongDescription.Substring(0, SHORT_LENGTH - 3) + "..." :
                mediaInfoDisplay.LongDescription;
        }
        /// <summary>
        /// Property returning the element's description
        /// </summary>
        public string LongDescription
        {
            get { return (string)GetValue(LongDescriptionProperty); }
            set { SetValue(LongDescriptionProperty, value); }
        }

        /// <summary>
        /// Dependency property of MediaInfo
        /// </summary>
        public static readonly DependencyProperty MediaInfoProperty =
            DependencyProperty.Register("MediaInfo", typeof(Media), typeof(MediaInfoDisplay),
            new PropertyMetadata(OnMediaChanged));

        private static void OnMediaChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            MediaInfoDisplay mediaInfoDisplay = d as MediaInfoDisplay;
            // Each new media value replaces the previous binding on LongDescription, so only the
            // latest item is followed; the binding path names Description, which Media raises
            // PropertyChanged for.
            Binding b = new Binding();
            b.Source = args.NewValue as Media;
            b.Path = new PropertyPath("Description");
            mediaInfoDisplay.SetBinding(LongDescriptionProperty, b);
        }
        /// <summary>
        /// Property returning the media element
        /// </summary>
        public Media MediaInfo
        {
            get { return (Media)GetValue(MediaInfoProperty); }
            set { SetValue(MediaInfoProperty, value); }
        }

        /// <summary>
        /// The two state groups are independent, so every call sets one state in each group rather
        /// than only the one that changed.
        /// </summary>
        private void GoToState(bool useTransitions)
        {
            if (this._isMouseOver)
            {
                VisualStateManager.GoToState(this, "MouseOver", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, "Normal", useTransitions);
            }

            if (this._isDescriptionExpanded)
            {
                VisualStateManager.GoToState(this, "DescriptionExpanded", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, "DescriptionNormal", useTransitions);
            }
        }

        private FrameworkElement _panelPart = null;
        private FrameworkElement DescriptionPanelPart
        {
            get
            {
                return _panelPart;
            }
            set
            {
                // Handlers are detached from the previous part before the swap, so a re-applied
                // template does not leave the old element driving this control or double the
                // events.
                if (_panelPart != null)
                {
                    _panelPart.MouseEnter -= this._panelPart_MouseEnter;
                    _panelPart.MouseLeave -= this._panelPart_MouseLeave;
                    _panelPart.MouseLeftButtonDown -= this._panelPart_MouseLeftButtonDown;
                }
                _panelPart = value;
                // A null part, such as from a template without DescriptionPanel, gets no handlers,
                // and the control then stays in the states set by OnApplyTemplate.
                if (_panelPart != null)
                {
                    _panelPart.MouseEnter += this._panelPart_MouseEnter;
                    _panelPart.MouseLeave += this._panelPart_MouseLeave;
                    _panelPart.MouseLeftButtonDown += this._panelPart_MouseLeftButtonDown;
                }
            }
        }

        /// <summary>
        /// Hover only changes the CommonStates group; the expanded flag is kept as it is.
        /// </summary>
        private void _panelPart_MouseEnter(object sender, MouseEventArgs e)
        {
            this._isMouseOver = true;
            this.GoToState(true);
        }

        private void _panelPart_MouseLeave(object sender, MouseEventArgs e)
        {
            this._isMouseOver = false;
            this.GoToState(true);
        }

        private void _panelPart_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each left click flips the flag: the first click expands the description, the next
            // collapses it.
            this._isDescriptionExpanded = !this._isDescriptionExpanded;
            this.GoToState(true);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // GetTemplateChild gives null when the template has no element of that name; the
            // setter accepts null.
            this.DescriptionPanelPart = (FrameworkElement)this.GetTemplateChild("DescriptionPanel");
            // Transitions are off here so the first states appear at once instead of animating
            // from the template's defaults.
            this.GoToState(false);
        }
    }
}
