using System;

using UnityEngine;

namespace Belsavel.Core.AssetManagement
{
    /// <summary>
    /// A Download whose asset is an AssetBundle. The version or hash names the copy in the
    /// engine's bundle cache; the engine stand-in keeps no cache, so every download fetches.
    /// </summary>
    public class AssetBundleDownload : Download
    {
        public AssetBundleDownload( string url, int version )
            : base( url )
        {
        }

        public AssetBundleDownload( string url, Hash128 hash )
            : base( url )
        {
        }

        /// <summary>
        /// The bundle is made from the received bytes and named after the file.
        /// </summary>
        protected override object MakeAsset( Type type, byte[] bytes )
        {
            if ( type != typeof( AssetBundle ) )
                return base.MakeAsset( type, bytes );

            AssetBundle bundle = AssetBundle.LoadFromMemory( bytes );
            bundle.name = Uri.UnescapeDataString( Url.Substring( Url.LastIndexOf( '/' ) + 1 ) );
            return bundle;
        }
    }
}
