using System;

namespace GoogleMobileAds.Api
{
    /// <summary> Describes the error that occurred when an ad fails to load. </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary> Gets or sets the error message associated with the load failure. </summary>
        public string Message { get; set; }
    }
}
