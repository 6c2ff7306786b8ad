/*
 * A serializable width and height pair with value equality and comparisons against Vector2, where
 * x pairs with width and y with height. The default value is zero by zero.
 */
using System;
using Belsavel.Core;

namespace Belsavel.UI
{
	[Serializable]
	public struct Size
	{
		private float _width;
		private float _height;

		public Size(Size source)
		{
			_width = source._width;
			_height = source._height;
		}

        public Size(float width, float height)
		{
			_width = width;
            _height = height;
        }

        public Size(UnityEngine.Vector2 size)
		{
			_width = size.x;
            _height = size.y;
        }

        public float height
        {
			get
			{
				return _height;
            }

			set
			{
				_height = value;
			}
		}
		
		public float width
		{
			get
			{
				return _width;
            }
			
			set
			{
				_width = value;
			}
		}

        /// <summary>
        /// float.Equals treats two NaN values as equal, while operator== uses float ==, where NaN
        /// never equals NaN. The two differ only for NaN.
        /// </summary>
        public override bool Equals(object other)
		{
            if (!(other is Size)) {
                return false;
            }
			
			Size rhs = (Size)other;
			return width.Equals(rhs.width) && height.Equals(rhs.height);
		}

		public void Set(float left, float top, float width, float height)
		{
			_width = width;
            _height = height;
        }
		
		/// <summary>
		/// Built only from width and height, so sizes that are Equal always give equal hashes. The
		/// height hash is shifted left two bits before the XOR.
		/// </summary>
		public override int GetHashCode()
		{
            return width.GetHashCode() ^ (height.GetHashCode() << 2);
		}
		
		public string ToString(string format)
		{
			return string.Format(" width:{0}, height:{1})", width.ToString(format), height.ToString(format));
		}

		public override string ToString()
		{
			// Example: a 3 by 4.5 size prints as (width:3.00, height:4.50).
			return string.Format("(width:{0:F2}, height:{1:F2})", width, height);
		}
        
		public static bool operator==(Size lhs, Size rhs)
		{
            return lhs.width==rhs.width && lhs.height==rhs.height;
		}
		public static bool operator!=(Size lhs, Size rhs)
		{
            return lhs.width!=rhs.width || lhs.height!=rhs.height;
		}
        
		/// <summary>
		/// Example: new Size(2, 3) == new Vector2(2, 3) is true. The mirrored overloads let the
		/// Vector2 sit on either side.
		/// </summary>
		public static bool operator==(Size lhs, UnityEngine.Vector2 rhs)
		{
            return lhs.width==rhs.x && lhs.height==rhs.y;
		}
		public static bool operator!=(Size lhs, UnityEngine.Vector2 rhs)
		{
            return lhs.width!=rhs.x || lhs.height!=rhs.y;
		}
		
		public static bool operator==(UnityEngine.Vector2 lhs, Size rhs)
		{
            return lhs.x==rhs.width && lhs.y==rhs.height;
		}
		public static bool operator!=(UnityEngine.Vector2 lhs, Size rhs)
		{
            return lhs.x!=rhs.width || lhs.y!=rhs.height;
		}
	}
}
