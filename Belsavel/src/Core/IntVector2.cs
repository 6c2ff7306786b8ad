namespace Belsavel.Core
{
	/// <summary>
	/// A whole-number grid position or size. On the board, y holds the z coordinate. It is a class, so
	/// null can stand for "no position".
	/// </summary>
	public class IntVector2
	{
		public int x;
		public int y;

		public IntVector2(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public static IntVector2 One
		{
			get { return new IntVector2(1, 1); }
		}

		public static IntVector2 Up
		{
			get { return new IntVector2(0, 1); }
		}

		public static IntVector2 Right
		{
			get { return new IntVector2(1, 0); }
		}

		public static IntVector2 operator +(IntVector2 a, IntVector2 b)
		{
			return new IntVector2(a.x + b.x, a.y + b.y);
		}

		public static IntVector2 operator *(int scale, IntVector2 v)
		{
			return new IntVector2(scale * v.x, scale * v.y);
		}
	}
}
