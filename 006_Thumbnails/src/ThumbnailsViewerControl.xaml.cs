/*
 * Keeps a panel of thumbnails in step with a MediaExCollection and reports clicks as selection
 * changes. Setting ItemsSource moves the CollectionChanged subscription from the old collection to
 * the new one and rebuilds the panel. After that, added items are inserted in place and any other
 * change rebuilds everything. Each thumbnail is a MediaElement for a movie or an Image otherwise,
 * with its MediaEx as DataContext. The panel's children must match the collection in count and
 * order, because inserts go by the event's NewStartingIndex.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Thumbnails.Data;
using MediaInfo;

namespace Thumbnails
{
    /// <summary>
    /// Shows each MediaEx of ItemsSource as a thumbnail, in one row, and raises SelectionChanged with
    /// the clicked Image or MediaElement as the added item.
    /// </summary>
    public partial class ThumbnailsViewerControl : UserControl
    {
        /// <summary>
        /// Height in pixels given to every thumbnail; widths are left unset.
        /// </summary>
        private const double THUMBNAIL_HEIGHT = 70;

        public event SelectionChangedEventHandler SelectionChanged;

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(MediaExCollection), typeof(ThumbnailsViewerControl),
            new PropertyMetadata(OnItemsSourceChanged));

        public MediaExCollection ItemsSource
        {
            get { return (MediaExCollection)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public ThumbnailsViewerControl()
        {
            InitializeComponent();
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            ThumbnailsViewerControl viewer = d as ThumbnailsViewerControl;
            // Unsubscribing keeps a replaced collection from still inserting thumbnails into this
            // control.
            if (args.OldValue != null)
            {
                (args.OldValue as MediaExCollection).CollectionChanged -= viewer.ItemsSource_CollectionChanged;
            }
            if (args.NewValue != null)
            {
                (args.NewValue as MediaExCollection).CollectionChanged += viewer.ItemsSource_CollectionChanged;
            }
            // Also runs when the new value is null, which just empties the panel.
            viewer.ShowAll();
        }

        private void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Media added later (after loading, and by Flickr searches) join the row; any other
            // change rebuilds it.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Inserting at NewStartingIndex + i keeps a batch in order; for example, two items
                // added at index 3 go to slots 3 and 4.
                for (int i = 0; i < e.NewItems.Count; i++)
                {
                    ThumbnailsPanel.Children.Insert(e.NewStartingIndex + i, CreateThumbnail(e.NewItems[i] as MediaEx));
                }
            }
            else
            {
                // Removals, replacements and resets are not patched one by one; the whole panel is
                // rebuilt from the collection.
                ShowAll();
            }
        }

        private void ShowAll()
        {
            ThumbnailsPanel.Children.Clear();
            if (ItemsSource != null)
            {
                foreach (MediaEx media in ItemsSource)
                {
                    ThumbnailsPanel.Children.Add(CreateThumbnail(media));
                }
            }
        }

        private FrameworkElement CreateThumbnail(MediaEx media)
        {
            FrameworkElement thumbnail;
            if (media.Type == MediaType.Movie)
            {
                MediaElement movie = new MediaElement();
                // Keeps every movie thumbnail from starting playback as soon as its source is set.
                movie.AutoPlay = false;
                movie.SetSource(media.MediaSource);
                thumbnail = movie;
            }
            else
            {
                Image image = new Image();
                image.Source = media.ImageSource;
                thumbnail = image;
            }
            // The page reads the MediaEx back from the clicked thumbnail.
            thumbnail.DataContext = media;
            thumbnail.Height = THUMBNAIL_HEIGHT;
            thumbnail.Margin = new Thickness(0, 0, 5, 0);
            thumbnail.Cursor = Cursors.Hand;
            // One handler serves all thumbnails; its sender tells which one was clicked.
            thumbnail.MouseLeftButtonDown += new MouseButtonEventHandler(thumbnail_MouseLeftButtonDown);
            return thumbnail;
        }

        private void thumbnail_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (SelectionChanged != null)
            {
                // The removed list is always empty because no earlier selection is tracked; the
                // added list holds the clicked element itself.
                SelectionChanged(this, new SelectionChangedEventArgs(new List<object>(), new List<object> { sender }));
            }
        }
    }
}
