using System;
using System.ComponentModel;

namespace MediaInfo
{
    /// <summary>
    /// Represents a type of media element : image or movie
    /// </summary>
    public enum MediaType
    {
        Image, Movie
    }

    /// <summary>
    /// Represents a media element in the slideshow.
    /// </summary>
    public class Media : INotifyPropertyChanged
    {
        #region EVENT MANAGEMENT
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region ATTRIBUTES
        /// <summary>
        /// Description
        /// </summary>
        private string _description;
        /// <summary>
        /// Media path
        /// </summary>
        private string _mediaPath = "";
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Type of media element
        /// </summary>
        public MediaType Type { get; set; }
        /// <summary>
        /// Name of the media element
        /// </summary>
        public string MediaName { get; set; }
        /// <summary>
        /// Description of the media element
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                // Raises PropertyChanged on every assignment, even when the value is unchanged; a
                // MediaInfoDisplay bound to this item recomputes its short text each time.
                _description = value;
                // With no subscribers the event field is null, so it must be checked before
                // raising.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Description"));
            }
        }
        /// <summary>
        /// Path of the media element
        /// </summary>
        public string MediaPath
        {
            get
            {
                return _mediaPath;
            }
            set
            {
                // Null is stored as an empty string, so MediaPath never returns null; Description
                // has no such rule and may return null.
                _mediaPath = value == null ? "" : value;
            }
        }
        /// <summary>
        /// Time stamp of the media element
        /// </summary>
        public DateTime TimeStamp { get; set; }
        #endregion
    }
}
