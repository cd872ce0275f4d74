using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Unity.IO.Compression;
using System.Text;


namespace StarChef
{
    public class SCNetworkInterface
    {
        public const int SC_INVALID_REQUEST_TOKEN = 0;
        public const int SC_NETWORK_DEFAULT_TIMEOUT = 15;
        /// <summary>
        /// One handler type serves all three callbacks: the start and failure handlers receive the
        /// WWW itself, while the finish handler receives the deserialized response object.
        /// </summary>
        public delegate void NetworkActionHandler(object inValue);
        protected string mBaseURL;
        /// <summary>
        /// Maps each in-flight WWW to the caller's response target, which is how
        /// RemoveAllSectorsForTarget finds the requests belonging to one target.
        /// </summary>
        private Dictionary<WWW, object> mRequestMap;
        /// <summary>
        /// Per request, a list of three handlers in fixed order: index 0 start, index 1 finish,
        /// index 2 failure, matching the indices read by the download callbacks.
        /// </summary>
        private Dictionary<WWW, List<object>> mRequestSelectorsMap;
        protected bool mIsNetworkReachable;
        protected bool mIsNetworkConnected;
        protected bool mIsServerReachable;
        protected string mAdvertisingID;
        protected string mCountryCode;

        private static SCNetworkInterface _instance;
        /// <summary>
        /// Starts out assuming the network is connected but treats the server as unreachable until
        /// a response reports status 200. mAdvertisingID is left empty so that the first request
        /// fetches it.
        /// </summary>
        public SCNetworkInterface()
        {
            mIsNetworkReachable = true;
            mIsNetworkConnected = true;
            mIsServerReachable = false;
            mRequestMap = new Dictionary<WWW, object>();
            mRequestSelectorsMap = new Dictionary<WWW, List<object>>();
            InitNetworkInteface(SCDefaults.SC_SERVER_URL);
            mAdvertisingID = string.Empty;
            mCountryCode = PlayerPrefsManager.Instance().GetCountryCode();
        }
        /// <summary>
        /// Creates the shared instance on the first call and returns that same object on every
        /// later call.
        /// </summary>
        public static SCNetworkInterface Instance()
        {
            if (_instance == null)
            {
                _instance = new SCNetworkInterface();
            }
            return _instance;
        }
        public void InitNetworkInteface(string inBaseURL)
        {
            mBaseURL = inBaseURL;
        }
        public string GetBaseURLName()
        {
            return mBaseURL;
        }
        public bool IsConnectedToNetwork()
        {
            return mIsNetworkConnected;
        }
        public bool IsServerReachable()
        {
            return mIsServerReachable;
        }
        public void NetworkReachable(bool inVal, bool inConnected)
        {
            mIsNetworkReachable = inVal;
            mIsNetworkConnected = inConnected;
        }
        public void ServerReachable(bool inVal)
        {
            mIsServerReachable = inVal;
        }
        public void SetCountryCode(string inCode)
        {
            mCountryCode = inCode;
        }
        public string GetCountryCode()
        {
            return mCountryCode;
        }

