/*
 * Wraps a category handle from the native S8Log library in a managed object. The static lookups
 * return null when the native side gives back a zero handle; otherwise they return a new wrapper
 * around that handle. Instance members pass the stored handle to the matching native function.
 */
using System.Runtime.InteropServices;
using System.Text;
using System;

namespace Belsavel.S8Log {
	public class Category {
		#region S8LogWrapping functions

		[DllImport("S8Log")]
		private static extern IntPtr GetCategoryInstance(string category);

		[DllImport("S8Log")]
		private static extern IntPtr GetExistingCategory(string category);

		[DllImport("S8Log")]
		private static extern IntPtr GetRootCategory();

		[DllImport("S8Log")]
		private static extern void SetCategoryPriority( IntPtr cat, int priority );

		[DllImport("S8Log")]
		private static extern void SetCategoryUsesExtendedInfo( IntPtr cat, bool usesExtendedInfo );

		[DllImport("S8Log")]
		private static extern bool GetCategoryUsesExtendedInfo( IntPtr cat );

		[DllImport("S8Log")]
		private static extern IntPtr AddNewS8AppenderWithS8LayoutToCategory(IntPtr category, string name, string url, string caBundlePath);

		[DllImport("S8Log")]
		private static extern IntPtr AddNewConsoleAppenderWithS8LayoutToCategory(IntPtr category, string name);

		[DllImport("S8Log")]
		private static extern bool IsCategoryInfoEnabled(IntPtr category);

		[DllImport("S8Log")]
		private static extern void SetCategoryMetaData(IntPtr cat, string schemaMd5, bool useExtendedInfo, int numKeys);

		[DllImport("S8Log")]
		private static extern void GetSchemaMd5(IntPtr cat, StringBuilder md5);

		[DllImport("S8Log")]
		private static extern void SendInfo(IntPtr cat, IntPtr logMessage);

		#endregion

		/// <summary>
		/// Native category handle. This class never frees it, and it never checks it after
		/// construction, so a wrapper built directly with IntPtr.Zero passes zero to every call.
		/// </summary>
		private IntPtr _cppCategory;

		public Category( IntPtr cppCategory ) {
			_cppCategory = cppCategory;
		}

		public bool IsInfoEnabled {
			get {
				return IsCategoryInfoEnabled(_cppCategory);
			}
		}

		public bool UsesExtendedInfo {
			get { 
				return GetCategoryUsesExtendedInfo( _cppCategory );
			}
			set { 
				SetCategoryUsesExtendedInfo( _cppCategory, value ); 		
			}
		}

		public string SchemaMd5 {
			get {
				// The capacity of 32 characters fits a hex MD5 digest, which the native call
				// writes into the marshalled buffer.
				StringBuilder md5 = new StringBuilder( 32 );
				GetSchemaMd5( _cppCategory, md5 );
				return md5.ToString();
			}
		}

		/// <summary>
		/// Write-only: the enum value is passed to the native side as its underlying integer.
		/// </summary>
		public PriorityLevel Priority {
			set {
				SetCategoryPriority( _cppCategory, (int)value );
			}
		}

		public static Category GetInstanceWithName( string category ) {
			IntPtr cppCategory = GetCategoryInstance( category );
			if (cppCategory == IntPtr.Zero) {
				return null;
			}
			return new Category( cppCategory );
		}

		/// <summary>
		/// Works like GetInstanceWithName but uses the native existing-category lookup, and also
		/// maps a zero result to null.
		/// </summary>
		public static Category GetExisting( string category ) {
			IntPtr cppCategory = GetExistingCategory( category );
			if (cppCategory == IntPtr.Zero) {
				return null;
			}
			return new Category( cppCategory );
		}

		public static Category GetRoot() {
			IntPtr cppCategory = GetRootCategory();
			if (cppCategory == IntPtr.Zero) {
				return null;
			}
			return new Category( cppCategory );
		}

		/// <summary>
		/// Returns the native appender handle as is, zero included, without wrapping or checking
		/// it.
		/// </summary>
		public IntPtr AddNewS8AppenderWithS8Layout(string name, string url, string caBundlePath) {
			return AddNewS8AppenderWithS8LayoutToCategory(_cppCategory, name, url, caBundlePath);
		}
		
		public IntPtr AddNewConsoleAppenderWithS8Layout(string name) {
			return AddNewConsoleAppenderWithS8LayoutToCategory(_cppCategory, name);
		}

		public void SetMetadata(string schemaMd5, bool useExtendedInfo, int numKeys) {
			SetCategoryMetaData(_cppCategory, schemaMd5, useExtendedInfo, numKeys);
		}

		/// <summary>
		/// Calls the private static extern overload with the stored handle. The two methods share a
		/// name and are told apart only by their parameters.
		/// </summary>
		public void SendInfo(IntPtr logMessage) {
			SendInfo(_cppCategory, logMessage);
		}
	}
}
