using UnityEngine;

namespace Plugin
{
	/// <summary>
	/// Proxy for the plugin's Java offerwall listener interface; each method name below must match
	/// the Java interface or the callback is silently not delivered.
	/// </summary>
	public class IOfferwallListener : AndroidJavaProxy
	{
		/// <summary>
		/// Resolved under Plugin.PAKAGE, so it must agree with the package of the Java plugin.
		/// </summary>
		static readonly string CLASS = $"{Plugin.PAKAGE}Offerwall.IOfferwallListener";

		public IOfferwallListener() : base(CLASS) { }

		#region Listener
		/// <summary>
		/// The callback that indicates the fetch has failed
		/// </summary>
		protected virtual void onFetchFailed() { }

		/// <summary>
		/// Tell the client that the ad has been successfully loaded and is ready to be displayed.
		/// </summary>
		protected virtual void onFetchSuccess() { }

		/// <summary>
		/// Tell the client that the Offerwall ad has failed to show.
		/// </summary>
		protected virtual void onFailed() { }

		/// <summary>
		///  Tell the client that the Offerwall ad has been show.
		/// </summary>
		protected virtual void onOpened() { }

		/// <summary>
		/// Tell the client the Offerwall has been skipped before the user would be rewarded
		/// </summary>
		protected virtual void onSkipped() { }

		/// <summary>
		/// Tell the client that the Offerwall is finished
		/// </summary>
		protected virtual void onFinished() { }

		/// <summary>
		/// Tell the client that the Offerwall is closed
		/// </summary>
		protected virtual void onClosed() { }
		#endregion
	}
}