        /// <summary>
        /// inIsCompressed only asks the server for a gzip reply, by adding compression=gz, and
        /// tells the coroutine to inflate it. inSendCompressed separately controls whether the
        /// outgoing body is gzipped.
        /// </summary>
        public void PostRequest(Dictionary<string, object> inRequestData, SC_MESSAGE_TYPE inRequestType, object inResponceTarget, NetworkActionHandler downloadStartSelector, NetworkActionHandler downloadEndSelector, NetworkActionHandler downloadFailedSelector, bool inIsCompressed , bool inSendCompressed)
        {
            // The message type travels as a query parameter; for example, a type whose value is 5
            // gives the URL baseURL?message_type=5.
            string theServerURL = mBaseURL + "?message_type=" + ((int)inRequestType).ToString();

            // Whole seconds counted from DateTime's year-one origin, not Unix epoch seconds.
            long ticks = System.DateTime.UtcNow.Ticks / System.TimeSpan.TicksPerSecond;
            string version = SCUtilities.GetAppVersion();
            string lan = SCUtilities.GetPreferedLanguage();

            string playerUID = SCUIDManager.Instance.GetUIDFromStore();
            // An empty stored UID is sent as "0", so game_id always carries a value.
            if (playerUID.Length == 0) playerUID = "0";
            string deviceName = SCUtilities.GetDeviceName();
            string systemModel = SCUtilities.GetSystemModel();
            string systemVersion = SCUtilities.GetSystemVersion();
            int deviceType = SCUtilities.GetDeviceType();

            Dictionary<string, string> dicCommon = new Dictionary<string, string>();
            dicCommon.Add("version", version);
            dicCommon.Add("timestamp", ticks.ToString());
            dicCommon.Add("game_id", playerUID);
            if (!String.IsNullOrEmpty(mCountryCode))
            {
                dicCommon.Add("c_c", mCountryCode);
            }
            // The advertising ID is looked up once and cached on the instance. Later requests
            // repeat the lookup only while the cached value is still empty.
            if (string.IsNullOrEmpty(mAdvertisingID))
            {
                mAdvertisingID = SCUtilities.GetAndroidADID();
            }
            dicCommon.Add("android_id", mAdvertisingID);
            dicCommon.Add("android_ver", SCUtilities.GetAndroidAPKAppVersion());
            dicCommon.Add("appname", "starchef");
            dicCommon.Add("device_name", deviceName);
            dicCommon.Add("device_model", systemModel);
            dicCommon.Add("system_version", systemVersion);            
            dicCommon.Add("device_type", deviceType.ToString());
            dicCommon.Add("platform", Application.platform.ToString());
            dicCommon.Add("lan", lan);
            dicCommon.Add("bundle_id", SCUtilities.GetApplicationIdentifier());
            if (inIsCompressed)
            {
                dicCommon.Add("compression", "gz");
            }                                    
            
            // The JSON has two top-level keys: common, holding the fields above, and message_data,
            // holding the caller's dictionary as given.
            string jsonStr = SCUtilities.Serialize(new Dictionary<string, object>() { { "common", dicCommon }, { "message_data", inRequestData } });
            string postData = "data";
            // Compressed body: gzip, then base64, then URL-escaped, with encoded=1 telling the
            // server to reverse this. The uncompressed branch sends the JSON URL-escaped only.
            if (inSendCompressed)
            {
                byte[] buffer = System.Text.Encoding.UTF8.GetBytes(jsonStr);                
                MemoryStream ms = new MemoryStream();
                GZipStream zip = new GZipStream(ms, Unity.IO.Compression.CompressionMode.Compress);
                zip.Write(buffer, 0, buffer.Length);
                // Closing the gzip stream flushes the final compressed block and trailer into ms.
                // ToArray still works after that close has also closed the MemoryStream.
                zip.Close();

                string base64 = System.Convert.ToBase64String(ms.ToArray());

                postData = "encoded=1&" + postData + "=" + WWW.EscapeURL(base64);
            }
            else
            {
                postData = postData + "=" + WWW.EscapeURL(jsonStr);
            }                       

            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/x-www-form-urlencoded");
            headers.Add("Content-Length", postData.Length.ToString());
            headers.Add("Accept-Language", "en");
            headers.Add("Accept-Encoding", "gzip, deflate");
            headers.Add("User-Agent", "StarChef");
            headers.Add("Accept", "text/xml,text/json,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5");
            headers.Add("Connection", "keep-alive");
            // Every request is logged in full, including the URL, the device fields and the
            // encoded body.
            DebugLog.Log(theServerURL + "&" + postData);          
            WWW www = new WWW(theServerURL, System.Text.Encoding.UTF8.GetBytes(postData), headers);
            // Add throws on a duplicate key, but each call builds a new WWW, so the key is new.
            mRequestMap.Add(www, inResponceTarget);
            SetSelectorsForMessageToken(www, downloadStartSelector, downloadEndSelector, downloadFailedSelector);
            // Both maps are filled before the coroutine starts, because the coroutine calls
            // DownloadDidStarted straight away and that method looks up the handlers.
            Neuron.CCoroutineCreator.Instance().MakeCoroutine(PostRequest(www, inIsCompressed));
        }

        /// <summary>
        /// Sends the body uncompressed, while inIsCompressed still decides whether the reply is
        /// requested and inflated as gzip.
        /// </summary>
        public void PostRequest(Dictionary<string, object> inRquestData, SC_MESSAGE_TYPE inRequestType, object inTarget, NetworkActionHandler downloadStartSelector, NetworkActionHandler downloadEndSelector, NetworkActionHandler downloadFailedSelector, bool inIsCompressed)
        {
            PostRequest(inRquestData, inRequestType, inTarget, downloadStartSelector, downloadEndSelector, downloadFailedSelector, inIsCompressed, false);
        }

        /// <summary>
        /// Sends plain JSON and reads the reply as plain text.
        /// </summary>
        public void PostRequest(Dictionary<string, object> inRquestData, SC_MESSAGE_TYPE inRequestType, object inTarget, NetworkActionHandler downloadStartSelector, NetworkActionHandler downloadEndSelector, NetworkActionHandler downloadFailedSelector)
        {
            PostRequest(inRquestData, inRequestType,inTarget, downloadStartSelector, downloadEndSelector, downloadFailedSelector, false , false);
        }        

