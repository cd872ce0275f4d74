/*
 * Sends analytics messages to an HTTP endpoint as form posts and returns the reply through a
 * callback. PostReqest wraps the caller's dictionary in an envelope together with device and app
 * data, serializes it to JSON, and either URL-escapes it or gzips, Base64-encodes and escapes it
 * into a single form field. A coroutine then posts this to the base URL with the message type in
 * the query string and polls until the request finishes or the timeout passes. The outcome updates
 * IsNetworkAvailable. The device ID is resolved once on the first request and cached, so a custom
 * ID has to be supplied before that request.
 */
using System;
using UnityEngine;

using System.Text;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

using StarChef;


namespace SegTar
{
    /// <summary>
    /// Result handed to the completion callback. m_data holds the parsed reply dictionary on
    /// success or a short error message string on failure. Dispose does nothing.
    /// </summary>
    public class STEServerResponse: IDisposable
    {
        public  eSTEResponseStatus    m_status;
        public  object                m_data;

        #region IDisposable
        public void Dispose()
        {
        }
        #endregion
    }
    public class STEServerInterface : STEAutoSingletonManager<STEServerInterface>
    {
        /// <summary>
        /// Captured once when the component is created. A later change to the environment variable
        /// only takes effect after SetServerType(live_server) reads the property again.
        /// </summary>
        private string  mServerBaseURL      = STEServerConstants.kSTEServerLiveServer;
        /// <summary>
        /// Only consulted while mDeviceUniqueID is still empty, so it has an effect only if it is
        /// set before the first request.
        /// </summary>
        private string  mCustomDeviceID     = null;
        private string  mDeviceUniqueID     = null;
        private string  mGameLanguage       = null;
        

        /// <summary>
        /// Seconds of accumulated Time.deltaTime, not wall-clock time, that a request may run
        /// before it is abandoned.
        /// </summary>
        private float   mTimeOutPeriod      = 15.0f;
        private bool    mIsNetworkAvailable = false;
        private bool    mEnableDebugLogs    = false;
        /// <summary>
        /// Lets the common data be logged only once per InitManager call, even when debug logs are
        /// on.
        /// </summary>
        private bool    mNeedToShowCommonData = true;
        /// <summary>
        /// Holds the local UTC offset in seconds rather than the current time. For example,
        /// UTC+05:30 gives 19800 and UTC-08:00 gives -28800. It is sent as the timestamp field.
        /// </summary>
        private double  mTimeStamp          = 0;


		private eSTEServerType mServerType	= eSTEServerType.live_server;

        /// <summary>
        /// value used for campaign ab testing
        /// </summary>
        public  string  mCurrentResponse    = null;

        #region Getters And Setters ------------------------------------------------
        public bool IsNetworkAvailable
        {
            get
            {
                return mIsNetworkAvailable;
            }
            set
            {
                mIsNetworkAvailable = value;
            }
        }

		public string GameLanguage
		{
			set
			{
				mGameLanguage = value;
			}
		}
        #endregion

        #region Public Methods -----------------------------------------------------
        /// <summary>
        /// Runs when Instance first resolves the singleton. It resets the flags and computes the
        /// UTC offset, and DontDestroyOnLoad keeps the object alive across scene loads.
        /// </summary>
        public override void InitManager()
        {
            mTimeOutPeriod          = 15.0f;
            mIsNetworkAvailable     = false;
            mEnableDebugLogs        = false;
            mNeedToShowCommonData   = true;
            TimeZone zone = TimeZone.CurrentTimeZone;

            TimeSpan offset = zone.GetUtcOffset(DateTime.Now);
            mTimeStamp = offset.TotalSeconds;

            DontDestroyOnLoad(this.gameObject);
           
        }

