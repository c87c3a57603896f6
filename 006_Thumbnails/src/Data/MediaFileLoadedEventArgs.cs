/*
 * Result of loading the media list: Collection holds the loaded items and Error the failure.
 * MediaInformationFile leaves Collection null whenever it sets Error.
 */
using System;
using System.Collections.Generic;
namespace Thumbnails.Data
{
    public class MediaFileLoadedEventArgs : EventArgs
    {
        #region Private Members

        private IEnumerable<MediaEx> _collection;
        private Exception _error;

        #endregion

        #region Public Properties

        public IEnumerable<MediaEx> Collection
        {
            get
            {
                return this._collection;
            }
            set
            {
                this._collection = value;
            }
        }
        /// <summary>
        /// Holds the unwrapped WebException when a download failed, otherwise the caught exception,
        /// or null on success.
        /// </summary>
        public Exception Error
        {
            get
            {
                return this._error;
            }
            set
            {
                this._error = value;
            }
        }

        #endregion
    }
}