        /// <summary>
        /// The start handler runs before the first yield, and the coroutine resumes once the WWW
        /// has finished. A null error goes to success handling even when the status is not 200; any
        /// error string goes to the failure path.
        /// </summary>
        IEnumerator PostRequest(WWW wwwReq , bool recieveCompressed)
        {

            DownloadDidStarted(wwwReq);
            yield return wwwReq;
            if(wwwReq.error == null)
            {
                DownloadDidEnded(wwwReq, recieveCompressed);
            }
            else
            {
                DownloadDidFailWithError(wwwReq);
                DebugLog.Log("WWW Error: " + wwwReq.error);
            }
        }

        /// <summary>
        /// Lets a caller drop the handlers and target for one request; a null request is ignored.
        /// </summary>
        public void CloseRequest(WWW inRequest)
        {
            if (inRequest != null)
            {
                RemoveRequest(inRequest);
            }
        }

        /// <summary>
        /// Each handler slot is nulled before the list is cleared and unmapped. For a request that
        /// is not in the maps, the method does nothing, because Remove and ContainsKey accept
        /// missing keys.
        /// </summary>
        protected void RemoveRequest(WWW inRequest)
        {
            mRequestMap.Remove(inRequest);
            if (mRequestSelectorsMap.ContainsKey(inRequest))
            {
                List<object> selectors = mRequestSelectorsMap[inRequest];
                for (int i = 0; i < selectors.Count; ++i)
                {
                    selectors[i] = null;
                }
                selectors.Clear();
                mRequestSelectorsMap.Remove(inRequest);
            }
        }

        /// <summary>
        /// Uses the indexer rather than Add, so registering handlers again for the same request
        /// replaces the earlier list.
        /// </summary>
        protected void SetSelectorsForMessageToken(WWW inRequestID, NetworkActionHandler downloadStartedSelector, NetworkActionHandler downloadFinishSelector, NetworkActionHandler downloadFailedSelector)
        {
            List<object> selectors = new List<object>();
            selectors.Capacity = 3;
            selectors.Add(downloadStartedSelector);
            selectors.Add(downloadFinishSelector);
            selectors.Add(downloadFailedSelector);
            mRequestSelectorsMap[inRequestID] = selectors;
        }

