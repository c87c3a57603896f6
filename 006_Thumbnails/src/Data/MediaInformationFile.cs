/*
 * Loads the media catalog in stages. media.xml is downloaded and parsed into MediaEx items, then
 * MediaFiles.zip is fetched with its progress relayed, and each item takes its stream from the
 * matching zip entry before Loaded reports the collection or the error. The parsed XDocument is
 * kept so that, when NewMediaFound has a listener, each flickr-search element then sends one
 * Flickr request. Responses are posted back through the captured _context to ExtractResponse, and
 * downloaded photos are raised as MediaEx items through NewMediaFound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Resources;
using System.Xml.Linq;
using System.Windows.Controls;
using System.Json;
using MediaInfo;
namespace Thumbnails.Data
{
    public partial class MediaInformationFile
    {
        #region Static Members

        public const string MEDIA_FILE_NAME = @"media.xml";
        /// <summary>
        /// Used as every item's MediaPath, so it must match the folder name inside the zip archive.
        /// </summary>
        public const string MEDIA_PATH = @"MediaFiles";

        private const string FLICKR_API_KEY = @"YOUR_FLICKR_API_KEY";
        /// <summary>
        /// The format slots are filled in order with the API key, the keywords, the start page and
        /// the page size.
        /// </summary>
        private const string FLICKR_URI_BASE = @"http://api.flickr.com/services/rest/?method=flickr.photos.search&api_key={0}&tags={1}&page={2}&per_page={3}&format=json&tag_mode=all";
        private const string FLICKR_IMAGE_BASE = @"http://farm{0}.static.flickr.com/{1}/{2}_{3}.jpg";
        private const string FLICKR_PREFIX = @"jsonFlickrApi";

        #endregion
        #region Private Member

        /// <summary>
        /// Assigned only when media.xml parses, and read later by SendFlickrRequests for its
        /// flickr-search elements.
        /// </summary>
        private XDocument _document = null;

        #endregion
        #region Events

        /// <summary>
        /// Loaded, NewMediaFound and AnyProgressChanged are plain EventHandler events, so handlers
        /// cast the arguments to the matching EventArgs class.
        /// </summary>
        public event EventHandler Loaded;
        public event DownloadProgressChangedEventHandler DownloadProgressChanged;
        public event EventHandler NewMediaFound;
        public event EventHandler AnyProgressChanged;

        #endregion

        #region Event Invokers

        private void OnMediaFileLoaded(IEnumerable<MediaEx> xmlMedias, Exception lastError)
        {
            if (this.Loaded != null)
            {
                MediaFileLoadedEventArgs e = new MediaFileLoadedEventArgs();
                e.Collection = xmlMedias;
                e.Error = lastError;
                this.Loaded(this, e);
            }
        }
        private void OnAnyProgressChanged(string message)
        {
            if (this.AnyProgressChanged != null)
            {
                AnyProgressChangedEventArgs e = new AnyProgressChangedEventArgs();
                e.Message = message;
                this.AnyProgressChanged(this, e);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns at once; results arrive only through Loaded, after the XML and zip downloads
        /// finish or one of them fails.
        /// </summary>
        public void LoadMediaFile()
        {
            WebClient client = new WebClient();
            client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(client_DownloadStringCompleted);
            client.DownloadStringAsync(new Uri(MEDIA_FILE_NAME, UriKind.Relative));
        }

        #endregion

        #region Event Procs

        private void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            IEnumerable<MediaEx> xmlMedias = null;
            Exception lastError = null;

            try
            {
                // Reading e.Result throws if the download failed; the catch unwraps an inner
                // WebException so listeners see the network error itself.
                StringReader reader = new StringReader(e.Result);
                _document = XDocument.Load(reader);
                // The query is deferred, so no attribute is read here. A missing attribute or a
                // bad type value throws later, when client_OpenReadCompleted enumerates the query,
                // and is reported from there. Type matching ignores letter case.
                xmlMedias = from xmlMediaInfo in _document.Descendants("media")
                            select new MediaEx()
                            {
                                MediaPath = MEDIA_PATH,
                                MediaName = (string)xmlMediaInfo.Attribute("name"),
                                Type = (MediaType)(Enum.Parse(typeof(MediaType), (string)xmlMediaInfo.Attribute("type"), true)),
                                Description = (string)xmlMediaInfo.Attribute("description")
                            };
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null && ex.InnerException is WebException)
                {
                    lastError = ex.InnerException;
                }
                else
                {
                    lastError = ex;
                }
                xmlMedias = null;
            }

            // Only a failed parse stops here; success goes on to the zip download, and Loaded is
            // raised after that.
            if (xmlMedias == null)
            {
                OnMediaFileLoaded(xmlMedias, lastError);
            }
            else
            {
                LoadZipFile(xmlMedias);
            }
        }
        private void LoadZipFile(IEnumerable<MediaEx> mediaInfos)
        {
            WebClient client = new WebClient();
            client.OpenReadCompleted += new OpenReadCompletedEventHandler(client_OpenReadCompleted);
            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
            // The unevaluated item query travels as the user state, so the completion handler can
            // pair each item with its zip entry.
            client.OpenReadAsync(new Uri("MediaFiles.zip", UriKind.Relative), mediaInfos);
        }
        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (this.DownloadProgressChanged != null)
            {
                this.DownloadProgressChanged(sender, e);
            }
        }
        private void client_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            MediaExCollection xmlMedias = new MediaExCollection();
            Exception lastError = null;
            try
            {
                StreamResourceInfo zipResource = new StreamResourceInfo(e.Result, null);
                IEnumerable<MediaEx> mediaInfos = e.UserState as IEnumerable<MediaEx>;

                foreach (MediaEx mediaInfo in mediaInfos)
                {
                    // Any failure while looking up an entry ends the loop in the catch, so one bad
                    // item discards the whole collection.
                    StreamResourceInfo fileResource = Application.GetResourceStream(zipResource, mediaInfo.FileUri);
                    mediaInfo.MediaSource = fileResource.Stream;
                    xmlMedias.Add(mediaInfo);
                }

            }
            catch (Exception ex)
            {
                if (ex.InnerException != null && ex.InnerException is WebException)
                {
                    lastError = ex.InnerException;
                }
                else
                {
                    lastError = ex;
                }
                xmlMedias = null;
            }

            OnMediaFileLoaded(xmlMedias, lastError);

            // Flickr searches start whenever a NewMediaFound listener exists, even if the zip step
            // failed.
            if (this.NewMediaFound != null)
            {
                SendFlickrRequests();
            }
        }

        #endregion
        #region Flickr API

        private void SendFlickrRequests()
        {
            // Each flickr-search element needs keywords, per-page and start-page. A missing
            // attribute or a non-integer page value throws during the foreach below, not here.
            var searchAccess = from xmlSearch in _document.Descendants("flickr-search")
                               select new
                               {
                                   Keywords = xmlSearch.Attribute("keywords").Value,
                                   PerPage = int.Parse(xmlSearch.Attribute("per-page").Value),
                                   StartPage = int.Parse(xmlSearch.Attribute("start-page").Value)
                               };

            // Captured on the calling thread so the response callbacks, which run elsewhere, can
            // post work back to it.
            _context = System.Threading.SynchronizationContext.Current;

            foreach (var access in searchAccess)
            {
                OnAnyProgressChanged("Starting loading Flickr searches");

                // For example, keywords sunset, start page 2 and 20 per page give
                // tags=sunset&page=2&per_page=20.
                string uri = string.Format(
                    FLICKR_URI_BASE,
                    FLICKR_API_KEY,
                    access.Keywords,
                    access.StartPage,
                    access.PerPage);
                Uri uriAddress = new Uri(uri, UriKind.Absolute);

                HttpWebRequest httpRequest = WebRequest.Create(uriAddress) as HttpWebRequest;
                httpRequest.Method = "GET";

                // The request itself is passed as the state so the callback can finish it.
                // Requests run concurrently, and replies may arrive in any order.
                httpRequest.BeginGetResponse(new AsyncCallback(ResponseCallback), httpRequest);
            }
        }

        #endregion
        #region Private Members

        System.Threading.SynchronizationContext _context;

        #endregion

        #region Event Procs
        
        /// <summary>
        /// A failed request is not dropped: its null response is still posted, so ExtractResponse
        /// has to handle null.
        /// </summary>
        void ResponseCallback(IAsyncResult result)
        {
            HttpWebRequest request = result.AsyncState as HttpWebRequest;
            WebResponse response;
            try
            {
                response = request.EndGetResponse(result);
            }
            catch (Exception)
            {
                response = null;
            }
            _context.Post(new System.Threading.SendOrPostCallback(ExtractResponse), response);
        }

        #endregion

        /// <summary>
        /// Turns one downloaded Flickr photo into a MediaEx. The user state supplies the
        /// description and the response stream becomes MediaSource; the item has no path or name.
        /// </summary>
        private void clientPhoto_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            try
            {
                string mediaDescription = e.UserState.ToString();
                MediaEx me = new MediaEx();
                me.Description = mediaDescription + " (Flickr search result)";
                me.MediaSource = e.Result;
                NewMediaFoundEventArgs newMediaFoundEventArgs = new NewMediaFoundEventArgs();
                newMediaFoundEventArgs.MediaInfo = me;
                // Any exception, including one from reading e.Result after a failed download,
                // surfaces only as a generic progress message.
                this.NewMediaFound(this, newMediaFoundEventArgs);
            }
            catch (Exception)
            {
                OnAnyProgressChanged("Error with Flickr image");
            }
        }
    }
}
