/*
 * Extends Media with a stream holding the item's bytes, a relative URI locating the item inside
 * the downloaded zip, and a bitmap decoded anew from that stream on every read.
 */
using System;
using System.Windows.Media.Imaging;
using MediaInfo;
namespace Thumbnails.Data
{
    public class MediaEx : Media
    {
        #region Private Member

        private System.IO.Stream _mediaSource;

        #endregion

        #region Public Property

        public Uri FileUri
        {
            get
            {
                // Combining MediaPath and MediaName may insert backslashes, and these become
                // slashes, so "MediaFiles" and "a.jpg" give the entry URI MediaFiles/a.jpg.
                return new Uri(System.IO.Path.Combine(MediaPath, MediaName).Replace('\\', '/'), UriKind.Relative);
            }
        }
        public System.IO.Stream MediaSource
        {
            get
            {
                return this._mediaSource;
            }
            set
            {
                this._mediaSource = value;
            }
        }
        public BitmapImage ImageSource
        {
            get
            {
                if (MediaSource == null)
                {
                    return null;
                }
                else
                {
                    BitmapImage bmpImg = new BitmapImage();
                    // Each read decodes the shared stream again, so it starts at its beginning.
                    MediaSource.Position = 0;
                    bmpImg.SetSource(MediaSource);
                    return bmpImg;
                }
            }
        }

        #endregion
    }
}
