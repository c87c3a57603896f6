/*
 * Event data carrying a free-text status message, raised through MediaInformationFile's
 * AnyProgressChanged event during Flickr searches.
 */
namespace Thumbnails.Data
{
    public class AnyProgressChangedEventArgs : System.EventArgs
    {
        #region Private Member

        private string _message;

        #endregion
        #region Public Property

        public string Message
        {
            get
            {
                return this._message;
            }
            set
            {
                this._message = value;
            }
        }

        #endregion
    }
}
