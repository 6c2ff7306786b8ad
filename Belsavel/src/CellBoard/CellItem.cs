/*
 * Loads and unloads a cell's item prefab depending on camera visibility. SetupWithId must run
 * first. It looks up the item's info, names this object after its parent Cell, reads the prefab
 * name and builds the culling bounds. Each Update re-centres the bounds on the object and tests
 * them against the camera frustum. While the bounds are visible, the item's instantiation is
 * requested once. When the bounds stay out of view longer than unloadTime, the loaded item is
 * destroyed. The events report loading, load failure, culling and unloading.
 */
using UnityEngine;
using Belsavel.Items;
using Belsavel.Core;

namespace Belsavel.CellBoard
{
    public class CellItem : MonoBehaviour
    {
       
        
        public delegate void CellItemLoadedDelegate();
        public delegate void CellItemUnloadedDelegate();
        
        /// How long the rendering object will keep in memory before unload if culled
        [Tooltip("How long the rendering object will keep in memory before unload if culled")]
        [Range (1f, 100f)]
        public float unloadTime = 5f;
        
        /// Multiplier which changes the bound for camera frustum culling
        [Tooltip("Multiplier which changes the bound for camera frustum culling")]
        [Range (1f, 100f)]
        public float cullingBoundMultiplier = 2f;
        
        /// Bound height used for custom frustum culling
        [Range (0.5f, 10f)]
        [Tooltip("Bound height used for custom frustum culling")]
        public float cameraCullingHeight;
        
        /// Height of the cell's box collider.
        [Tooltip("Height of the cell's box collider.")]
        public float colliderHeight = 2f;
        
        [SerializeField]
        public ICellBoardItemMessage ItemInfo { get; private set; }
        
        public Belsavel.Core.CameraFrustum cameraFrustum;
        
        public event CellItemLoadedDelegate CellItemLoaded = delegate{};
        public event CellItemLoadedDelegate CellItemLoadFailed = delegate{};
        public event CellItemLoadedDelegate CellItemCulled = delegate{};
        public event CellItemUnloadedDelegate CellItemUnloaded = delegate{};
        
        private int _cellLayer;
        private ItemInstantiator _itemInstantiator;
        private Bounds _itemBounds;
        private GameObject _loadedItem;
        private float _lastRenderingTime;
        private bool _itemVisible;
        private bool _itemLoadingRequested;
        private string _itemPrefabName;


        void Awake()
        {
            // If no frustum is assigned, the main camera's CameraFrustum is used, and one is added
            // if the camera has none.
            if (cameraFrustum == null)
            {
                var camera = Camera.main;
                cameraFrustum = camera.gameObject.GetOrAddComponent<Belsavel.Core.CameraFrustum>();
            }
        }
        
        void Update()
        {
            _itemBounds.center = transform.position;
            _itemVisible = cameraFrustum.IsInsideFrustum(_itemBounds);

            if (_itemVisible)
            {
                _lastRenderingTime = Time.time;
                
                LoadItemIfNecessary();
            }
            else
            {
                // Raised on every frame the bounds are outside the frustum, not only on the frame
                // visibility changes.
                CellItemCulled();
            }
            
            UnloadItemIfNecesary();
        }
        
        private void LoadItemIfNecessary()
        {
            // The request flag blocks repeat requests while an instantiation is still pending. It
            // is cleared when the new item arrives.
            if (_loadedItem == null && !_itemLoadingRequested)
            {
                _itemInstantiator.InstantiateItem(_itemPrefabName, (newItem) =>
                {
                    _itemLoadingRequested = false;
                    _loadedItem = newItem;
                    // The loaded item and all its children are moved to the cell layer.
                    newItem.SetLayerRecursively(_cellLayer);
                    CellItemLoaded();
                });
 
                _itemLoadingRequested = true;
            }
        }

        private void UnloadItemIfNecesary()
        {
            // A value of -1 means the item has not been visible since the last setup or unload, so
            // this check cannot fire again. For example, with unloadTime 5 and last visibility at
            // t=10, the item is destroyed on the first frame after t=15.
            if (_lastRenderingTime > 0f && _loadedItem != null && (Time.time - _lastRenderingTime) > unloadTime)
            {
                Destroy(_loadedItem);
                _loadedItem = null;

                _lastRenderingTime = -1f;
                CellItemUnloaded();
            }
        }

        public void SetupWithId(int itemId)
        {
            _cellLayer = LayerMask.NameToLayer(Cell.kCellLayerName);
            var itemList = Singleton<CellBoardItemList>.Instance;
            if (itemList.ContainsKey(itemId) == false)
            {
                Debug.LogWarning(string.Format("Item with id {0} is in cell but cannot be found in list.", itemId), this);
                // An unknown id disables the component, which stops Update, and reports the
                // failure instead of loading.
                enabled = false;
                CellItemLoadFailed();
                return;
            }

            ItemInfo = itemList[itemId];

            var cell = GetComponentsInParent<Cell>().GetFirst();
            gameObject.name = cell.gameObject.name;
            _itemInstantiator = gameObject.GetOrAddComponent<ItemInstantiator>();
            _itemPrefabName = cell.CellItemPrefabName(itemId);
            
            SetupItemCulling();
        }

        private void SetupItemCulling()
        {
            var itemSize = ItemInfo.CellBoardItem.Size;
            // The item's size x maps to world x and its size y maps to world z. For example, size
            // (2,3) with multiplier 2 gives bounds of 4 by cameraCullingHeight by 6.
            _itemBounds = new Bounds(transform.position, new Vector3(itemSize.x * cullingBoundMultiplier, cameraCullingHeight, itemSize.y * cullingBoundMultiplier));

            _lastRenderingTime = -1f;
            _itemVisible = false;
            _itemLoadingRequested = false;
            
            // Calling setup again discards any loaded item, so the next visible frame loads the
            // prefab for the new id.
            if (_loadedItem != null) Destroy(_loadedItem);
            _loadedItem = null;
        }

        /// <summary>
        /// Before setup, or after a failed lookup, these properties return defaults: 0, an empty
        /// string, or IntVector2.One.
        /// </summary>
        public int ItemId { get{ return ItemInfo != null ? ItemInfo.BaseItem.itemId : 0; } }
        public string Name { get {return ItemInfo != null ? ItemInfo.BaseItem.name : string.Empty;} }
        public IntVector2 Size { get { return ItemInfo != null ? ItemInfo.CellBoardItem.Size : IntVector2.One; } }
        public int Category { get { return ItemInfo != null ? ItemInfo.CellBoardItem.category : 0; } }
        public int SubCategory { get { return ItemInfo != null ? ItemInfo.CellBoardItem.subCategory : 0; } }
        public int StorageType { get { return ItemInfo != null ? Singleton<BoardStorageTypeMap>.Instance.StorageTypeForItem(ItemInfo) : 0; }}
        public int Maturity { get { return ItemInfo != null ? ItemInfo.CellBoardItem.maturity : 0; } }
    }
}