        /// <summary>
        /// Builds the envelope {"common": ..., "message_data": ...}, where message_data is absent
        /// for a null payload. It returns immediately, and the handler is called later from the
        /// coroutine.
        /// </summary>
        private void RequestServer(eSTEMessageType msgType,Dictionary<string, object> msgData,Action<STEServerResponse> completionHandler,bool isCompressed = false, bool inSendCompressed = false)
        {
			Dictionary<string, object>  outData = new Dictionary<string, object> ();

			outData.Add (STEServerConstants.kREQUESTKEY_MESSAGE_COMMON, GetCommonData (isCompressed));
            
            if (msgData != null)
            {
                outData.Add(STEServerConstants.kREQUESTKEY_MESSAGE_DATA, msgData);
            }

            string jsonMessage = Json.Serialize(outData).ToString();
            if (mEnableDebugLogs)
            {
                Debug.Log(string.Format("Request message {0} with data : {1}",msgType,jsonMessage));
            }
            
           
            string dataparams = STEServerConstants.kREQUESTKEY_DATA;

            // The compressed path turns the JSON into ASCII bytes, gzips them, Base64-encodes the
            // result and escapes it, then prefixes "encoded=1&" so the body carries two form
            // fields.
            if (inSendCompressed == true)
            {
            byte[] inMessageData = System.Text.Encoding.ASCII.GetBytes(jsonMessage);
                string convertedback = Convert.ToBase64String(STEUtilities.compress(inMessageData));

                string prefix_params    = "encoded=1&"; 
                dataparams              = prefix_params + dataparams + "=" +  WWW.EscapeURL(convertedback);
            }
            else
            { 
            // The plain JSON is URL-escaped so that characters such as '&' or '+' inside values
            // do not change how the form body is parsed.
            dataparams = dataparams + "=" + WWW.EscapeURL(jsonMessage);
            }
            

            StartCoroutine(RequestServer(msgType,dataparams, completionHandler,isCompressed,inSendCompressed));
        }
        /// <summary>
        /// The device ID is resolved in this order: the cached value, then the custom ID, then a
        /// generated identifier. The first non-empty value is then reused for every later request.
        /// </summary>
        private Dictionary<string, object> GetCommonData(bool isCompressed = false)
        {

            string deviceName = SystemInfo.deviceName;
			deviceName = SystemInfo.deviceModel;



            Dictionary<string, object> outData = new Dictionary<string, object>();

            if (string.IsNullOrEmpty(mDeviceUniqueID))
            {
                if (!string.IsNullOrEmpty(mCustomDeviceID))
                {
            mDeviceUniqueID = mCustomDeviceID;
                }
                else
                {
                    mDeviceUniqueID =  STEUtilities.GenerateDeviceUniqueIdentifier(false);
                }
            }

            // Add Required keys

			outData.Add (STEServerConstants.kREQUESTKEY_DEVICE_UNIQUE_ID, mDeviceUniqueID);
			outData.Add (STEServerConstants.kREQUESTKEY_APP_VERSION, Application.version);
			outData.Add (STEServerConstants.kREQUESTKEY_APP_NAME, SCUtilities.GetApplicationIdentifier());
			outData.Add (STEServerConstants.kREQUESTKEY_DEVICE_LANGUAGE, Application.systemLanguage);

			string devicePlatform = Application.platform.ToString();
			outData.Add (STEServerConstants.kREQUESTKEY_PLATFORM, devicePlatform);
			outData.Add (STEServerConstants.kREQUESTKEY_DEVICE_SYSTEM_VER, SystemInfo.operatingSystem);

			outData.Add (STEServerConstants.kREQUESTKEY_DEVICE_MODEL, SystemInfo.deviceModel);
			// device_name and device_model both carry SystemInfo.deviceModel, because deviceName
			// was reassigned above.
			outData.Add (STEServerConstants.kREQUESTKEY_DEVICE_NAME, deviceName);
			outData.Add (STEServerConstants.kREQUESTKEY_SDK_VER, STEConstants.kSDKVersion);
			outData.Add (STEServerConstants.kREQUESTKEY_DEVICE_TIMESTAMP, mTimeStamp);
            

            if (!string.IsNullOrEmpty(mGameLanguage))
            {
                outData.Add(STEServerConstants.kREQUESTKEY_GAMELANGUAGE, mGameLanguage);
            }

            if (mEnableDebugLogs && mNeedToShowCommonData)
            {
                Debug.Log(string.Format("CommonData :  {0}" , Json.Serialize(outData)));
                mNeedToShowCommonData = false;
            }

            // Added after the one-time log, so the logged common data never shows the compression
            // key.
            if (isCompressed == true)
            {
                outData.Add(STEServerConstants.kREQUESTKEY_COMPRESSION, "gz");
            }

            return outData;
        }

