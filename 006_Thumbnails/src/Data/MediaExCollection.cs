/*
 * Observable list of media items, so bound views see additions.
 */
using System.Collections.ObjectModel;
namespace Thumbnails.Data
{
    public class MediaExCollection : ObservableCollection<MediaEx>
    {
    }
}
