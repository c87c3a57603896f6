/*
 * Event data for NewMediaFound, carrying one MediaEx built from a downloaded Flickr photo, with
 * its stream and description set.
 */
using System;
namespace Thumbnails.Data
{
    public class NewMediaFoundEventArgs: EventArgs
    {
        #region Private Member

        private MediaEx _mediaInfo;

        #endregion
        #region Public Property

        public MediaEx MediaInfo
        {
            get
            {
                return this._mediaInfo;
            }
            set
            {
                this._mediaInfo = value;
            }
        }

        #endregion
    }
}