        #endregion
        #region Private Methods ----------------------------------------------------
        private IEnumerator RequestServer(eSTEMessageType msgType,string outMsg,Action<STEServerResponse> completionHandler,bool isCompressed = false, bool inSendCompressed = false)
        {
            // Defers the request by one frame after it is queued.
            yield return null;

            string url = mServerBaseURL + "?" + STEServerConstants.kREQUESTKEY_MESSAGE_TYPE + "=" + (((int)msgType).ToString());

            Dictionary<string, string> header = new Dictionary<string, string>();
            
            header.Add("Content-Type", "application/x-www-form-urlencoded");
            // outMsg is already URL-escaped and therefore ASCII, so its character count equals the
            // UTF-8 byte count that is posted.
            header.Add("Content-Length",outMsg.Length.ToString());
            
            header.Add("Accept-Language", "en");
            header.Add("Accept-Encoding", "gzip, deflate");
            header.Add ("User-Agent", "StarChef" );
            header.Add("Accept", "text/xml,text/json,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5");
            
            header.Add("Connection", "keep-alive");

            WWW httpRequest = new  WWW(url,System.Text.Encoding.UTF8.GetBytes(outMsg), header);

            if (mEnableDebugLogs)
            {
            Debug.Log(string.Format("Url requested for message {0} {1}?{2}",msgType,url,WWW.UnEscapeURL(outMsg)));
            }

            // Elapsed time is added after each yield. At 60 frames per second, the 15-second limit
            // is crossed after roughly 900 frames.
            float timeSinceRequest  = 0.0f;
            bool timeOut            = false; 
            
            if (httpRequest != null)
            {
                while ( !httpRequest.isDone)
                {
                    if (timeSinceRequest > mTimeOutPeriod)
                    {
                        timeOut = true;
                        DebugUtility.Log("Error: timeOut");
                        break;
                    }
                    yield return null;
                    timeSinceRequest += Time.deltaTime;
                } 
            }

            STEServerResponse response = new STEServerResponse();
            // On timeout the request is dropped without waiting for it, and the network is marked
            // as unavailable.
            if (timeOut)
            {
                DebugUtility.Log("Error: timeOut");
                response.m_status = eSTEResponseStatus.FailedToConnect;
                response.m_data = "ServerRequest: Time out";
                mIsNetworkAvailable = false;
                httpRequest = null;
                if (mEnableDebugLogs)
                {
                    Debug.Log("Error: timeOut");
                }
            }
            else if (!string.IsNullOrEmpty(httpRequest.error))
            {
                mIsNetworkAvailable     = false;
                response.m_status       = eSTEResponseStatus.FailedToConnect;
                response.m_data         = "ServerRequest: Failed to connect server";
				if(mEnableDebugLogs)
				{
					Debug.Log("ServerRequest: Failed to connect server mes" + msgType  + " " + httpRequest.error);
				}
            }
            else
            {
                mIsNetworkAvailable = true;
                // A successful connection with an empty body is reported as Failure, with the same
                // message used for a timeout.
                if (!string.IsNullOrEmpty(httpRequest.text) )
                {

                    string inData = null; 
                    // Check if it is compressed
                    if (isCompressed)
                    {
                        string outString = string.Empty;
                        DebugUtility.Log("Uncompressed data is :" + httpRequest.text);
                        try
                        {
                            STEUtilities.GzipInflate(httpRequest.bytes, out outString , true);
                            inData = outString;

                        }
                        catch (Exception excep)
                        {
                            Debug.Log("Error : ...WWW.Response...." + httpRequest.text);
                            Debug.Log("Error : ...GzipInflate...." + excep.Message);
                        }
                    }
                    else
                    {
                        inData = httpRequest.text;
                    }
                    mCurrentResponse = inData;

                    if (mEnableDebugLogs)
                    {
                        Debug.Log("Server response mes" + msgType  + " data : "  + inData);
                    }

                    if (inData != null)
                    {
                        // A reply that is valid JSON but not an object produces null m_data while
                        // the status is still Success.
                        Dictionary<string, object> resData = Json.Deserialize(inData) as Dictionary<string, object>;
                        try
                        {
                            response.m_data = resData;

                            response.m_status = eSTEResponseStatus.Success;
                        }
                        catch(Exception e)
                        {
                            response.m_data      = "failed due to null";
                            response.m_status    = eSTEResponseStatus.Failure;
                            if (mEnableDebugLogs)
                            {
                                Debug.Log("Server response mes" + msgType  + " " + inData);
                            }
                        }
                    }
                }
                else
                {
                    response = new STEServerResponse();
                    response.m_status   = eSTEResponseStatus.Failure;
                    response.m_data     = "ServerRequest: Time out";
                    if (mEnableDebugLogs)
                    {
                        Debug.Log("Server response mes" + msgType  + " " + "ServerRequest: Time out");
                    }
                }
            }
            // Reached on every path, including timeouts and connection errors, so a non-null
            // handler is always invoked exactly once per request.
            if (completionHandler != null)
            {
                completionHandler(response);
            }
            
            
        }

        /// <summary>
        /// Public entry point. isCompressed asks for and inflates a gzip reply, while
        /// inSendCompressed gzips the outgoing payload.
        /// </summary>
        public void PostReqest(eSTEMessageType messageType,Dictionary<string,object> messageDict, Action<STEServerResponse> completionhandler = null,bool isCompressed = false,bool inSendCompressed = false)
        {
            RequestServer(messageType, messageDict, completionhandler,isCompressed,inSendCompressed);
        }

        

        #endregion
        #region Public Methods -----------------------------------------------------

        /// <summary>
        /// Used when the client has his own unique id
        /// </summary>
        /// <param name="customID"></param>
        public void UseCustomID(string customID)
        {
            mCustomDeviceID = customID;
        }
        public void EnableDebugLogs(bool enableLogs)
        {
            mEnableDebugLogs = enableLogs;
        }
		/// <summary>
		/// Any value other than these three leaves the current URL unchanged.
		/// </summary>
		public void SetServerType(eSTEServerType serverType)
		{
			if(serverType == eSTEServerType.live_server)
			{
				mServerBaseURL 	= STEServerConstants.kSTEServerLiveServer;
			}
			else if(serverType == eSTEServerType.stage_server)
			{
				mServerBaseURL 	= STEServerConstants.kSTEServerStageServer;
			}
			else if(serverType == eSTEServerType.development_server)
			{
				mServerBaseURL  = STEServerConstants.kSTEDevelopmentServer;
			}

		}

        #endregion
    }
}
