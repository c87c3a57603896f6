/*
 * Turns the text of a Flickr photo search into one image download per photo found. ExtractResponse
 * takes the response as its state object, unwraps the JSON, checks the search status and reports
 * each outcome through OnAnyProgressChanged. Each photo's farm, server, id and secret fill
 * FLICKR_IMAGE_BASE to form its address, and its title travels as the download's user state to
 * clientPhoto_OpenReadCompleted.
 */
using System;
using System.IO;
using System.Json;
using System.Net;

namespace Thumbnails.Data
{
    public partial class MediaInformationFile
    {
        /// <summary>
        /// Posted by ResponseCallback on the UI thread with the response of a Flickr search, or null
        /// when the request failed. Downloads each photo found; clientPhoto_OpenReadCompleted turns
        /// it into NewMediaFound.
        /// </summary>
        private void ExtractResponse(object state)
        {
            WebResponse response = state as WebResponse;
            if (response == null)
            {
                OnAnyProgressChanged("Error with Flickr request");
                return;
            }

            try
            {
                string text;
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    // Trimming matters: leading whitespace would defeat the prefix test below and
                    // leave the wrapper in place for the parser.
                    text = reader.ReadToEnd().Trim();
                }
                // The JSON comes wrapped in a call: jsonFlickrApi({...})
                if (text.StartsWith(FLICKR_PREFIX + "("))
                {
                    // Cuts the prefix and its "(" from the front and one character from the end;
                    // with a 3-character prefix, "abc({})" (7 characters) gives Substring(4, 2) =
                    // "{}".
                    text = text.Substring(FLICKR_PREFIX.Length + 1, text.Length - FLICKR_PREFIX.Length - 2);
                }

                JsonValue result = JsonValue.Parse(text);
                if ((string)result["stat"] != "ok")
                {
                    OnAnyProgressChanged("Flickr search failed: " + (string)result["message"]);
                    return;
                }

                JsonValue photos = result["photos"]["photo"];
                OnAnyProgressChanged(string.Format("Loading {0} Flickr pictures", photos.Count));
                foreach (JsonValue photo in photos)
                {
                    string uri = string.Format(
                        FLICKR_IMAGE_BASE,
                        (int)photo["farm"],
                        (string)photo["server"],
                        (string)photo["id"],
                        (string)photo["secret"]);

                    WebClient clientPhoto = new WebClient();
                    clientPhoto.OpenReadCompleted += new OpenReadCompletedEventHandler(clientPhoto_OpenReadCompleted);
                    clientPhoto.OpenReadAsync(new Uri(uri, UriKind.Absolute), (string)photo["title"]);
                }
            }
            catch (Exception)
            {
                // Bad JSON, a missing key, a failed cast or an invalid URI ends up here; downloads
                // already started keep running.
                OnAnyProgressChanged("Error with Flickr response");
            }
        }
    }
}
