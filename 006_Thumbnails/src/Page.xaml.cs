/*
 * Shows a list of media thumbnails and expands the selected one into a large display. It also lets
 * the hosting HTML page's script add and validate users. Page_Loaded starts the media file load,
 * and that load's events fill the bound collection, update the status text and fade out the cache
 * overlay. A selection change calls ExpandCollapseMedia, which fades out Display and animates the
 * copy ThumbDisplay1 from the thumbnail onto DisplayBackground. When that animation completes,
 * expandStoryboard_Completed hands the brush over to Display. The scriptable user methods only
 * start service calls and return null; the results arrive later in the completed handlers as
 * alerts or LastVisitTextBlock text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Browser;
using Thumbnails.Data;
using MediaInfo;
using Thumbnails.UserManagement;


namespace Thumbnails
{
	public partial class Page : UserControl
	{
        /// <summary>
        /// Element currently shown in Display, or null when nothing is expanded; it is used to
        /// pause video on collapse and to detect a repeat selection of the same element.
        /// </summary>
        private FrameworkElement _expandedMedia = null;
        /// <summary>
        /// Scale from thumbnail to display size, set in ExpandCollapseMedia and reused in
        /// expandStoryboard_Completed so Display matches the animation's end size.
        /// </summary>
        private double _expansionFactor = 1;
        /// <summary>
        /// The fade-out of Display still in progress, kept so a finishing expansion can stop it.
        /// </summary>
        private Storyboard _fadeStoryboard = null;
        private MediaInformationFile _mediaFile;
        private UserManagementServiceClient _serviceClient = new UserManagementServiceClient();
        /// <summary>
        /// Counter for media found after the initial load; the first arrival is reported as (1),
        /// the next as (2).
        /// </summary>
        private int _flickrIndex = 1;

		public Page()
		{
			// Required to initialize variables
			InitializeComponent();
            // The handler is attached once because the same storyboard resource is reused for
            // every expansion.
            Storyboard expandStoryboard = TopUserControl.Resources["ExpandStoryboard"] as Storyboard;
            expandStoryboard.Completed += new EventHandler(expandStoryboard_Completed);

            // Registers the page under the name "Page" so the host's script can call the
            // ScriptableMember methods and subscribe to LoginClicked.
            HtmlPage.RegisterScriptableObject("Page", this);
            ThumbnailsViewer.SelectionChanged += new SelectionChangedEventHandler(ThumbnailsViewer_SelectionChanged);
            this.Loaded += new RoutedEventHandler(Page_Loaded);

            _serviceClient.AddUserCompleted += new EventHandler<Thumbnails.UserManagement.AddUserCompletedEventArgs>(_serviceClient_AddUserCompleted);
            _serviceClient.ValidateUserCompleted += new EventHandler<Thumbnails.UserManagement.ValidateUserCompletedEventArgs>(_serviceClient_ValidateUserCompleted);
		}

        void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // All handlers are attached before LoadMediaFile is called, so they are in place for
            // every event the load raises.
            _mediaFile = new MediaInformationFile();
            _mediaFile.Loaded += new EventHandler(_mediaFile_Loaded);
            _mediaFile.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(_mediaFile_DownloadProgressChanged);
            _mediaFile.AnyProgressChanged += new EventHandler(_mediaFile_AnyProgressChanged);
            _mediaFile.NewMediaFound += new EventHandler(_mediaFile_NewMediaFound);
            _mediaFile.LoadMediaFile();
        }

        void _mediaFile_AnyProgressChanged(object sender, EventArgs e)
        {
            // The event is declared with plain EventArgs, so the message is reached by casting to
            // the specific args type.
            AnyProgressChangedEventArgs args = e as AnyProgressChangedEventArgs;
            LiveStatustextBlock.Text = args.Message;
        }

        void _mediaFile_NewMediaFound(object sender, EventArgs e)
        {
            NewMediaFoundEventArgs args = e as NewMediaFoundEventArgs;
            // Appends the new media to the collection the viewer is showing and numbers the
            // arrival in the status line.
            MediaExCollection collection = ThumbnailsViewer.ItemsSource;
            collection.Add(args.MediaInfo);
            LiveStatustextBlock.Text = string.Format("New Flickr picture found ({0})", _flickrIndex++);
        }

        void _mediaFile_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            // For example, "Loading 50% (512 / 1024)".
            StatusTextBlock.Text = string.Format("Loading {0}% ({1} / {2})", e.ProgressPercentage, e.BytesReceived, e.TotalBytesToReceive);
        }

        void _mediaFile_Loaded(object sender, EventArgs e)
        {
            var args = e as MediaFileLoadedEventArgs;
            // A null collection marks a failed load; the message and stack trace are shown only
            // when an exception was supplied.
            if (args.Collection == null)
            {
                StatusTextBlock.Text = "There was an error";
                if (args.Error != null)
                {
                    ErrorTextBlock.Text = args.Error.Message + Environment.NewLine + args.Error.StackTrace;
                }
            }
            else
            {
                MediaExCollection dataSource = this.Resources["MediaDataSource"] as MediaExCollection;
                // Only the first item of type Image becomes the title brush; for video, image A,
                // image B, image A paints both title blocks.
                bool firstImage = false;
                foreach (MediaEx media in args.Collection)
                {
                    dataSource.Add(media);
                    if (firstImage == false && media.Type == MediaType.Image)
                    {
                        var imageBrush = new ImageBrush();
                        imageBrush.ImageSource = media.ImageSource;
                        TitleTextBlock1.Foreground = imageBrush;
                        TitleTextBlock2.Foreground = imageBrush;
                        firstImage = true;
                    }
                }
                // The cache overlay fades once the data is added and is collapsed when the fade
                // ends, so it no longer covers or intercepts the page.
                var cacheFadeOut = this.Resources["CacheFadeOutStoryboard"] as Storyboard;
                cacheFadeOut.Completed += new EventHandler(cacheFadeOut_Completed);
                cacheFadeOut.Begin();
            }
 
        }

        void cacheFadeOut_Completed(object sender, EventArgs e)
        {
            this.Cache.Visibility = Visibility.Collapsed;
        }

        void ThumbnailsViewer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A change that only removes items leaves the display untouched; only the first added
            // item is used.
            if (e.AddedItems.Count > 0)
            {
                ExpandCollapseMedia(e.AddedItems[0] as FrameworkElement);
            }
        }
        
        void expandStoryboard_Completed(object sender, EventArgs e)
        {
            // At the end of the expand animation, the scaled ThumbDisplay1 is handed over to the
            // static Display rectangle. Display keeps its XAML top and height, takes the left where
            // the animation's translation ended, and its width from the same _expansionFactor.
            Canvas.SetLeft(Display, Canvas.GetLeft(ThumbDisplay1) + ((ThumbDisplay1.RenderTransform as TransformGroup).Children[1] as TranslateTransform).X);
            // For example, a 120 px wide thumbnail with factor 4 gives a Display 480 px wide.
            Display.Width = ThumbDisplay1.ActualWidth * _expansionFactor;
            Display.Fill = ThumbDisplay1.Fill;
            Display.Opacity = 1.0;
            // Stopping a pending fade keeps it from pulling the new opacity back to 0 and from
            // clearing Display.Fill when it completes.
            if (_fadeStoryboard != null)
            {
                _fadeStoryboard.Stop();
                _fadeStoryboard = null;
            }
            // After ThumbDisplay1 is hidden and emptied, stopping the storyboard returns its
            // translate and scale values to their base, ready for the next expansion.
            ThumbDisplay1.Opacity = 0;
            ThumbDisplay1.Fill = null;
            (sender as Storyboard).Stop();
        }

        /// <summary>
        /// A repeat selection of the expanded element only collapses it. Any other element is
        /// fitted to DisplayBackground, ThumbDisplay1 is laid over it, and ExpandStoryboard's key
        /// frames are rewritten to move and scale it into place.
        /// </summary>
        private void ExpandCollapseMedia(FrameworkElement media)
        {
            if (_expandedMedia != null)
            {             	
                if (_expandedMedia is MediaElement)
                {
                    (_expandedMedia as MediaElement).Pause();
                }
                FrameworkElement collapsedMedia = _expandedMedia;
                // The field is cleared before the comparison, so a repeat selection leaves nothing
                // expanded and the next selection skips the fade.
                _expandedMedia = null;     
     
                // The fade storyboard is built in code because its only target is Display: Opacity
                // goes to 0 over 0.9 s.
                _fadeStoryboard = new Storyboard();
                _fadeStoryboard.Completed += new EventHandler(_fadeStoryboard_Completed);
                DoubleAnimation da = new DoubleAnimation();
                Storyboard.SetTarget(da, Display);
                Storyboard.SetTargetProperty(da, new PropertyPath("Opacity"));
                da.Duration = new Duration(TimeSpan.FromSeconds(.9));
                da.To = 0;
                _fadeStoryboard.Children.Add(da);
                _fadeStoryboard.Begin();
     
                if (media == collapsedMedia)
                {
                    // if we were clicked on the same media before, 
                    // and it was expanded, make the media collapse
                    return;
                }
            }


         
            // calculate the new size of the media       
            double imageRatio = media.ActualWidth / media.ActualHeight;
            double displayHeight = DisplayBackground.ActualHeight;
            // The media is fitted by height first: a 160x120 thumbnail in a 400x300 background
            // gives width 400, left 0 and factor 2.5.
            double displayWidth = displayHeight*imageRatio;
            double leftPosition = (DisplayBackground.ActualWidth - displayWidth)/2;
            _expansionFactor = DisplayBackground.ActualHeight / media.ActualHeight;
            // Media that is too wide is fitted by width instead: a 200x100 thumbnail gives width
            // 600 and left -100, so width becomes 400, left 0 and factor 400/200 = 2.
            if (leftPosition < 0)
            {
                displayWidth = DisplayBackground.ActualWidth;
                displayHeight = displayWidth/imageRatio;
                leftPosition = 0;
                _expansionFactor = DisplayBackground.ActualWidth / media.ActualWidth;
            }
     
            // ThumbDisplay1 starts at the thumbnail's own size, so scaling it by _expansionFactor
            // ends at the fitted size.
            ThumbDisplay1.Width = media.ActualWidth;
            ThumbDisplay1.Height = media.ActualHeight;
     
            // Get position of media
            GeneralTransform generalTransform1 = media.TransformToVisual(AnimationCanvas);
            // Transforming the origin gives the element's top-left corner in AnimationCanvas
            // coordinates, where ThumbDisplay1 is positioned.
            Point currentMediaPosition = generalTransform1.Transform(new Point());
            ThumbDisplay1.SetValue(Canvas.LeftProperty, currentMediaPosition.X);
            ThumbDisplay1.SetValue(Canvas.TopProperty, currentMediaPosition.Y);
     
            // Get position of center of display
            GeneralTransform generalTransform2 = DisplayBackground.TransformToVisual(AnimationCanvas);
            Point currentDisplayPosition = generalTransform2.Transform(new Point());
     
            // set up storyboard       
            Storyboard sb = TopUserControl.Resources["ExpandStoryboard"] as Storyboard;     
            // Timelines are matched by a substring of their target path. Each needs at least two
            // key frames: frame 0 is the start value and frame 1 the end value.
            foreach (Timeline tl in sb.Children)
            {
                string target = Storyboard.GetTargetProperty(tl).Path;
     
                // With the display at x 300, the thumbnail at x 50 and leftPosition 20, the
                // translation ends at 270, which centres the fitted width horizontally.
                if (target.IndexOf("TranslateTransform.X") > -1)
                {
                    ((tl as DoubleAnimationUsingKeyFrames).KeyFrames[0] as DoubleKeyFrame).Value = 0;
                    ((tl as DoubleAnimationUsingKeyFrames).KeyFrames[1] as DoubleKeyFrame).Value = currentDisplayPosition.X - currentMediaPosition.X + leftPosition;
                }
                if (target.IndexOf("TranslateTransform.Y") > -1)
                {
                    ((tl as DoubleAnimationUsingKeyFrames).KeyFrames[0] as DoubleKeyFrame).Value = 0;
                    ((tl as DoubleAnimationUsingKeyFrames).KeyFrames[1] as DoubleKeyFrame).Value = currentDisplayPosition.Y - currentMediaPosition.Y;
                }
                if (target.IndexOf("ScaleTransform.ScaleX") > -1)
                {
                    ((tl as DoubleAnimationUsingKeyFrames).KeyFrames[0] as DoubleKeyFrame).Value = 1;
                    ((tl as DoubleAnimationUsingKeyFrames).KeyFrames[1] as DoubleKeyFrame).Value = _expansionFactor;
                }
                if (target.IndexOf("ScaleTransform.ScaleY") > -1)
                {
                    ((tl as DoubleAnimationUsingKeyFrames).KeyFrames[0] as DoubleKeyFrame).Value = 1;
                    ((tl as DoubleAnimationUsingKeyFrames).KeyFrames[1] as DoubleKeyFrame).Value = _expansionFactor;
                }
            }
     
            // set fill      
            if (media is MediaElement)
            {
                // The large copy plays the thumbnail's own MediaElement through a VideoBrush;
                // pausing on collapse stops both.
                VideoBrush fill = new VideoBrush();
                fill.SetSource(media as MediaElement);
                (media as MediaElement).Play();
                ThumbDisplay1.Fill = fill;
            }
            if (media is System.Windows.Controls.Image)
            {
                ImageBrush fill = new ImageBrush();
                // The brush uses the bound MediaEx's ImageSource rather than reading from the
                // Image control.
                var mediaEx = (media as System.Windows.Controls.Image).DataContext as MediaEx;
                fill.ImageSource = mediaEx.ImageSource;
                ThumbDisplay1.Fill = fill;
            }
     
            // The element is recorded before the animation starts, so a selection made during the
            // animation collapses it.
            _expandedMedia = media;
            sb.Begin();
        }
                
        void _fadeStoryboard_Completed(object sender, EventArgs e)
        {
            // Clearing the fill after the fade leaves Display empty; expandStoryboard_Completed
            // sets Opacity explicitly when it shows Display again.
            Display.Fill = null;
            (sender as Storyboard).Stop();
        }

        [ScriptableMember()]
        public string AddUser(string name, string password)
        {
            // Only starts the request and returns null at once; the outcome goes to
            // _serviceClient_AddUserCompleted, not back to the calling script.
            _serviceClient.AddUserAsync(name,password);
            return null;
        }

        [ScriptableMember()]
        public string ValidateUser(string name, string password)
        {
            // The result is reported asynchronously by _serviceClient_ValidateUserCompleted.
            _serviceClient.ValidateUserAsync(name, password);
            return null;
        }

        void _serviceClient_ValidateUserCompleted(object sender, Thumbnails.UserManagement.ValidateUserCompletedEventArgs e)
        {
            // Result rethrows the call's error if the service call failed, so the error is shown instead.
            if (e.Error != null)
            {
                HtmlPage.Window.Alert(e.Error.Message);
                return;
            }
            var result = e.Result;
            // A valid password shows the last visit as a short date and long time; an invalid one
            // clears the text and raises an alert.
            if ( result.PasswordOk )
            {
                LastVisitTextBlock.Text = "(Your last visit was: " + result.LastVisit.Value.ToShortDateString() + " " + result.LastVisit.Value.ToLongTimeString() + ")";
            }
            else
            {
                LastVisitTextBlock.Text = "";
                HtmlPage.Window.Alert("Invalid user/password combination");
            }
        }

        void _serviceClient_AddUserCompleted(object sender, Thumbnails.UserManagement.AddUserCompletedEventArgs e)
        {
            // A non-null string result is alerted as a message; a null result is treated as
            // success and labelled as a first visit.
            if (e.Error != null)
            {
                HtmlPage.Window.Alert(e.Error.Message);
            }
            else if (e.Result != null)
            {
                HtmlPage.Window.Alert(e.Result);
            }
            else
            {
                LastVisitTextBlock.Text = "(This is your first visit)";
            }
        }

        [ScriptableMember()]
        public event EventHandler LoginClicked;
        public void OnLoginClicked(EventArgs e)
        {
            // Raising an event with no subscribers would throw, so the delegate is checked first.
            if (LoginClicked != null)
            {
                LoginClicked(this, e); 
            }
        }

        private void LoginLink_Click(object sender, RoutedEventArgs e)
        {
            // The page does no login itself; it only raises LoginClicked for its subscribers, such
            // as the host script.
            this.OnLoginClicked(new EventArgs());
        }
    }
}
