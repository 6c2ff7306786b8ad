/*
 * A game-context model over a PromotionAdsMessage that exposes the menu and dialog parts of its
 * Data as read-only properties, hidden from the Unity inspector.
 */
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;
using ProtoBuf;

using UnityEngine;
using UnityEngine.SceneManagement;

namespace Belsavel.Ads
{
    public class PromotionAds : GameContextModel<PromotionAdsMessage, PromotionAds>
    {
        public PromotionAds() : base()
        {
        }

        [HideInInspector]
        public PromotionAdMenuMessage Menu
        {
            get { return Data.menu; }
        }

        [HideInInspector]
        public PromotionAdDialogMessage Dialog
        {
            get { return Data.dialog; }
        }
    }
}
