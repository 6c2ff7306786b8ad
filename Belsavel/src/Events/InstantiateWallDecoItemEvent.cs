/*
 * Requests creation of a wall decoration item and carries a callback that receives the created
 * WallDecoBlock. Both values are set only by the public constructor and read through properties.
 * The private constructor is used only by GetSharedEvent, whose instance has item id 0 and a null
 * callback. The event is sent as EnterWallDecoEditMode, a name unlike the class.
 */
using Belsavel.Core;
using Belsavel.CellBoard;
using System;

namespace Belsavel.Events
{
    public class InstantiateWallDecoItemEvent : IEvent
    {
    	private int _itemId;
        private Action<WallDecoBlock> _creationCallback;

        private static InstantiateWallDecoItemEvent _sharedEvent;
        private static object _lock = new object();

		#region Constructors
		private InstantiateWallDecoItemEvent()
        {
        }

        public InstantiateWallDecoItemEvent(int itemId, Action<WallDecoBlock> creationCallback)
        {
        	_itemId = itemId;
        	_creationCallback = creationCallback;
        }
		#endregion

		public static InstantiateWallDecoItemEvent GetSharedEvent()
        {
            if (_sharedEvent == null)
            {
                lock (_lock)
                {
                    if (_sharedEvent == null)
                    {
                        _sharedEvent = new InstantiateWallDecoItemEvent();
                    }
                }
            }
            return _sharedEvent;
        }

        public int ItemId { get { return _itemId; } }
        /// <summary>
        /// Null on the shared instance.
        /// </summary>
        public Action<WallDecoBlock> CreationCallback { get { return _creationCallback; } }

        #region IEvent
        public string GetEventIdentifier()
        {
            return "EnterWallDecoEditMode";
        }
        #endregion


    }
}
