/*
 * Reads android.os.Build.VERSION.SDK_INT through a disposed class handle and exposes it as the
 * static property SDK_INIT.
 */
using UnityEngine;

namespace Plugin.Utility
{
	public class Build {
		private static readonly string CLASS = Plugin.PAKAGE + "android.os.Build";
		public Build(){ }
		public class VERSION{
			
			/// <summary>
			/// The $ separator names the nested Java class for the JNI lookup.
			/// </summary>
			private static readonly string CLASS = "android.os.Build$VERSION"; 
			public VERSION(){ }
			public static int SDK_INIT
			{
				get
				{
					using(AndroidJavaClass jc = new AndroidJavaClass(CLASS))
					{
						return jc.GetStatic<int>("SDK_INT");
					}
				}
			}
		};
	};
}
