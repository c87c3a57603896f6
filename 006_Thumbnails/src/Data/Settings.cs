/*
 * Holds the current media item and raises PropertyChanged with the property name on every
 * assignment, even when the same item is assigned again, so bindings to CurrentMediaInfo refresh.
 */
using System.ComponentModel;
namespace Thumbnails.Data
{
    public class Settings : INotifyPropertyChanged
    {
        #region Private Variables

        MediaEx _currentMediaInfo = null;

        #endregion

        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        #region Public Properties

        public MediaEx CurrentMediaInfo
        {
            get
            {
                return _currentMediaInfo;
            }
            set
            {
                _currentMediaInfo = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("CurrentMediaInfo"));
                }
            }
        }

        #endregion
    }
}
