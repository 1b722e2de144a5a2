/*
 * Fetches text over HTTP with WebClient and keeps replies in the isolated-storage application
 * settings. A caller builds one instance per URL with a result handler, may add an error handler
 * with OnError, then calls Get or Post. processCache may first hand the handler a stored reply or
 * a bundled resource string. onData later hands over the network reply and stores it under the
 * same cache key. The static store is shared by all instances and by the static helpers.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Text;
using System.Linq;
using System.Windows;
using System.Net.Browser;
using System.IO.IsolatedStorage;
using System.Collections.Generic;
using System.Windows.Resources;
using System.Resources;

namespace CalraZo
{
    public class DownloadManager
    {
        /// <summary>
        /// Registers the browser HTTP stack, read by reflection from WebRequestCreator.BrowserHttp,
        /// for both the http and https prefixes. RegisterPrefix returns whether it took the prefix,
        /// and that result is written to the console. The store is assigned only when Utils.Develop
        /// is false.
        /// </summary>
        static DownloadManager()
        {
            bool certOverride = true;

            if( certOverride )
            {
                var t = typeof( System.Net.Browser.WebRequestCreator );
                var pi = t.GetProperty( "BrowserHttp" );

                var p = pi.GetValue( null, null ) as IWebRequestCreate;

                var f = WebRequest.RegisterPrefix( "http://", p );
                Console.WriteLine( f );
                f = WebRequest.RegisterPrefix( "https://", p );
                Console.WriteLine( f );
            }


            if( !Utils.Develop )
            {
                store = IsolatedStorageSettings.ApplicationSettings;
            }
        }

        public DownloadManager( string url, NetOperCompletedEventHandler handler )
        {
            client = new WebClient();
            this.handler = handler;
            uri = new Uri( url );
        }

        public DownloadManager OnError( NetOperCompletedEventHandler errorHandler )
        {
            this.errorHandler = errorHandler;
            return this;
        }

        private string GetResult( AsyncCompletedEventArgs e )
        {
            if( e is DownloadStringCompletedEventArgs )
                return ( e as DownloadStringCompletedEventArgs ).Result;
            if( e is UploadStringCompletedEventArgs )
                return ( e as UploadStringCompletedEventArgs ).Result;

            return null;
        }

        /// <summary>
        /// The result is null when the event args are null, carry an error or are of another type;
        /// then only the error handler runs, with null text. Otherwise the handler runs before
        /// SaveCache inside the same try, so an exception from the handler skips caching.
        /// Exceptions go to Utils.ProcessException rather than out to the WebClient event.
        /// </summary>
        private void onData( AsyncCompletedEventArgs e, object sender )
        {
            var result = e != null && e.Error == null ? GetResult(e) : null;

            if( result == null )
            {
                if( errorHandler != null )
                    try
                    {
                        errorHandler( sender, e, null );
                    }
                    catch( Exception ex )
                    {
                        Utils.ProcessException(ex);
                    }
            }
            else
            {
                try
                {
                    handler( sender, e, result );

                    SaveCache( result );
                }
                catch( Exception ex )
                {
                    Utils.ProcessException(ex);
                }
            }
        }

        private void onData( object sender, DownloadStringCompletedEventArgs e )
        {
            this.onData( e, sender );
        }

        private void onData( object sender, UploadStringCompletedEventArgs e )
        {
            this.onData( e, sender );
        }

        private void SaveCache( string result )
        {
            // An empty reply is still passed to the handler but is never stored, and nothing is
            // stored when no cache key was given.
            if( cacheKey != null && result.Length > 0 )
            {
                putStoreData( cacheKey, result);
            }
        }

        static public IsolatedStorageSettings Store
        {
            get { return store; }
        }

        /// <summary>
        /// Save writes the removal to isolated storage at once; a key that is not present is
        /// ignored.
        /// </summary>
        static public void RemoveStoreKey( string key )
        {
            if( store.Contains( key ) )
            {
                lock( store )
                {

                    store.Remove( key );
                    store.Save();
                }
            }
        }


        static public object GetStoreData( string key, object defaultValue = null )
        {
            if( !store.Contains( key ) ) return defaultValue;
            return store[ key];
        }

        /// <summary>
        /// Overwrites any value under the key and saves it at once; writers lock on the shared
        /// store.
        /// </summary>
        static public void putStoreData( string key, object value )
        {
            lock( store )
            {

                store[ key] = value;
                store.Save();
            }
        }

        /// <summary>
        /// With Normal and a cached value, the handler is called twice: once now with the stored
        /// text, and again when the download ends.
        /// </summary>
        public void Get( string cacheKey = null, string defaultKey = null, DownloadCallType call = DownloadCallType.Normal )
        {
            if( processCache( cacheKey, call, defaultKey ) )
                if( call == DownloadCallType.NoNetworkWhenCacheFound )
                    return;

            client.DownloadStringCompleted += onData;
            client.DownloadStringAsync( uri );
        }

        /// <summary>
        /// Records cacheKey even for NoCacheCallback, so the network reply is still saved. A value
        /// stored under cacheKey wins, and the bundled resource named by defaultKey is used only
        /// when none is stored. The handler gets this as sender and the key used in place of event
        /// args. Returning true means the handler received data.
        /// </summary>
        private bool processCache( string cacheKey, DownloadCallType call, string defaultKey )
        {

            this.cacheKey = cacheKey;
            if( call == DownloadCallType.NoCacheCallback )
                return false;

            object cacheData = null;
            string key = null;

            if( cacheKey != null )
            {
                if( store.Contains( cacheKey ) )
                {
                    cacheData = store[ cacheKey];
                    key = cacheKey;
                }
            }
            if( cacheData == null && defaultKey != null )
            {
                cacheData = Utils.ReadResString(defaultKey);
                key = defaultKey;
            }

            if( cacheData != null )
            {
                try
                {

                    handler( this, key, cacheData.ToString() );
                }
                catch( Exception e )
                {
                    Utils.ProcessException(e);
                }
                return true;
            }
            return false;

        }

        public void Post( IDictionary<string, object> pars, string cacheKey = null, string defaultKey = null, DownloadCallType call = DownloadCallType.Normal )
        {
            if( processCache( cacheKey, call, defaultKey ) )
                if( call == DownloadCallType.NoNetworkWhenCacheFound )
                    return;
            client.UploadStringCompleted += onData;
            // The request declares the form-encoded body that GenPostContent builds.
            client.Headers[ HttpRequestHeader.ContentType ] = "application/x-www-form-urlencoded";
            client.UploadStringAsync( uri, "POST", GenPostContent( pars ) );
        }

        /// <summary>
        /// Keys are written as given, and only values pass through Utils.UrlEncode; each value must
        /// be non-null for ToString. For {a: 1, b: 2} the body is a=1&amp;b=2, and an empty
        /// dictionary gives an empty body.
        /// </summary>
        protected string GenPostContent( IDictionary<string, object> pars )
        {
            var sb = new StringBuilder();

            int index = 0;
            foreach( var item in pars )
            {
                if( index > 0 )
                    sb.Append( '&' );
                index++;

                sb.Append( item.Key );
                sb.Append( '=' );
                sb.Append( Utils.UrlEncode( item.Value.ToString() ) );
            }
            return sb.ToString();
        }

        private WebClient client;
        private Uri uri;
        private NetOperCompletedEventHandler handler;
        private NetOperCompletedEventHandler errorHandler;

        /// <summary>
        /// Set by processCache at the start of each Get or Post, and read by SaveCache when the
        /// reply arrives.
        /// </summary>
        private string cacheKey;



        static private IsolatedStorageSettings store;
    }

    /// <summary>
    /// How Get and Post use the stored reply: Normal hands it over and still asks the network;
    /// NoCacheCallback skips it; NoNetworkWhenCacheFound hands it over and asks nothing more.
    /// </summary>
    public enum DownloadCallType
    {
        Normal,
        NoCacheCallback,
        NoNetworkWhenCacheFound
    }

    /// <summary>
    /// s is the reply text, or null on an error. e is the key of a stored or bundled reply, else
    /// the client's event args.
    /// </summary>
    public delegate void NetOperCompletedEventHandler( object sender, object e, string s );
}
