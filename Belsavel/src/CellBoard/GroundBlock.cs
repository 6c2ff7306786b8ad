/*
 * A ground tile that replaces itself with another tile when tapped in ground edit mode. On a tap
 * it reads GroundEditMode.tileId and asks the data source whether the switch is allowed. It then
 * has an ItemInstantiator build the new tile. The callback gives the new tile the same parent,
 * local position, listener, data source and expansion id, notifies the listener and destroys the
 * old block. InitWithListenerAndExpansionId must run before any tap, because the tap handler uses
 * the data source without a null check.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.InputHandling;
using Belsavel.Items;

namespace Belsavel.CellBoard {
	public interface IGroundListener {
		void StoredGroundBlock(GroundBlock blockSaved);
		void GroundTileSwitched(GroundBlock blockSwitched);
	}
	
	/// <summary>
	/// Ground block.
	/// </summary>
	public class GroundBlock : MonoBehaviour {
		private int _tileId;
		private IGroundListener _listener;
		protected IGroundDataSource _dataSource;

		private int _expansionId;	// which expansion this GroundBlock belongs to
		
		public int TileID { get { return _tileId; } }
		public int ExpansionId { get { return _expansionId; } }
		/// <summary>
		/// Casting truncates the local position, so 2.7 gives 2.
		/// </summary>
		public int X { get { return (int)transform.localPosition.x; } }
		public int Z { get { return (int)transform.localPosition.z; } }
		
		// grid position
		public int GridX {get;set;}
		public int GridZ {get;set;}	
		
		public void InitWithListenerAndExpansionId(int tileId, IGroundListener listener, IGroundDataSource dataSource, int expansionId) {
			_tileId = tileId;
			_listener = listener;
			_dataSource = dataSource;
			_expansionId = expansionId;
		}
		
		void Awake() {
			TappableObject tappable = gameObject.GetOrAddComponent<TappableObject>();
			tappable.listener = gameObject;
		}
		
		public void DestroyBlock() {
			Destroy(gameObject);
		}
		
		public virtual bool GroundEditModeOnObjectTapEnded(TappableObject tapObject) {
			int newTileIdToSave = GroundEditMode.tileId;
			
			if (!_dataSource.CanSwitchGroundTile(newTileIdToSave, _tileId)) {
				return false;
			}
			
			SwitchTile(newTileIdToSave, _dataSource.GetItemInstantiator());
			
			if (_listener != null) {
				// This is raised as soon as the instantiation request returns, so the replacement
				// block may not exist yet.
				_listener.GroundTileSwitched(this);
			}
						
			return true;
		}
		
		public void SwitchTile(int tileId, ItemInstantiator instantiator = null) {
			if (instantiator == null) {
				instantiator = gameObject.GetOrAddComponent<ItemInstantiator>();
			}
			
			instantiator.InstantiateItem(tileId, delegate(GameObject newObject) {
				
				newObject.transform.SetParent(transform.parent, false);
				newObject.transform.localPosition = transform.localPosition;
				
				GroundBlock newBlock = newObject.GetOrAddComponent<GroundBlock>();
				newBlock.InitWithListenerAndExpansionId(tileId, _listener, _dataSource, _expansionId);
				
				// call callback after a new ground block has been stored
				if (_listener != null) {
					// The listener receives the old block, not newBlock, and gets it before that
					// block is destroyed.
					_listener.StoredGroundBlock(this);
				}
				
				DestroyBlock();
			});
		}
	}
}
