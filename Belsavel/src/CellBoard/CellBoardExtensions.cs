using UnityEngine;

namespace Belsavel.CellBoard {
	/// <summary>
	/// A static class to use for Vector and Transform extensions in the cellboard.
	/// </summary>
	public static class CellBoardExtensions {
		
		/// <summary>
		/// Defines the conversion ratio between a server vector unit and a client unit.
		/// For instance, the client uses the ratio to translate a command sent over
		/// from the server, which uses small unit numbers to represent positions.
		/// </summary>
		public const float SERVER_TO_CLIENT_SCALE_RATIO = 1.0f / 120.0f;
		
		/// <summary>
		/// Converts a server position vector to a client position vector.
		/// </summary>
		/// <returns>The to client vector.</returns>
		/// <param name="vector">Server vector.</param>
		public static Vector3 ServerToClientVector(Vector3 vector) {
			return
				ServerToClientVector(vector.x, vector.y, vector.z);
		}
		
		public static Vector3 ServerToClientVector(float x, float y, float z) {
			// Server x maps to client z and server z to client x, and y passes through unscaled.
			// Example: server (240, 3, 120) becomes client (1, 3, 2).
			return new Vector3(z, 0, x) * SERVER_TO_CLIENT_SCALE_RATIO + (Vector3.up * y);
		}
		
		/// <summary>
		/// Converts a server unit distance to a client unit distance.
		/// </summary>
		/// <returns>The distance to client distance.</returns>
		/// <param name="serverDistance">Server distance.</param>
		public static int ServerToClientDistance(this int serverDistance) {
			// Rounds to the nearest whole client unit, so 250 server units give 2.
			return Mathf.RoundToInt(serverDistance * SERVER_TO_CLIENT_SCALE_RATIO);
		}
		
		/// <summary>
		/// Converts a client unit distance to a server unit distance.
		/// </summary>
		/// <returns>The to server distance.</returns>
		/// <param name="clientDistance">Client distance.</param>
		public static int ClientToServerDistance(int clientDistance) {
			// Example: 3 client units become 360 server units; rounding absorbs float error from
			// the division.
			return Mathf.RoundToInt(clientDistance / SERVER_TO_CLIENT_SCALE_RATIO);
		}

		/// <summary>
		/// Converts a client position vector to a server position vector.
		/// </summary>
		/// <returns>The to server vector.</returns>
		/// <param name="vector">Vector.</param>
		public static Vector3 ClientToServerVector(this Vector3 vector) {
			return
				ClientToServerVector(vector.x, vector.y, vector.z);
		}
		
		public static Vector3 ClientToServerVector(float x, float y, float z) {
			// Inverse of ServerToClientVector: the axes swap back and y stays unscaled.
			return new Vector3(z, 0, x) / SERVER_TO_CLIENT_SCALE_RATIO + (Vector3.up * y);
		}
		
		public static int ClientToServerRotation(this Quaternion rotation) {
			float angleX = rotation.eulerAngles.y;
			// Only the yaw is kept. Rounding 359.6 gives 360, which the modulo folds to 0.
			return Mathf.RoundToInt(angleX) % 360;
		}

		public static Quaternion ServerToClientRotation(int rotation) {
			// Rotation is in degrees about the vertical axis.
			return Quaternion.AngleAxis(rotation, Vector3.up);
		}
	}
}
