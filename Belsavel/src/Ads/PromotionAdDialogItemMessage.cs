using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;


namespace Belsavel.Ads
{
    /// <summary>
    /// One dialog ad. The button and close fields are pixel rects, and closeDelay is in seconds.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class PromotionAdDialogItemMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        private string type;
        
        [ProtoMember(2)]
        private string appleAppId;
        
        [ProtoMember(3)]
        private string androidAppId;

        [ProtoMember(4)]
        private bool isScreenTappable;

        // 表示クリックに反映してるButtonの位置と幅と高さ
        [ProtoMember(5)]
        public int buttonX;
        [ProtoMember(6)]
        public int buttonY;
        [ProtoMember(7)]
        public int buttonW;
        [ProtoMember(8)]
        public int buttonH;


        // Widthと(Height/48*(現在のUnityのHeight))の広告の背景画像
        // カスタマイズで追加した項目
        [ProtoMember(9)]
        private string backgroundImageUrl;

        // 広告のsave imageのwidthとheight
        // カスタマイズで追加した項目
        [ProtoMember(10)]
        public float width;
        [ProtoMember(11)]
        public float height;

        // Widthと(height/48*(現在のUnityのheight))の広告の閉じるボタンののイメージ
        // カスタマイズで追加した項目
        [ProtoMember(12)]
        private string closeButtonImageUrl;
        // [表示]閉じるボタンの位置と幅と高さ
        // カスタマイズで追加した項目
        [ProtoMember(13)]
        public int closeX;
        [ProtoMember(14)]
        public int closeY;
        [ProtoMember(15)]
        public int closeW;
        [ProtoMember(16)]
        public int closeH;

        // [表示] Closeボタンの表示を遅らせる秒数（単位秒）
        // カスタマイズで追加した項目
        [ProtoMember(17)]
        public int closeDelay;
        
        // Install URL for iOS/Android
        [ProtoMember(18)]
        public string installUrl;

        //Egnagement URL for iOS/Android
        [ProtoMember(19)]
        private string engagementUrl;

        //Install URL schema. Still not confirmed
        [ProtoMember(20)]
        public string appHandler;

        // ボタンの画像からText.Photoの画像に変わったせいで今回からは使ってないのですが
        // 送ってほしいといったコメントがあったためまいDBから値を取ってるのですが、
        // 当然Protobufのフォーマートが合ってないのでこのままだと取れないためここに追加しています。
        [ProtoMember(21)]
        private string iconName;

        // ATTENTION: Install URL and action button click actions are mutually exclusive. If Install URL != null || Install URL != "", we should consider the dialog ad is OPEN INSTALL type, otherwise it is OPEN GAME type

        public PromotionAdDialogItemMessage()
        {}

        /// <summary>
        /// Wraps the raw stored string on every read. The setter stores value.value.
        /// </summary>
        public AppleAppId AppleAppId
        {
            get
            {
                return new AppleAppId(appleAppId);
            }

            set
            {
                appleAppId = value.value;
            }
        }

        public AndroidAppId AndroidAppId
        {
            get
            {
                return new AndroidAppId(androidAppId);
            }

            set
            {
                androidAppId = value.value;
            }
        }


        // カスタマイズで追加した項目

        // UnityのLandscapeのためのbackgroundImageUrl
        // Target Url
        //　のwidthとheightが登するためにsave imageはwidthがheight固定ものを使ます
        // saveImage　＋　%dx%d
        public string backgroundImageUrlLandscape
        {
            get
            {
                // When the stored size is portrait (width <= height), swaps the "WxH" part of the
                // URL. Example: "640x960" becomes "960x640". This is null when backgroundImageUrl
                // is null.
                return (width<=height)?backgroundImageUrl.Replace(string.Format("{0}x{1}",width,height),string.Format("{0}x{1}",height,width)):backgroundImageUrl;
            }
        }

        // カスタマイズで追加した項目

        // UnityのLandscapeのためのcloseButtonImageUrl
        // Target Url
        //　のwidthとheightが登するためにsave imageはwidthがheight固定ものを使ます
        // saveImage　＋　%dx%d
        public string closeButtonImageUrlLandscape
        {
            get
            {
                // Same size swap for the close button URL. This throws if closeButtonImageUrl is
                // null and width <= height.
                return (width <= height) ? closeButtonImageUrl.Replace(string.Format("{0}x{1}", width, height), string.Format("{0}x{1}", height, width)) : closeButtonImageUrl;
            }
        }

        // カスタマイズで追加した項目

        // UnityのPortraitのためのbackgroundImageUrl
        public string backgroundImageUrlPortrait
        {
            get
            {
                // When width >= height, swaps to the "HxW" portrait size. Equal sizes swap to the
                // same text.
                return (width >= height) ? backgroundImageUrl.Replace(string.Format("{0}x{1}", width, height), string.Format("{0}x{1}", height, width)) : backgroundImageUrl;
            }
        }
        // カスタマイズで追加した項目

        // UnityのPortraitのためのcloseButtonImageUrl
        public string closeButtonImageUrlPortrait
        {
            get
            {
                return (width >= height) ? closeButtonImageUrl.Replace(string.Format("{0}x{1}", width, height), string.Format("{0}x{1}", height, width)) : closeButtonImageUrl;
            }
        }

    }
}
