using UnityEngine;
using Belsavel.Core;
using Belsavel.InputHandling;
using Belsavel.Items;
using Belsavel.Currency;
using Belsavel.Core.ChangeEvents;

namespace Belsavel.CellBoard
{
    [RequireComponent(typeof(Collider))]
    public class WallBlock : MonoBehaviour
    {
        const float kWallOffsetMultiplier = -0.5f;
        public const string kLayerName = "Walls";

        public int TileId
        {
            get { return _tileId; }
        }

        public WallOrientation Orientation
        {
            get
            {
                // Any nonzero Y rotation counts as the Y orientation; only an exact zero angle is
                // X.
                return (gameObject.transform.localRotation.eulerAngles.y != 0f) ? WallOrientation.Y : WallOrientation.X;
            }
        }

        public WallDecoBlock decorBlock;

        private IWallListener _listener;
        protected IWallDataSource _dataSource;
        private IWallDecoDataSource _decoDataSource;

        private WallMessage _wallMessage;
        private int _tileId;
        private Vector3 _position;

        public void InitWithData(WallMessage wallMessage, Vector3 inPosition, Quaternion rotation, int itemId, IWallListener listener, IWallDataSource dataSource, IWallDecoDataSource decoDataSource)
        {
            _tileId = itemId;
            _wallMessage = wallMessage;
            _position = inPosition;

            gameObject.transform.localPosition = _position;
            gameObject.transform.localRotation = rotation;
            // The name uses server coordinates so walls can be matched to server data in the
            // hierarchy.
            gameObject.name = string.Format("Wall x:{0} z:{1}", _wallMessage.ServerX, _wallMessage.ServerZ);

            // Shifts the wall half a unit back along its facing so it sits at the tile edge, not
            // at the tile centre.
            gameObject.transform.position += ( gameObject.transform.forward * kWallOffsetMultiplier);

            gameObject.layer = LayerMask.NameToLayer(kLayerName);

            _listener = listener;
            _dataSource = dataSource;
            _decoDataSource = decoDataSource;
        }

        void Awake()
        {
            var tapObject = gameObject.GetOrAddComponent<TappableObject>();
            tapObject.listener = gameObject;
            gameObject.GetOrAddComponent<DeselectionTrigger>();
        }

        public void DestroyBlock()
        {
            Destroy(gameObject);
        }

        public virtual bool WallEditModeOnObjectTapEnded(TappableObject tapObject)
        {
            //@Note, we should be handling these queries from the editmode,
            // otherwise the scene becomes dependent on the edit mode flow.

            int tileId = WallEditMode.tileId;

            // The tile comes from the edit mode selection; a refused switch returns false so the
            // tap is not treated as handled.
            if (!_dataSource.CanSwitchWallTile(tileId, _tileId))
            {
                return false;
            }

            SwitchWallTile(tileId, _dataSource.GetItemInstantiator());

            return true;
        }

        public void SwitchWallTile(int tileId, ItemInstantiator instantiator = null)
        {
            if (instantiator == null)
            {
                instantiator = gameObject.GetOrAddComponent<ItemInstantiator>();
            }
            // The model is updated before the asynchronous instantiation, so it already holds the
            // new tile while the old block is still shown.
            _wallMessage.itemId = tileId;

            instantiator.InstantiateItem(tileId, newObject =>
            {
                    newObject.transform.SetParent(transform.parent, false);
                    WallBlock wall = newObject.GetOrAddComponent<WallBlock>();
                    // The new block reuses the stored pre-offset position; InitWithData applies
                    // the half-unit offset again, so it is not applied twice.
                    wall.InitWithData(_wallMessage, _position, gameObject.transform.localRotation, tileId, _listener, _dataSource, _decoDataSource);
                    
                    if (_listener != null) {
                        // The listener gets both blocks so it can replace and dispose of the old
                        // one; this block does not destroy itself.
                        _listener.WallTileSwitched(this, wall);
                    }
            });
        }

        public bool HasDecoration()
        {
            return decorBlock != null;
        }

        public WallDecoBlock GetDecoration()
        {
            return decorBlock;
        }

        public void RemoveDecoration(bool destroy = true)
        {
            if(decorBlock != null)
            {
                // Decoration components are told before the block may be destroyed, so they still
                // see a live object.
                var components = decorBlock.GetComponents<IWallDecoration>();
                foreach (var component in components)
                {
                    component.OnDeparentDecoration(this);
                }
                if(destroy)
                {
                    decorBlock.DestroyBlock();
                }

                // remove the reference (this allows us to remove the
                // decoration from the wall without destroying the object)
                WallDecoBlock oldBlock = decorBlock;
                // The wall link is cleared even when the block is kept, so a decoration being
                // moved never points at its old wall.
                decorBlock.SetWall(null);
                decorBlock = null;
                
                // remove the reference from the model
                _wallMessage.decoration = null;
                // The listener is required here and must not be null, unlike in SwitchWallTile.
                _listener.WallDecoRemoved(oldBlock);
            }
        }

        public void AddDecoration(WallDecoBlock inDecorBlock)
        {
            // remove the existing decorBlock
            // destroy the old deco block
            //      user later bought another deco version. We should remove the current one, and 
            //      place the new version
            if(decorBlock != null && decorBlock != inDecorBlock)
            {
                RemoveDecoration();
            }

            // remove the deco block's reference to any existing walls
            // (don't destroy it)
            // 
            //      this allows the user to drag to move the deco/wall
            if(inDecorBlock.Wall != null)
            {
                // Detaching from the previous wall without destroying lets a decoration be dragged
                // from one wall to another.
                inDecorBlock.Wall.RemoveDecoration(false);
            }

            // move over the release target object in unity to allow for drag and drop
            // between walls
            inDecorBlock.gameObject.transform.parent = gameObject.transform;
            inDecorBlock.gameObject.transform.localPosition = Vector3.zero;
            inDecorBlock.gameObject.transform.localRotation = Quaternion.identity;

            // attach the new deco block with this wall
            inDecorBlock.SetWall( this );

            // calculate position based upon orientation and slide the
            // object key forward to "attach" it to the wall. we do this
            // because the wall's are thinner than tiles
            // currently the ovens cant stick out of the wall.
            float zPos = 0f;
            if(Orientation == WallOrientation.X)
            {
                // Example: on an X wall a decoration with depth 3 gets zPos -1, sliding it so its
                // back is flush with the thin wall.
                zPos = (1 - inDecorBlock.Size.y) / 2f;
            }
            else
            {
                // Example: on a Y wall a width of 3 gives zPos 1; a size of 1 gives 0 and the
                // block stays centred.
                zPos = (inDecorBlock.Size.x - 1) / 2f;
            }

            inDecorBlock.gameObject.transform.localPosition = new Vector3(zPos, 0f, 0f);
            decorBlock = inDecorBlock;
            var components = decorBlock.GetComponents<IWallDecoration>();
            foreach (var component in components)
            {
                component.OnParentDecoration(this);
            }
            // The wall message now shares the decoration's message, so server sync sees the
            // attachment.
            _wallMessage.decoration = decorBlock.WallDecorationMessage;

            // toggle the wall's visibility
            _listener.WallDecoAdded(decorBlock);
        }
    }
}