        /// <summary>
        /// Detaches a target from its pending requests without cancelling the downloads. Each
        /// mRequestMap entry stays but holds a null target, and the handler list is removed, so the
        /// later callbacks find no handlers and fire nothing. The loop walks a copy because
        /// assigning into mRequestMap while enumerating it directly would invalidate the
        /// enumerator.
        /// </summary>
        public void RemoveAllSectorsForTarget(object inTarget)
        {
            try
            {
                foreach (KeyValuePair<WWW, object> item in new List<KeyValuePair<WWW, object>>(mRequestMap))
                {
                    if (item.Value == inTarget)
                    {
                        WWW removeRequest = item.Key;
                        mRequestMap[removeRequest] = null;
                        if (mRequestSelectorsMap.ContainsKey(removeRequest))
                        {
                            List<object> selectors = mRequestSelectorsMap[removeRequest];
                            for (int i = 0; i < selectors.Count; ++i)
                            {
                                selectors[i] = null;
                            }
                            selectors.Clear();
                            mRequestSelectorsMap.Remove(removeRequest);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log("RemoveAllSectorsForTarget:" + ex.Message);
            }
        }

        /// <summary>
        /// Fires only the start handler at index 0; a request with no registered handlers is passed
        /// over without any call.
        /// </summary>
        protected void DownloadDidStarted(WWW inRequest)
        {
            if (mRequestSelectorsMap.ContainsKey(inRequest))
            {
                List<object> selectors = mRequestSelectorsMap[inRequest];
                if (selectors.Count > 0 && selectors[0] != null)
                {
                    NetworkActionHandler downloadStartedSelector = (NetworkActionHandler)selectors[0];
                    downloadStartedSelector(inRequest);
                }
            }
        }

        /// <summary>
        /// A status of 200 marks the server reachable, but a status other than 200 does not clear
        /// the flag here. When a compressed reply was requested and inflation throws, response
        /// stays empty and the request falls through to the failure handler.
        /// </summary>
        protected void DownloadDidEnded(WWW inRequest,bool recieveCompressed)
        {
            if (inRequest != null)
            {
                int responseStatus = GetResponseCode(inRequest);

                string response = string.Empty;
                if (!mIsServerReachable && responseStatus == 200)
                {
                    ServerReachable(true);
                }
                if (recieveCompressed)
                {
                    try
                    {
                        SCUtilities.GzipInflate(inRequest.bytes, out response, true);
                    }
                    catch (Exception ex)
                    {
                        Debug.Log("Error : ...WWW.Response...." + inRequest.text);
                        Debug.Log("Error : ...GzipInflate...." + ex.Message);
                    }
                }
                else
                {
                    response = inRequest.text;
                }

                // Set only when deserialization and the finish handler both complete without
                // throwing. An exception thrown inside the finish handler therefore also leads to
                // the failure handler being called.
                bool responseProcessed = false;
                            
                DebugLog.Log("*********************************RESPONSE*********************************");
                DebugLog.Log(response);
                DebugLog.Log("*********************************RESPONSE*********************************");

                // An empty body, for example after a failed inflation, skips parsing and goes
                // straight to the failure branch.
                if (response.Length > 0)
                {
                    try
                    {
                        object theRespone = SCUtilities.Deserialize(response);
                        if (mRequestSelectorsMap.ContainsKey(inRequest))
                        {
                            List<object> selectors = mRequestSelectorsMap[inRequest];
                            if (selectors.Count > 0 && selectors[1] != null)
                            {
                                NetworkActionHandler downloadFinishSelector = (NetworkActionHandler)selectors[1];
                                downloadFinishSelector(theRespone);
                            }
                        }
                        responseProcessed = true;
                    }
                    catch (Exception ex)
                    {
                        Debug.Log("Error : ...Parsing...." + ex.Message);
                    }
                }

                if (!responseProcessed)
                {
                    if (mRequestSelectorsMap.ContainsKey(inRequest))
                    {
                        List<object> selectors = mRequestSelectorsMap[inRequest];
                        if (selectors.Count > 0 && selectors[2] != null)
                        {
                            NetworkActionHandler downloadFailedSelector = (NetworkActionHandler)selectors[2];
                            downloadFailedSelector(inRequest);
                        }
                    }
                }

                // Handlers and the target mapping are dropped after either outcome, so no handler
                // is called again for this request.
                RemoveRequest(inRequest);
            }
        }

        protected void DownloadDidFailWithError(WWW inRequest)
        {
            if (inRequest != null)
            {
                // Any transport error marks the server unreachable, even when an earlier response
                // had set it reachable.
                ServerReachable(false);
                
                if (mRequestSelectorsMap.ContainsKey(inRequest))
                {
                    List<object> selectors = mRequestSelectorsMap[inRequest];
                    if (selectors.Count > 0 && selectors[2] != null)
                    {
                        NetworkActionHandler downloadFailedSelector = (NetworkActionHandler)selectors[2];
                        downloadFailedSelector(inRequest);
                    }
                }
                RemoveRequest(inRequest);
            }
        }

        /// <summary>
        /// Reads the STATUS entry of the WWW response headers. When the headers or that entry are
        /// missing it returns 0, which DownloadDidEnded treats as a status other than 200.
        /// </summary>
        public int GetResponseCode(WWW inRequest)
        {
            int result = 0;
            if (inRequest.responseHeaders == null)
            {
                DebugLog.Log("Response Headers not present");
            }
            else if (!inRequest.responseHeaders.ContainsKey("STATUS"))
            {
                DebugLog.Log("Response Status not present");
            }
            else
            {
                result = ParseResponseCode(inRequest.responseHeaders["STATUS"]);
            }
            return result;
        }

        /// <summary>
        /// Takes the second space-separated token, so "HTTP/1.1 200 OK" gives 200. A line with
        /// fewer than three tokens, such as "HTTP/1.1 200", gives 0, and a non-numeric code also
        /// gives 0 because TryParse sets result to 0 when it fails.
        /// </summary>
        public int ParseResponseCode(string inStatusString)
        {
            int result = 0;
            string[] sa = inStatusString.Split(' ');
            if (sa.Length < 3)
            {
                DebugLog.Log("invalid response status: " + inStatusString);
            }
            else if (!int.TryParse(sa[1], out result))
            {
                DebugLog.Log("invalid response code: " + sa[1]);
            }
            return result;
        }

        /// <summary>
        /// Chooses among the SCDefaults server URLs by the name stored under the srvr_nam
        /// preference. With no name stored it uses the dev URL, and an unrecognised name returns an
        /// empty string.
        /// </summary>
        private string GetSelectedServer()
        {
            string server = string.Empty;
            string serverName = "SC_DEV_SERVER_URL";
            if (PlayerPrefs.HasKey("srvr_nam"))
            {
                serverName = PlayerPrefs.GetString("srvr_nam");
            }
            switch (serverName)
            {
                case "SC_DEV_SERVER_URL":
                    server = SCDefaults.SC_DEV_SERVER_URL;
                break;

                case "SC_STAGE_SERVER_URL":
                    server = SCDefaults.SC_STAGE_SERVER_URL;
                break;

                case "SC_TESTING_SERVER_URL":
                    server = SCDefaults.SC_TESTING_SERVER_URL;
                break;

                case "SC_LIVE_SERVER_URL":
                    server = SCDefaults.SC_LIVE_SERVER_URL;
                break;
            }
            return server;
        }
    }
}
