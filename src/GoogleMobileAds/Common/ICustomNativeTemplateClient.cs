namespace GoogleMobileAds.Common
{
    using System.CodeDom;
    using System.Collections.Generic;

    /// <summary>
    /// Custom native template client.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the template id.
        /// </summary>
        /// <returns>The template id.</returns>
        string GetTemplateId();

        /// <summary>
        /// Gets the image byte array.
        /// </summary>
        /// <returns>The image byte array.</returns>
        /// <param name="key">Key.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the available asset names.
        /// </summary>
        /// <returns>The available asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the value of asset names text.
        /// </summary>
        /// <returns>The text.</returns>
        /// <param name="key">Key.</param>
        string GetText(string key);

        /// <summary>
        /// Performs the click.
        /// </summary>
        /// <param name="assetName">Asset name.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records impression.
        /// </summary>
        void RecordImpression();
    }
}
