/*
 * Downloads vote data for a list of waypoint codes from a web service in one asynchronous request,
 * optionally through a proxy built from saved settings. Callers fill WaypointList and then call
 * PerformLoad, which marks both state fields as loading and hands off to LoadWithWebClientAsync.
 * That method builds the comma-separated request URL and starts the download. The completion
 * handler stores the response in loadedContent and sets loaderState to LoadingDone, while the
 * progress handler drives the progress bar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Collections.Generic;
using System.Windows.Forms;

namespace cs
{
    public class frmGCVote : Form
    {
        /// <summary>
        /// Lifecycle of one load: Waiting before the first call, Loading while a request runs, and
        /// LoadingDone after it succeeds, fails or has nothing to fetch. PerformLoad refuses to
        /// start while in Loading.
        /// </summary>
        public enum LoaderState
        {
            Waiting = 0,
            Loading = 1,						 // asynchroner Ladevorgang
            LoadingDone = 2,
        }
        /// <summary>
        /// Gates the completion handler: a downloaded result is stored only while this is still
        /// Loading.
        /// </summary>
        private enum ObjectsToLoad
        {
            LoadingNothing = 0,
            Loading = 1,						 // asynchroner Ladevorgang
            LoadingNone = 2,
        }
	
        /// <summary>
        /// A new client is created for each load, and the previous one is disposed first.
        /// </summary>
        private WebClient client = null;

        private LoaderState loaderState = LoaderState.Waiting;
        /// <summary>
        /// Raw response text. It stays empty when the download failed, was cancelled or has not
        /// finished.
        /// </summary>
        private string loadedContent = "";

        private ObjectsToLoad nowLoading = ObjectsToLoad.LoadingNothing;

        private Label label1;
        private Label label2;
        private Label lblToLoad;
        private Label lblLoaded;
        private ProgressBar progBar;

        private IContainer components = null;

        private List<string> waypointList = null;

        public List<string> WaypointList
        {
            get { return waypointList; }
            set { waypointList = value; }
        }

        public frmGCVote()
        {
            InitializeComponent();
            lblLoaded.Text = "0";
            waypointList = new List<string>();
        }

        /// <summary>
        /// Returns null when the proxy option is off, so the WebClient keeps its default proxy. A
        /// port that does not parse falls back to 0. Authentication mode 1 sends no credentials, 2
        /// uses the current user's default credentials, and 3 uses the stored user and password,
        /// adding the domain only if it is not empty. Any other mode leaves the credentials as the
        /// constructor set them.
        /// </summary>
        internal static WebProxy GetProxyObject()
        {
            if (Params.GetBool("UseProxyServer", false))
            {
                string address = Params.GetString("ProxyServerAddress", "");
                int port = 0;
                try
                {
                    port = int.Parse(Params.GetString("ProxyServerPort", "0"));
                }
                catch
                {
                    port = 0;
                }
                WebProxy proxy = new WebProxy(address, port);
                switch (Params.GetInt("ProxyAuthentication", 1))
                {
                    case 1:
                        proxy.Credentials = null;
                        break;
                    case 2:
                        proxy.UseDefaultCredentials = true;
                        break;
                    case 3:
                        proxy.UseDefaultCredentials = false;
                        string user = Params.GetString("ProxyUser", "");
                        string pass = Params.GetString("ProxyPass", "");
                        string domain = Params.GetString("ProxyDomain", "");
                        if (domain == "")
                            proxy.Credentials = new NetworkCredential(user, pass);
                        else
                            proxy.Credentials = new NetworkCredential(user, pass, domain);
                        break;
                }
                return proxy;
            }
            else
            return null;
        }

        private void LoadWithWebClientAsync()
        {
            if (waypointList == null || waypointList.Count == 0)
            {
                // nichts zu laden: Ladevorgang gleich beenden, sonst bleibt er für immer "Loading"
                nowLoading = ObjectsToLoad.LoadingNothing;
                loaderState = LoaderState.LoadingDone;
                return;
            }
            WebProxy proxy = GetProxyObject();
            // Dropping the old client here means handlers attached to earlier clients cannot fire
            // for this load.
            if (client != null)
                client.Dispose();
            client = new WebClient();
            if (proxy != null)
                client.Proxy = proxy;
            // Codes are joined with commas exactly as they stand, so ["GC1","GC2"] ends the URL
            // with "waypoints=GC1,GC2".
            System.Text.StringBuilder sb = new System.Text.StringBuilder("http://gcvote.com/GCVote/getVotes.php?waypoints=");
            for (int j = 0; j < waypointList.Count; j++)
            {
                if (j > 0) sb.Append(",");
                sb.Append(waypointList[j]);
            }
            Uri adr = new Uri(sb.ToString());
            loadedContent = "";
            // The handlers are attached to the fresh client, so each one serves only this load.
            client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(client_DownloadStringCompleted);
            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
            client.DownloadStringAsync(adr);
        }

        void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            long bytesReceived = e.BytesReceived;
            long totalBytes = e.TotalBytesToReceive;
            // TotalBytesToReceive is -1 when the response gives no length, and in that case the
            // bar is left unchanged. For example, 2048 of 4096 bytes sets Maximum to 4096 and
            // Value to 2048.
            if (totalBytes > 0 && bytesReceived <= totalBytes)
            {
                progBar.Maximum = (int)totalBytes;
                progBar.Value = (int)bytesReceived;
            }
        }

        void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // Errors and cancellation keep loadedContent empty. loaderState still becomes
            // LoadingDone, so a failed load ends as well.
            if (nowLoading == ObjectsToLoad.Loading)
            {
                if (e.Error == null && !e.Cancelled)
                    loadedContent = e.Result;
                nowLoading = ObjectsToLoad.LoadingNothing;
            }
            loaderState = LoaderState.LoadingDone;
        }

        public void PerformLoad()
        {
            // Both states are set before the call because an empty list makes
            // LoadWithWebClientAsync mark the load done at once.
            if (this.loaderState == LoaderState.Loading) return;
            loaderState = LoaderState.Loading;
            nowLoading = ObjectsToLoad.Loading;
            LoadWithWebClientAsync();
        }

        /// <summary>
        /// Also disposes the last WebClient, which the designer container does not own.
        /// </summary>
        protected override void Dispose( bool disposing ) { 
         if( disposing && ( components != null ) ) { 
            components.Dispose(); 
         } 
         if( disposing && ( client != null ) ) { 
            client.Dispose(); 
         } 
         base.Dispose( disposing ); 
      } 
		
      private void InitializeComponent() { 
         label1 = new System.Windows.Forms.Label(); 
         label2 = new System.Windows.Forms.Label(); 
         lblToLoad = new System.Windows.Forms.Label(); 
         lblLoaded = new System.Windows.Forms.Label(); 
         progBar = new System.Windows.Forms.ProgressBar(); 
         this.SuspendLayout(); 
         label1.AutoSize = true;  
         label1.Location = new System.Drawing.Point(13, 13);  
         label1.Name = "label1";  
         label1.Size = new System.Drawing.Size(85, 13);  
         label1.TabIndex = 0;  
         label1.Text = "Anzahl zu laden:"; 
         label2.AutoSize = true;  
         label2.Location = new System.Drawing.Point(16, 39);  
         label2.Name = "label2";  
         label2.Size = new System.Drawing.Size(83, 13);  
         label2.TabIndex = 1;  
         label2.Text = "Anzahl geladen:"; 
         lblToLoad.AutoSize = true;  
         lblToLoad.Location = new System.Drawing.Point(104, 13);  
         lblToLoad.Name = "lblToLoad";  
         lblToLoad.Size = new System.Drawing.Size(54, 13);  
         lblToLoad.TabIndex = 2;  
         lblToLoad.Text = "lblToLoad"; 
         lblLoaded.AutoSize = true;  
         lblLoaded.Location = new System.Drawing.Point(104, 39);  
         lblLoaded.Name = "lblLoaded";  
         lblLoaded.Size = new System.Drawing.Size(53, 13);  
         lblLoaded.TabIndex = 3;  
         lblLoaded.Text = "lblLoaded"; 
         progBar.Location = new System.Drawing.Point(19, 70);  
         progBar.Name = "progBar";  
         progBar.Size = new System.Drawing.Size(261, 23);  
         progBar.TabIndex = 4; 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);  
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;  
         this.ClientSize = new System.Drawing.Size(292, 273);  
         this.Controls.Add(this.progBar);  
         this.Controls.Add(this.lblLoaded);  
         this.Controls.Add(this.lblToLoad);  
         this.Controls.Add(this.label2);  
         this.Controls.Add(this.label1);  
         this.Name = "frmGCVote";  
         this.Text = "GCVote-Loader";  
         this.ResumeLayout(false); 
         this.PerformLayout();  
      }
    }
}
