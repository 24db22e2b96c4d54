using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// ICustomNativeTemplateClient interface.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the ID for the template used to render this native ad. Templates will be based on this ID.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Returns the names of all assets corresponding to image assets.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// An image asset.
        /// </summary>
        /// <param name="key">Key.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Returns an string content of the asset with a given key.
        /// </summary>
        /// <param name="key">Asset key.</param>   
        string GetText(string key);

        /// <summary>
        /// Performs the click action on the view that corresponds to the provided asset.
        /// </summary>
        /// <param name="assetName">A non-null asset key.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression event.
        /// </summary>
        void RecordImpression();
    }
}
